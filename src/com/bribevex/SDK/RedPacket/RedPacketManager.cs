/*
 * Runs the cash red-packet feature as a single MonoBehaviour: it sends signed JSON requests to a
 * server, takes one buffered reply per frame in Update, and turns each reply into state changes,
 * popups and game signals. Init must run before anything else, because CheckRedPacket, Update and
 * RefreshState return early until it has. Init hooks the network error handler, registers the
 * withdrawal callback, sets the server URL and requests the account info. Replies are routed by
 * type: info sets the id and balance, rand decides whether a packet appears, gain credits a packet
 * to whichever mode asked for it, draw finishes a withdrawal, and drawRecord fills the
 * last-withdrawal record. Amounts arrive in cents and are divided by 100 for display.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Security.Cryptography;
using System.Text;
using System;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.Http;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game3D.constants;
using com.bribevex.Context.Game3D.responder;
using com.bribevex.Context.Game.MainGame;
using com.bribevex.Context.Game.Activity;
using com.bribevex.Activity;
using com.bribevex.Context.Game.Battle;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.Game.Brick;
using System.Collections;

namespace com.bribevex.SDK.RedPacket
{
    public class RedPacketManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake by the first instance. A later instance returns from Awake before touching
        /// it. The nested request classes read url and GetFakerPackName through this field, so it
        /// must be set before any request is built.
        /// </summary>
        public static RedPacketManager Instance;

        /// <summary>
        /// 微信红包提现最小限额 | 支付宝红包提现最小限额
        /// </summary>
        private int canGetCashLimit = 30;

        /// <summary>
        /// 微信红包默认提现 | 支付宝红包默认提现 | 无任何红包提现
        /// </summary>
        private int getCashLimit = 30;

        /// <summary>
        /// 是否初始化成功
        /// </summary>
        public static bool IsInitSuccess;

        /// <summary>
        /// Maps a message type to its handler. Update invokes the entry for redPackDraw after
        /// parsing the reply. AddListener replaces an existing entry, so each type holds at most
        /// one handler.
        /// </summary>
        private Dictionary<string, Action<GCBase>> msgHandleDic = new Dictionary<string, Action<GCBase>>();

        /// <summary>
        /// Mirrors playerMoney after every SetPlayerMoney call.
        /// </summary>
        public float serverPlayerMoney;
        /// <summary>
        /// Sent as redPackStrategy in rand requests. While it is null or empty, GetFakerPackName
        /// substitutes the application identifier.
        /// </summary>
        private string fakerPackName;
        /// <summary>
        /// Counts network errors seen before the first successful info reply; from the second such
        /// error on, a message box is shown.
        /// </summary>
        private int _reconnectTimes;

        #region Load UI

        [SerializeField] public GameObject getAD;
        [SerializeField] private Button getAdButton;
        [SerializeField] private GameObject getCash;
        [SerializeField] private Button getCashButton;
        [SerializeField] private GameObject mask;
        [SerializeField] private GameObject waitOpen;
        [SerializeField] private Button waitOpenClickButton;
        [SerializeField] private Button waitOpenCloseButton;
        [SerializeField] private Text getRedPacketTip1;
        [SerializeField] private Text getRedPacketTip2;
        [SerializeField] private GameObject haveOpen;
        [SerializeField] private Button haveOpenCloseButton;
        [SerializeField] private Button getCashRecordButton;
        [SerializeField] private GameObject CashRecordShenHeZhong;
        [SerializeField] private Button haveOpenGetCashButton;
        [SerializeField] private GameObject haveOne;
        [SerializeField] private GameObject cashTips;
        [SerializeField] private Text currRedNum;
        [SerializeField] public Text cashNum;
        [SerializeField] private Text waitOpenDesc;
        [SerializeField] private Text allRedNum;
        [SerializeField] private GameObject cashRecordBtn;
        [SerializeField] private GameObject RedEnvelope;

        [SerializeField] private GameObject fillInfo;
        [SerializeField] private Button subFillInfoButton;
        [SerializeField] private Button closeFillInfoButton;
        [SerializeField] private InputField nameInput;
        [SerializeField] private InputField acountInput;
        [SerializeField] private InputField phoneInput;

        [SerializeField] private GameObject SubInfo;
        [SerializeField] private Button closeSubInfoButton;
        [SerializeField] private Text acountText;
        [SerializeField] private Text idText;

        [SerializeField] private GameObject cashRecord;
        [SerializeField] private Button closeCashRecordButton;
        [SerializeField] private Text[] cashMaxNumTexts;
        [SerializeField] private Text recordID;
        [SerializeField] private Text recordDate;
        [SerializeField] private Text recordCashNum;
        [SerializeField] private Button closeCashTipsButton;
        private GameObject getADIcon;
        /// <summary>
        /// Rebuilt on each ShowHaveOneAnim run. getADAnim, in contrast, is built once in Awake and
        /// is only paused or played afterwards.
        /// </summary>
        private Sequence haveOneAnim;
        private Sequence getADAnim;

        private Transform cashTipsObj;
        /// <summary>
        /// Used by getADAnim: each rotation step lasts 0.05 s, so the seven steps plus the 1 s hold
        /// come to about 1.35 s per loop.
        /// </summary>
        private const float animEuler = 30f;
        private const float animTime = 0.05f;

        #endregion

        private DateTime LastCashADTime;
        public string playerId;
        private bool isInit;
        public string url;
        public bool isOpenLog;
        /// <summary>
        /// WaitOpenHandler compares this with lastReceiveRedTime. A request stamped later than the
        /// last gain reply means a gain reply is still outstanding.
        /// </summary>
        private DateTime lastQequestRedTime;
        private DateTime lastReceiveRedTime;
        private DeviceInfo deviceInfo;
        /// <summary>
        /// Set to the success interval when a rand reply finds a packet, and to the failure
        /// interval on an info reply or an empty rand reply.
        /// </summary>
        private float currRedPacketInterval;
        private float successRedPacketInterval;
        private float failedRedPacketInterval;
        /// <summary>
        /// Stays null until a redPackDrawRecord reply reports a record; after that the same object
        /// is overwritten by each later reply. RefreshState and OpenCashRecord both test it for
        /// null.
        /// </summary>
        private CashRecord lastCashRecord;
        public float playerMoney;
        public bool isHaveRedCash;
        public bool isHaveDrawRecord;
        /// <summary>
        /// Set by RequestCashRecord. When it is true, the record reply opens a view instead of only
        /// refreshing state.
        /// </summary>
        private bool isDrawCashView;
        private RedPacketListener redPacketListener;
        /// <summary>
        /// Guards WaitOpenHandler against repeated taps. It is cleared by a gain reply, by
        /// ShowWaitOpen on a click, or by WaitOpenHandler once 15 s of server time have passed
        /// since the last recorded click.
        /// </summary>
        public bool IsClickOpen;
        /// <summary>
        /// Time of the last automatic prompt. CheckRedPacket prompts again only after
        /// waitOpenTriggerInterval seconds have passed.
        /// </summary>
        private DateTime currRedTriggerTimer;
        /// <summary>
        /// One-shot callback: it runs when a red-packet popup closes and is set to null right
        /// after, so it fires once per assignment.
        /// </summary>
        public Action CloseRedEnvelopeAction;
        private bool isHaveOneAnimHavePlay;
        /// <summary>
        /// True while a withdrawal request is in flight, and it blocks further submits. It is
        /// cleared by the draw reply or by a network error.
        /// </summary>
        private bool isHaveSub;
        private float waitOpenTriggerInterval = 30f;

        public void IsOpenLog(bool state)
        {
            isOpenLog = state;
        }

        /// <summary>
        /// Fills the name lazily, so after SetFakerPackName("") the next read returns
        /// Application.identifier again.
        /// </summary>
        public string GetFakerPackName()
        {
            if (string.IsNullOrEmpty(fakerPackName))
            {
                fakerPackName = Application.identifier;
            }

            return fakerPackName;
        }

        public void SetFakerPackName(string name)
        {
            fakerPackName = name;
        }

        /// <summary>
        /// Runs once: later calls return immediately, even with a different listener or different
        /// intervals. url must be assigned before SendGetRedPackInfoMsg, because every request
        /// builds its address from url.
        /// </summary>
        public void Init(RedPacketListener listener = null, float _successRedPacketInterval = 50f, float _failedRedPacketInterval = 30f)
        {
            if (isInit)
            {
                return;
            }

            successRedPacketInterval = _successRedPacketInterval;
            failedRedPacketInterval = _failedRedPacketInterval;

            this.redPacketListener = listener;
            print(SingletonMonoBehaviour<UnityMainThreadDispatcher>.Instance.name);
            NetworkManager.Init();
            isInit = true;
            // The handler clears the wait overlay and the raycast blocker so the UI is not left
            // locked, and it clears isHaveSub so the withdrawal form can be resubmitted. Before
            // the first successful info reply, the first error is silent and later ones show a
            // message box; after that reply, each error shows a prompt.
            NetworkManager.errorHandlerAction += () => {
                Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
                Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
                if (isHaveSub)
                {
                    isHaveSub = false;
                }

                if (!IsInitSuccess)
                {
                    _reconnectTimes++;
                    if (_reconnectTimes >= 2)
                    {
                        Singleton<UIManager>.Instance.ShellMessageBoxUiView.Show("", (isConfirm) => {
                            if (isConfirm)
                            {
                                Singleton<UIManager>.Instance.ShellMessageBoxUiView.Hide();
                            }
                        });
                    }
                }
                else
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("网络连接失败!");
                }

                if (isHaveSub)
                {
                    isHaveSub = false;
                }
            };
            // Registered before any reply can arrive, since Update looks this key up when a
            // redPackDraw reply is parsed.
            AddListener("redPackDraw", ReceiveSubResult);
            url = ConfigManager.AppInfoConfig.ServerBaseURL;
            // The reply to this request sets playerId, the balance and IsInitSuccess, and then
            // calls the listener's onInitSuccess.
            SendGetRedPackInfoMsg();
        }

        /// <summary>
        /// With a packet already pending, it prompts again at most once per waitOpenTriggerInterval
        /// and only while no open tap is pending. For example, with a 30 s interval and the last
        /// trigger at 12:00:00, a call at 12:00:31 prompts and resets the timer. With no packet
        /// pending, it resets the timers and asks the server through redPackRand, whose reply
        /// decides.
        /// </summary>
        public void CheckRedPacket()
        {
            if (!isInit)
            {
                return;
            }

            if (isOpenLog) Debug.Log("CheckRedEnvelope");
            // trigger 
            if (isHaveRedCash)
            {
                Debug.Log("isHaveRedCash");
                if ((DateTime.Now - currRedTriggerTimer).TotalSeconds > waitOpenTriggerInterval && !Instance.IsClickOpen)
                {
                    Singleton<BallModel>.Instance.PlayHongBaoLaiLe();
                    // With the default false argument this reaches ShowWaitOpen(false), which only
                    // refreshes the buttons; the popup itself opens only on a click.
                    GetADHandler();
                    currRedTriggerTimer = DateTime.Now;
                    var _buffArrayList1 = new ArrayList();
                    _buffArrayList1.Add(BallBuffType.red);
                    Singleton<NResponder>.Instance.dispatchEvent("addbuff", _buffArrayList1);
                }
            }
            else
            {
                Debug.Log("is not HaveRedCash");
                currRedTriggerTimer = DateTime.Now;
                LastCashADTime = DateTime.Now;
                RequestAD();
            }
        }

        /// <summary>
        /// The request time is stamped before sending so that WaitOpenHandler can see a gain reply
        /// is still outstanding.
        /// </summary>
        public void OpenRedPacket()
        {
            lastQequestRedTime = DateTime.Now;
            new CGRedPackGain().SendMessage();
        }

        public bool CheckRedPacketUIActive()
        {
            // Every popup in this class turns the mask on, so its state tells whether any
            // red-packet popup is up.
            return mask.activeInHierarchy;
        }

        public void Show()
        {
            RedEnvelope.SetActive(true);
        }

        public void Hide()
        {
            RedEnvelope.SetActive(false);
        }

        public void SetWaitOpenTriggerInterval(float _waitOpenTriggerInterval)
        {
            waitOpenTriggerInterval = _waitOpenTriggerInterval;
        }

        /// <summary>
        /// The limit is stored even when the texts are not bound. The three texts have fixed roles:
        /// the threshold label, the withdrawal amount and the reach-this-amount notice. For
        /// example, num 50 makes the last text require 50.00.
        /// </summary>
        public void SetMaxCashLimit(int num)
        {
            canGetCashLimit = num;
            if (cashMaxNumTexts.Length < 3)
            {
                Debug.LogError("Prefab未绑定");
                return;
            }

            cashMaxNumTexts[0].text = $"满{num}元可以提现";
            cashMaxNumTexts[1].text = $"提现金额：{num}元";
            cashMaxNumTexts[2].text = $"红包金额达到{num}.00元方可提现";
        }

        /// <summary>
        /// Only the first text is null-checked; both texts receive the same description.
        /// </summary>
        public void SetGetRedPacketTips(string desc)
        {
            if (getRedPacketTip1 == null)
            {
                Debug.LogError("Prefab未绑定");
                return;
            }
    
            getRedPacketTip1.text = desc;
            getRedPacketTip2.text = desc;
        }

        /// <summary>
        /// 此方法已不能再调用
        /// </summary>
        public float GetPlayerMoney()
        {
          return PlayerPrefs.GetFloat(PlayerPrefs.GetString("PlayerId", playerId.ToString()) + "PlayerMoney", 0);
        }

        /// <summary>
        /// _num等于0的时候，将会取 + PlayerMoney 的值
        /// </summary>
        public void SetPlayerMoney(float _num)
        {
            // Reads the id with an empty default, so before the first info reply the key is just
            // "PlayerMoney".
            var _id = PlayerPrefs.GetString("PlayerId", "");
            if (_num <= 0)
            {
                cashNum.text = PlayerPrefs.GetFloat(_id + "PlayerMoney", 0) + "元";
                playerMoney = PlayerPrefs.GetFloat(_id + "PlayerMoney", 0);
                PlayerPrefs.SetFloat(_id + "PlayerMoney", 0);
            }
            else
            {
                cashNum.text = _num + "元";
                playerMoney = _num;
                PlayerPrefs.SetFloat(_id + "PlayerMoney", _num);
            }
            serverPlayerMoney = playerMoney;

            Singleton<BallSignalManager>.Instance.ViewSignalManager.IdiomMainRedPacketMoneySignal.Dispatch(playerMoney);
        }

        /// <summary>
        /// Only the first instance wires the buttons, claims Instance, hides every panel, builds
        /// the icon loop and loads the stored balance. A second instance returns before any of
        /// these steps.
        /// </summary>
        private void Awake()
        {
            if (Instance != null) return;
            waitOpenClickButton.onClick.AddListener(WaitOpenHandler);
            waitOpenCloseButton.onClick.AddListener(CloseRedEnvelope);
            haveOpenCloseButton.onClick.AddListener(CloseRedEnvelope);
            getCashRecordButton.onClick.AddListener(OpenCashRecord);
            subFillInfoButton.onClick.AddListener(OnSubInfoHandle);
            closeFillInfoButton.onClick.AddListener(CloseInfo);
            closeSubInfoButton.onClick.AddListener(CloseInfo);
            closeCashRecordButton.onClick.AddListener(CloseCashRecord);
            closeCashTipsButton.onClick.AddListener(CloseCashTips);
            haveOpenGetCashButton.onClick.AddListener(OpenCashView);
            Instance = this;
            deviceInfo = DeviceInfo.Instance;
            fillInfo.SetActive(false);
            SubInfo.SetActive(false);
            // Requires a child named "Icon" under getAD and at least one child under cashTips; the
            // lookups do not check for a missing child.
            getADIcon = getAD.transform.Find("Icon").gameObject;
            cashTips.SetActive(false);
            cashTipsObj = cashTips.transform.GetChild(0);
            haveOne.SetActive(false);
            mask.SetActive(false);
            waitOpen.SetActive(false);
            haveOpen.SetActive(false);
            getAD.SetActive(false);
            getCash.SetActive(false);
            cashRecord.SetActive(false);
            getCashRecordButton.gameObject.SetActive(false);
            // Swings the icon to -30° and +15° three times, settles at -11° and holds for 1 s. The
            // Yoyo loop then plays the sequence back and forth without end. It starts paused until
            // RefreshState or a popup plays it.
            getADAnim = DOTween.Sequence();

            getADAnim.Append(getADIcon.transform.DORotate(new Vector3(0f, 0f, -animEuler), animTime));
            getADAnim.Append(getADIcon.transform.DORotate(new Vector3(0f, 0f, animEuler / 2), animTime));
            getADAnim.Append(getADIcon.transform.DORotate(new Vector3(0f, 0f, -animEuler), animTime));
            getADAnim.Append(getADIcon.transform.DORotate(new Vector3(0f, 0f, animEuler / 2), animTime));
            getADAnim.Append(getADIcon.transform.DORotate(new Vector3(0f, 0f, -animEuler), animTime));
            getADAnim.Append(getADIcon.transform.DORotate(new Vector3(0f, 0f, animEuler / 2), animTime));
            getADAnim.Append(getADIcon.transform.DORotate(new Vector3(0f, 0f, -11f), animTime));
            getADAnim.AppendInterval(1f);
            getADAnim.SetLoops(-1, LoopType.Yoyo);
            getADAnim.Pause();
            // Loads the locally stored balance into the text, and SetPlayerMoney then clears the
            // stored value.
            SetPlayerMoney(0);
            Hide();
        }

        private void SendGetRedPackInfoMsg()
        {
            new CGRedPackInfo().SendMessage();
        }

        /// <summary>
        /// Takes at most one buffered message per frame, so a burst of replies drains over several
        /// frames. The payload is decoded with the platform default encoding before JSON parsing.
        /// </summary>
        private void Update()
        {
            if (!isInit)
            {
                return;
            }

            if (!NetworkManager.HasBufferedMessage())
            {
                return;
            }

            Message _msg = NetworkManager.GetBufferedMessage();
            var _str = System.Text.Encoding.Default.GetString(_msg.Payload);
            if (_msg.Type == "redPackInfo")
            {
                GCRedPackInfo _response = JsonUtility.FromJson<GCRedPackInfo>(_str);
                IsInitSuccess = true;
                // The info reply marks initialization done, restores whether a packet is pending,
                // and stores the player id.
                isHaveRedCash = _response.redPackExist; // 确认是否存在红包
                currRedPacketInterval = failedRedPacketInterval;
                // Converts cents to yuan; for example, 3050 becomes 30.5.
                SetPlayerMoney(_response.redPackTotal / 100f); // 红包总金额（单位分）
                this.playerId = _response.id;
                if (isOpenLog) Debug.Log("用户ID:" + playerId);
                // Stored so that the money storage key in SetPlayerMoney uses this id.
                PlayerPrefs.SetString("PlayerId", playerId.ToString());
                // Passes false, so the record reply only refreshes state and opens no view.
                RequestCashRecord();
                RefreshState();
                if (redPacketListener != null)
                {
                    redPacketListener.onInitSuccess();
                }
            }
            else if (_msg.Type == "redPackRand")
            {
                GCRedPackRand _response = JsonUtility.FromJson<GCRedPackRand>(_str);
                this.isHaveRedCash = _response.redPackExist; // 确认是否存在红包
                // A found packet adds the red buff and refreshes the buttons. The wait-open popup
                // still needs a click.
                if (_response.redPackExist)
                {
                    currRedPacketInterval = successRedPacketInterval;
                    Singleton<BallModel>.Instance.PlayHongBaoLaiLe();
                    var _buffArrayList = new ArrayList();
                    _buffArrayList.Add(BallBuffType.red);
                    Singleton<NResponder>.Instance.dispatchEvent("addbuff", _buffArrayList);
                    ShowWaitOpen(false);
                }
                else
                {
                    currRedPacketInterval = failedRedPacketInterval;
                    Singleton<BallModel>.Instance.NoRedPackCheck();
                }
            }
            else if (_msg.Type == "redPackGain")
            {
                GCRedPackGain _response = JsonUtility.FromJson<GCRedPackGain>(_str);
                this.isHaveRedCash = _response.redPackExist; // 确认是否存在红包
                LogManager.LogWarning("redPackGain,", _response.amount);
                lastReceiveRedTime = DateTime.Now;
                IsClickOpen = false;
                // The first mode flag that is set wins, checked in this order: ball turn, battle
                // turn, brick turn, brick level-up, battle level-up. These branches forward the
                // amount and total to that mode's signal without calling SetPlayerMoney. When no
                // flag is set, the envelope popup shows the amount and the balance is updated
                // here.
                if (Singleton<BallModel>.Instance.IsTurnGetRed)
                {
                    Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
                    Singleton<BallSignalManager>.Instance.ViewSignalManager.BallTurnStartLotterySignal.Dispatch(_response.amount / 100f, _response.redPackTotal / 100f);
                }
                else if(Singleton<BattleModel>.Instance.IsTurnGetRed)
                {
                    Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
                    Singleton<BattleSignalManager>.Instance.ViewSignalManager.BallTurnStartLotterySignal.Dispatch(_response.amount / 100f, _response.redPackTotal / 100f);
                }
                else if(Singleton<BrickModel>.Instance.IsTurnGetRed)
                {
                    Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
                    Singleton<BrickSignalManager>.Instance.ViewSignalManager.BallTurnStartLotterySignal.Dispatch(_response.amount / 100f, _response.redPackTotal / 100f);
                }
                else if(Singleton<BrickModel>.Instance.IsLevelUpGetRed)
                {
                    Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
                    Singleton<BrickSignalManager>.Instance.ViewSignalManager.BallLevelUpSignal.Dispatch(_response.amount / 100f, _response.redPackTotal / 100f);
                }
                else if(Singleton<BattleModel>.Instance.IsLevelUpGetRed)
                {
                    Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
                    Singleton<BattleSignalManager>.Instance.ViewSignalManager.BallLevelUpSignal.Dispatch(_response.amount / 100f, _response.redPackTotal / 100f);
                }
                else
                {
                    Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
                    SetPlayerMoney(_response.redPackTotal / 100f);
                    ShowHaveOpen(_response.amount / 100f);
                    // A zero amount skips the activity progress update.
                    if (_response.amount != 0)
                    {
                        RefreshLevelAndVideo();
                    }
                }

                // All mode flags are cleared after any gain reply. A later reply with no newly set
                // flag therefore falls to the popup branch.
                Singleton<BallModel>.Instance.IsTurnGetRed = Singleton<BrickModel>.Instance.IsTurnGetRed = Singleton<BattleModel>.Instance.IsTurnGetRed = false;
                Singleton<BrickModel>.Instance.IsLevelUpGetRed = Singleton<BattleModel>.Instance.IsLevelUpGetRed = false;
                var _buffArrayList = new ArrayList();
                _buffArrayList.Add(BallBuffType.red);
                Singleton<BrickSignalManager>.Instance.ViewSignalManager.BrickRedPackGainSignal.Dispatch();
                Singleton<BattleSignalManager>.Instance.ViewSignalManager.BrickRedPackGainSignal.Dispatch();
                Singleton<NResponder>.Instance.dispatchEvent("removebuff", _buffArrayList);
            }
            else if (_msg.Type == "redPackDraw")
            {
                GCRedPackDraw _response = JsonUtility.FromJson<GCRedPackDraw>(_str);
                // The balance is updated before the handler runs, so ReceiveSubResult already sees
                // the new playerMoney.
                SetPlayerMoney(_response.redPackTotal / 100f);
                if (msgHandleDic.ContainsKey(_msg.Type))
                {
                    msgHandleDic[_msg.Type].Invoke(_response);
                }
            }
            else if (_msg.Type == "redPackDrawRecord")
            {
                GCRedPackDrawRecord _response = JsonUtility.FromJson<GCRedPackDrawRecord>(_str);
                isHaveDrawRecord = _response.recordExist; // 确认是否有提现记录
                if (_response.recordExist)
                {
                    if (lastCashRecord == null)
                    {
                        lastCashRecord = new CashRecord();
                    }

                    // createTime is milliseconds added to 1970-01-01 08:00, which gives a clock
                    // time eight hours ahead of UTC. It is formatted with the current culture; for
                    // example, 0 yields 1970-01-01 08:00:00.
                    System.DateTime dt = new DateTime(1970, 1, 1, 8, 0, 0);
                    dt = dt.AddMilliseconds(_response.createTime);
                    lastCashRecord.cashDate = dt.ToString();
                    // The raw amount is kept here, but the record popup displays canGetCashLimit
                    // rather than this field.
                    lastCashRecord.cashNum = _response.amount; // 提现成功的
                    lastCashRecord.cashID = _response.orderId;
                    // When completed is false, the record popup shows its pending marker.
                    lastCashRecord.isShenHe = _response.completed;
                    RefreshState();
                    if (isDrawCashView)
                    {
                        OpenCashRecord();
                    }
                }
                else
                {
                    // When there is no record and a view was requested, a separate record UI is
                    // opened instead of the popup.
                    if (isDrawCashView)
                    {
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.RedPacketTiXianJiLu });
                    }
                }
            }
            else
            {
                // Any other message type is passed on to the coin message dispatcher.
                NewerRedCoinMessage.Instance.DispatchMessage(_msg);
            }
        }

        /// <summary>
        /// Branches on the activity model's OpenRedPacketType. The video branch raises the daily
        /// count and stamps the claim time. Each level branch moves the received level to the next
        /// entry of that mode's level list. For example, with the list [5, 10, 20], 10 becomes 20,
        /// and 20 becomes -1 because index 2 + 1 is not below Count 3. A level not in the list
        /// gives IndexOf -1, which selects entry 0. Only the level branches reset the type to
        /// Other.
        /// </summary>
        public void RefreshLevelAndVideo() // 拿到提现、视频红包
        {
            if (Singleton<ImportedActivityModel>.Instance.OpenRedPacketType == OpenRedPacketType.VideoRedPacket)
            {
                Singleton<ImportedActivityModel>.Instance.localActivityData.videoRedPacketData.dailyCount++;
                Singleton<ImportedActivityModel>.Instance.localActivityData.videoRedPacketData.lastClaimTime = ManagerMediator.SystemTimeManager.ServerTime;
                Singleton<ImportedActivityModel>.Instance.SaveData();
                Singleton<NResponder>.Instance.dispatchEvent("videoRefreshUI", null);
            }
            else if (Singleton<ImportedActivityModel>.Instance.OpenRedPacketType == OpenRedPacketType.BilliardLevelRedPacket)
            {
                var _tempLevelIndex = TableTemplateBilliardRewardLevel.RedPacketLevelList.IndexOf(Singleton<ImportedActivityModel>.Instance.localActivityData.levelRedPacketData.BilliardReceievedLevel);
                if (TableTemplateBilliardRewardLevel.RedPacketLevelList.Count > _tempLevelIndex + 1)
                { // 不是最后一个
                    Singleton<ImportedActivityModel>.Instance.localActivityData.levelRedPacketData.BilliardReceievedLevel = TableTemplateBilliardRewardLevel.RedPacketLevelList[_tempLevelIndex + 1];
                }
                else
                { // 是最后一个
                    Singleton<ImportedActivityModel>.Instance.localActivityData.levelRedPacketData.BilliardReceievedLevel = -1;
                }
                LogManager.LogError("receievedLevelReward-", Singleton<ImportedActivityModel>.Instance.localActivityData.levelRedPacketData.BilliardReceievedLevel);
                Singleton<ImportedActivityModel>.Instance.SaveData();
                Singleton<ImportedActivityModel>.Instance.OpenRedPacketType = OpenRedPacketType.Other;
                Singleton<NResponder>.Instance.dispatchEvent("BilliardLevelRedPackRefresh", null);
            }
            else if (Singleton<ImportedActivityModel>.Instance.OpenRedPacketType == OpenRedPacketType.SquareLevelRedPacket)
            {
                var _tempLevelIndex = TableTemplateSquareRewardLevel.RedPacketLevelList.IndexOf(Singleton<ImportedActivityModel>.Instance.localActivityData.levelRedPacketData.SquareReceivedLevel);
                if (TableTemplateSquareRewardLevel.RedPacketLevelList.Count > _tempLevelIndex + 1)
                { // 不是最后一个
                    Singleton<ImportedActivityModel>.Instance.localActivityData.levelRedPacketData.SquareReceivedLevel = TableTemplateSquareRewardLevel.RedPacketLevelList[_tempLevelIndex + 1];
                }
                else
                { // 是最后一个
                    Singleton<ImportedActivityModel>.Instance.localActivityData.levelRedPacketData.SquareReceivedLevel = -1;
                }
                LogManager.LogError("receievedLevelReward-", Singleton<ImportedActivityModel>.Instance.localActivityData.levelRedPacketData.SquareReceivedLevel);
                Singleton<ImportedActivityModel>.Instance.SaveData();
                Singleton<ImportedActivityModel>.Instance.OpenRedPacketType = OpenRedPacketType.Other;
                Singleton<NResponder>.Instance.dispatchEvent("SquareLevelRedPackRefresh", null);
            }
            else if (Singleton<ImportedActivityModel>.Instance.OpenRedPacketType == OpenRedPacketType.BallLevelRedPacket)
            {
                var _tempLevelIndex = TableTemplateBallRewardLevel.RedPacketLevelList.IndexOf(Singleton<ImportedActivityModel>.Instance.localActivityData.levelRedPacketData.BallReceivedLevel);
                if (TableTemplateBallRewardLevel.RedPacketLevelList.Count > _tempLevelIndex + 1)
                { // 不是最后一个
                    Singleton<ImportedActivityModel>.Instance.localActivityData.levelRedPacketData.BallReceivedLevel = TableTemplateBallRewardLevel.RedPacketLevelList[_tempLevelIndex + 1];
                }
                else
                { // 是最后一个
                    Singleton<ImportedActivityModel>.Instance.localActivityData.levelRedPacketData.BallReceivedLevel = -1;
                }
                LogManager.LogError("receievedLevelReward-", Singleton<ImportedActivityModel>.Instance.localActivityData.levelRedPacketData.BallReceivedLevel);
                Singleton<ImportedActivityModel>.Instance.SaveData();
                Singleton<ImportedActivityModel>.Instance.OpenRedPacketType = OpenRedPacketType.Other;
                Singleton<NResponder>.Instance.dispatchEvent("BallLevelRedPackRefresh", null);
            }
        }

        /// <summary>
        /// 请求提现记录
        /// </summary>
        public void RequestCashRecord(bool isCashView = false)
        {
            // The flag is read when the record reply arrives, so the last call before that reply
            // decides whether a view opens.
            isDrawCashView = isCashView;
            new CGRedPackDrawRecord().SendMessage();
        }

        private void AddListener(string msgPath, Action<GCBase> action)
        {
            // Adds a new entry or replaces the existing one, so registering a type twice keeps
            // only the last handler.
            if (!msgHandleDic.ContainsKey(msgPath))
            {
                msgHandleDic.Add(msgPath, action);
            }
            else
            {
                msgHandleDic[msgPath] = action;
            }
        }

        private void RemoveListener(string msgPath)
        {
            if (msgHandleDic.ContainsKey(msgPath))
            {
                msgHandleDic.Remove(msgPath);
            }
        }

        private bool isConnectServer()
        {
            // playerId is assigned only by an info reply, so this reports whether one has arrived.
            return playerId != null;
        }

        private void RequestAD()
        {
            CGRedPackRand _msg = new CGRedPackRand();
            _msg.SendMessage();
        }

        /// <summary>
        /// Exactly one of getAD, which also plays its loop, or getCash is shown, depending on
        /// whether a packet is pending. Both UI signals always carry IsRefreshButton as true, and
        /// the animation flag comes from the caller.
        /// </summary>
        public void RefreshState(bool isRefreshButton = true, bool isCanPlayRedPacketAnimation = true)
        {
            if (!isInit)
            {
                return;
            }

            getAD.SetActive(false);
            getCash.SetActive(false);
            if (isHaveRedCash)
            {
                getAD.SetActive(true);
                getADAnim.Play();
            }
            else
            {
                getCash.SetActive(true);
            }

            getCashRecordButton.gameObject.SetActive(isHaveDrawRecord);
            cashRecordBtn.gameObject.SetActive(lastCashRecord != null);

            Singleton<MainGameSignalManager>.Instance.ViewSignalManager.MainGameMainUIRedPacketRefreshSignal.Dispatch(new com.bribevex.Context.Game.Ball.RedPacketButtonParameter() { IsCanPlayRedPacketAnimation = isCanPlayRedPacketAnimation, IsRefreshButton = true });
            Singleton<BallSignalManager>.Instance.ViewSignalManager.BallMainUIRedPacketRefreshSignal.Dispatch(new com.bribevex.Context.Game.Ball.RedPacketButtonParameter() { IsCanPlayRedPacketAnimation = isCanPlayRedPacketAnimation, IsRefreshButton = true });
            // Clears the big-packet popup flag on every refresh.
            Singleton<BallModel>.Instance.IsPopupBigRedPacket = false;
        }

        private void ShowWaitOpen(bool isClick = false)
        {
            // Does nothing while the ball model hides all packets or has its new-coin flag set.
            if (Singleton<BallModel>.Instance.IsAllRedpcketHide || Singleton<BallModel>.Instance.IsNewHongbaonbi)
            {
                return;
            }

            // A click records the time, stops the model's packet check, shows the popup and resets
            // the native ad by cleaning and reloading it.
            if (isClick)
            {
                Singleton<BallModel>.Instance.LastGetRedPacketTime = ManagerMediator.SystemTimeManager.ServerTime;
                Singleton<BallModel>.Instance.StopCheckRedPackage();
                mask.SetActive(true);
                ObjShowAnim(waitOpen.transform, true);
                haveOpen.SetActive(false);
                getADAnim.Play();
                Instance.IsClickOpen = false;
                LogManager.LogWarning("ShowWaitOpen");
                Singleton<BallModel>.Instance.IsNeedShowNative = false;
                IdiomSDKManager.cleanNative();
                IdiomSDKManager.loadNative();
                IdiomSDKManager.isShowNative = false;
            }

            // On a click, the refresh is told not to play the button animation, because the popup
            // is already showing.
            RefreshState(false, !isClick);
        }

        /// <summary>
        /// Shrinks the wait popup; when that finishes it is hidden and a native ad is shown. The
        /// opened popup then grows in. The balance text uses playerMoney, which the gain reply sets
        /// just before this call.
        /// </summary>
        public void ShowHaveOpen(float moneyNum)
        {
            isHaveOneAnimHavePlay = false;
            getADAnim.Pause();
            mask.SetActive(true);
            ObjShowAnim(waitOpen.transform, false).OnComplete(() => {
                waitOpen.SetActive(false);
                Singleton<BallModel>.Instance.ShowNative(10);
            });
            ObjShowAnim(haveOpen.transform, true);
            currRedNum.text = moneyNum + "元";
            allRedNum.text = "余额：" + playerMoney + "元";
            currRedNum.gameObject.SetActive(true);
            RefreshState();
        }

        /// <summary>
        /// Handles both popups independently. The opened popup closes at once, while the wait popup
        /// closes after its shrink tween. CloseRedEnvelopeAction runs in whichever path reaches it
        /// first and is then nulled, so it runs only once.
        /// </summary>
        private void CloseRedEnvelope()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            if (haveOpen.activeSelf)
            {
                haveOpen.SetActive(false);
                mask.SetActive(false);
                if (CloseRedEnvelopeAction != null)
                {
                    CloseRedEnvelopeAction();
                    CloseRedEnvelopeAction = null;
                }

                Singleton<BallModel>.Instance.IsNeedShowNative = false;
                IdiomSDKManager.cleanNative();
                IdiomSDKManager.loadNative();
                IdiomSDKManager.isShowNative = false;
                Singleton<BallModel>.Instance.CheckRedPackage();
            }

            if (waitOpen.activeSelf)
            {
                Singleton<BallModel>.Instance.AddCloseOpenTime();
                AllSDKManager.CloseRedReport();
                ObjShowAnim(waitOpen.transform, false).OnComplete(() => {
                    waitOpen.SetActive(false);
                    mask.SetActive(false);
                    if (CloseRedEnvelopeAction != null)
                    {
                        CloseRedEnvelopeAction();
                        CloseRedEnvelopeAction = null;
                    }
                });

                // The packet check timer is restarted only while the ball main UI is active.
                if (Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.BallMain))
                {
                    Singleton<BallModel>.Instance.RestartCheckRedPackageTime();
                }
            }

            RefreshState(true, false);
        }

        /// <summary>
        /// Reuses the opened popup as a balance view: it hides the current amount and moves the
        /// balance text up to y = 200.
        /// </summary>
        public void GetCashHandler()
        {
            mask.SetActive(true);
            ObjShowAnim(haveOpen.transform, true).OnComplete(() => {
                Singleton<BallModel>.Instance.ShowNative(10);
            });
            currRedNum.gameObject.SetActive(false);
            allRedNum.text = "余额：" + playerMoney + "元";
            allRedNum.transform.localPosition = new Vector3(0f, 200, 0);
        }

        public void GetADHandler(bool isClick = false)
        {
            ShowWaitOpen(isClick);
        }

        /// <summary>
        /// Runs at most once per ShowHaveOpen, which resets the flag. The badge starts at y = 452
        /// and drops 200 to 252 over 0.5 s. After a 0.5 s hold, it shrinks to 0.3 while flying to
        /// the getAD position for 0.5 s, about 1.5 s in total.
        /// </summary>
        private void ShowHaveOneAnim()
        {
            if (isHaveOneAnimHavePlay)
            {
                return;
            }

            haveOne.transform.localPosition = new Vector3(0f, 452f, 0f);
            haveOne.transform.localScale = Vector3.one;

            haveOneAnim = DOTween.Sequence();
            haveOneAnim.Append(haveOne.transform.DOLocalMoveY(haveOne.transform.localPosition.y - 200, 0.5f));
            haveOneAnim.AppendInterval(0.5f);
            haveOneAnim.Append(haveOne.transform.DOScale(Vector3.one * 0.3f, 0.5f));
            haveOneAnim.Join(haveOne.transform.DOMove(getAD.transform.position, 0.5f));
            haveOneAnim.OnComplete(() => {
                haveOne.gameObject.SetActive(false);
                mask.gameObject.SetActive(false);
                getADAnim.Play();
            });
            haveOne.SetActive(true);
            haveOneAnim.Play();
            isHaveOneAnimHavePlay = true;
        }

        /// <summary>
        /// Showing activates the object and scales it from 0.5 to 1 over 0.5 s with an overshoot.
        /// Hiding scales it from 1 to 0.1 over 0.2 s but leaves it active, so callers deactivate it
        /// in OnComplete.
        /// </summary>
        private DG.Tweening.Tween ObjShowAnim(Transform obj, bool state)
        {
            if (state)
            {
                obj.gameObject.SetActive(true);
                obj.localScale = Vector3.one * 0.5f;
                return obj.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
            }
            else
            {
                obj.localScale = Vector3.one * 1f;
                return obj.DOScale(Vector3.one * 0.1f, 0.2f).SetEase(Ease.InBack);
            }
        }

        private void WaitOpenHandler()
        {
            // The tap lock expires once more than 15000 ms of server time have passed since the
            // model's last recorded click.
            if (ManagerMediator.SystemTimeManager.ServerTime - Singleton<BallModel>.Instance.LastClickRedOpenTime > 15000L)
            {
                IsClickOpen = false;
            }

            if (IsClickOpen)
            {
                return;
            }

            IsClickOpen = true;
            // A positive difference means the last gain request is newer than the last reply. For
            // example, a request at 10:00:05 after a reply at 10:00:00 gives 5 > 0, so the turn
            // flags are cleared and the tap goes no further.
            if ((lastQequestRedTime - lastReceiveRedTime).TotalSeconds > 0)
            {
                Singleton<BallModel>.Instance.IsTurnGetRed = false;
                Singleton<BrickModel>.Instance.IsTurnGetRed = false;
                Singleton<BattleModel>.Instance.IsTurnGetRed = false;
                return;
            }

            // Otherwise the tap is handed to the listener's onOpen.
            if (redPacketListener != null)
            {
                redPacketListener.onOpen();
            }
        }

        private void OpenCashView()
        {
            // Closes the red-packet popups first, so the money UI does not open underneath them.
            CloseRedEnvelope();
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.MoneyMain });
        }

        public void OpenCashTips(int cashLimit = 0)
        {
            // Passing 0 selects canGetCashLimit, and the chosen value is kept in getCashLimit as
            // the later withdrawal amount. For example, with a limit of 30, a balance of 12.5
            // shows the tip asking for 30.00, while a balance of 30 opens the form.
            cashLimit = getCashLimit = cashLimit == 0 ? canGetCashLimit : cashLimit;
            if (this.playerMoney >= cashLimit)
            {
                ShowFillInfo();
            }
            else
            {
                cashMaxNumTexts[2].text = $"红包金额达到{cashLimit}.00元方可提现";
                cashTips.SetActive(true);
                ObjShowAnim(cashTipsObj, true);
            }
        }

        private void CloseCashTips()
        {
            ObjShowAnim(cashTipsObj, false).OnComplete(() => {
                cashTips.SetActive(false);
            });
        }

        private void ShowFillInfo()
        {
            // The native ad is reset only when it is currently showing.
            Singleton<BallModel>.Instance.IsNeedShowNative = false;
            if (IdiomSDKManager.isShowNative)
            {
                IdiomSDKManager.cleanNative();
                IdiomSDKManager.loadNative();
            }

            mask.SetActive(true);
            ObjShowAnim(fillInfo.transform, true);
        }

        private void ShowSubInfo()
        {
            mask.SetActive(true);
            ObjShowAnim(SubInfo.transform, true);
        }

        /// <summary>
        /// Called from Update after the balance is already updated. On success it shows the
        /// submitted panel and builds the displayed id from the first eight characters of orderId
        /// followed by playerId, which needs an orderId of at least eight characters. It then
        /// requests the record so the record button appears.
        /// </summary>
        private void ReceiveSubResult(GCBase msg)
        {
            isHaveSub = false;
            GCRedPackDraw response = msg as GCRedPackDraw;
            if (response.success)
            {
                ShowSubInfo();
                acountText.text = acountInput.text + "（已绑定）";
                idText.text = response.orderId.Substring(0, 8) + playerId;
                if(Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.MoneyMain))
                {
                    Singleton<ActivitySignalManager>.Instance.ViewSignalManager.RedPacketRefreshSignal.Dispatch(response.redPackTotal / 100f);
                }
            }
            else
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提交失败！");
            }

            RefreshState();
            allRedNum.text = "余额：" + playerMoney + "元";
            cashNum.text = playerMoney + "元";

            if (response.success)
            {
                RequestCashRecord();
            }
        }

        private void CloseInfo()
        {
            // The mask is hidden at once, while each active panel shrinks and is deactivated when
            // its tween completes.
            mask.SetActive(false);
            if (fillInfo.activeSelf)
            {
                ObjShowAnim(fillInfo.transform, false).OnComplete(() => {
                    fillInfo.SetActive(false);
                });
            }

            if (SubInfo.activeSelf)
            {
                ObjShowAnim(SubInfo.transform, false).OnComplete(() => {
                    SubInfo.SetActive(false);
                });
            }

            if (cashRecord.activeSelf)
            {
                CloseCashRecord();
            }
        }

        /// <summary>
        /// Checks run in order: name, account and phone must not be empty, and the phone must be
        /// exactly 11 characters. The first failing check shows its prompt and stops; for example,
        /// a 10-character phone reaches the length prompt. isHaveSub is set before sending, so a
        /// second tap is ignored until the reply or an error arrives.
        /// </summary>
        private void OnSubInfoHandle()
        {
            if (isHaveSub)
            {
                return;
            }

            if (nameInput.text == "")
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请输入姓名");
                return;
            }
            else if (acountInput.text == "")
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请输入支付宝账号");
                return;
            }
            else if (phoneInput.text == "")
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请输入手机号");
                return;
            }
            else if (phoneInput.text.Length != 11)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请输入正确的手机号");
                return;
            }

            isHaveSub = true;
            new CGRedPackDraw(getCashLimit, acountInput.text, nameInput.text, phoneInput.text).SendMessage();
        }

        private void OpenCashRecord()
        {
            // Does nothing until a record reply has created lastCashRecord.
            if (lastCashRecord == null)
            {
                return;
            }

            mask.SetActive(true);
            ObjShowAnim(cashRecord.transform, true);
            recordID.text = "订单号:" + lastCashRecord.cashID;
            recordDate.text = "日期:" + lastCashRecord.cashDate;
            recordCashNum.text = $"金额:{canGetCashLimit}元";
            CashRecordShenHeZhong.gameObject.SetActive(!lastCashRecord.isShenHe);
        }

        private void CloseCashRecord()
        {
            // Hides the mask at once and deactivates the record panel when the shrink tween
            // completes.
            mask.SetActive(false);
            ObjShowAnim(cashTipsObj, false).OnComplete(() => {
                cashRecord.SetActive(false);
            });
        }

        public static long GetTimeStamp()
        {
            // Milliseconds since the Unix epoch in UTC. Convert.ToInt64 rounds the double to the
            // nearest whole value.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds); //精确到毫秒
        }

        /// <summary>
        /// Returns the lowercase hex MD5 of the UTF-8 bytes, always 32 characters for the 16-byte
        /// hash; "x2" turns 0x0A into "0a".
        /// </summary>
        public static string GetMd5Sign(string _str)
        {
            string cl = _str;
            StringBuilder _stringBuilder = new StringBuilder();
            MD5 md5 = MD5.Create();
            byte[] s = md5.ComputeHash(Encoding.UTF8.GetBytes(cl));
            for (int i = 0; i < s.Length; i++)
            {
                _stringBuilder.Append(s[i].ToString("x2"));
            }

            return _stringBuilder.ToString();
        }

        #region Message

        /// <summary>
        /// Every request signs the values of its public fields, concatenated in alphabetical order
        /// of the field names, followed by Md5Key. path and Md5Key are protected, so JsonUtility
        /// leaves them out of the body. The new SendMessage hides the base method, so it runs only
        /// when called through this type or a subclass.
        /// </summary>
        protected abstract class RedPacketCGBase : CGBase
        {
            protected string Md5Key = "YOUR_SIGN_KEY";
            protected string path;

            public new void SendMessage(int timeout = 5000)
            {
                base.SendMessage(timeout);
                // Posts the JSON of the public fields to url plus "redPack.htm?action=" plus path,
                // so url must already be set by Init.
                NetworkManager.SendMessage(RedPacketManager.Instance.url + "redPack.htm?action=" + path, this.path, Encoding.UTF8.GetBytes(JsonUtility.ToJson(this)), timeout);
            }
        }

        /// <summary>
        /// The id joins the device UDID and the application identifier with a hyphen. The sign
        /// covers gamePackage, id and timestamp.
        /// </summary>
        protected class CGRedPackInfo : RedPacketCGBase
        {
            public string id;
            public string gamePackage;
            public long timestamp;
            public string sign;

            public CGRedPackInfo()
            {
                this.path = "redPackInfo";
                this.id = NetworkManager.GetUDID() + "-" + Application.identifier;
                this.gamePackage = Application.identifier;
                this.timestamp = GetTimeStamp();
                var _str = this.gamePackage + this.id + this.timestamp + Md5Key;
                this.sign = RedPacketManager.GetMd5Sign(_str);
            }
        }

        /// <summary>
        /// Same as the info request, with redPackStrategy placed between id and timestamp in the
        /// sign.
        /// </summary>
        protected class CGRedPackRand : RedPacketCGBase
        {
            public string id;
            public string gamePackage;
            public long timestamp;
            public string sign;
            public string redPackStrategy;

            public CGRedPackRand()
            {
                this.path = "redPackRand";
                this.id = NetworkManager.GetUDID() + "-" + Application.identifier;
                this.gamePackage = Application.identifier;
                this.timestamp = GetTimeStamp();
                this.redPackStrategy = RedPacketManager.Instance.GetFakerPackName();

                var _str = this.gamePackage + this.id + this.redPackStrategy + this.timestamp + Md5Key;
                this.sign = RedPacketManager.GetMd5Sign(_str);
            }
        }

        /// <summary>
        /// Same fields and sign order as the info request, posted under the gain action.
        /// </summary>
        protected class CGRedPackGain : RedPacketCGBase
        {
            public string id;
            public string gamePackage;
            public long timestamp;
            public string sign;

            public CGRedPackGain()
            {
                this.path = "redPackGain";
                this.id = NetworkManager.GetUDID() + "-" + Application.identifier;
                this.gamePackage = Application.identifier;
                this.timestamp = GetTimeStamp();
                var _str = this.gamePackage + this.id + this.timestamp + Md5Key;
                this.sign = RedPacketManager.GetMd5Sign(_str);
            }
        }

        /// <summary>
        /// The sign covers alipayAccount, amount, gamePackage, id, mobilePhone, realName and
        /// timestamp in that order. The int amount is appended as decimal text; for example, 30
        /// becomes "30".
        /// </summary>
        protected class CGRedPackDraw : RedPacketCGBase
        {
            public string id;
            public string gamePackage;
            public int amount;
            public string alipayAccount;
            public string realName;
            public string mobilePhone;
            public long timestamp;
            public string sign;

            public CGRedPackDraw(int _amount, string _alipayAccount, string _realName, string _mobilePhone)
            {
                this.path = "redPackDraw";
                this.id = NetworkManager.GetUDID() + "-" + Application.identifier;
                this.gamePackage = Application.identifier;
                this.amount = _amount;
                this.alipayAccount = _alipayAccount;
                this.realName = _realName;
                this.mobilePhone = _mobilePhone;
                this.timestamp = GetTimeStamp();
                var _str = this.alipayAccount + this.amount + this.gamePackage + this.id + this.mobilePhone + this.realName + this.timestamp + Md5Key;
                this.sign = RedPacketManager.GetMd5Sign(_str);
            }
        }

        /// <summary>
        /// Same fields and sign order as the info request, posted under the record action.
        /// </summary>
        protected class CGRedPackDrawRecord : RedPacketCGBase
        {
            public string id;
            public string gamePackage;
            public long timestamp;
            public string sign;

            public CGRedPackDrawRecord()
            {
                this.path = "redPackDrawRecord";
                this.id = NetworkManager.GetUDID() + "-" + Application.identifier;
                this.gamePackage = Application.identifier;
                this.timestamp = GetTimeStamp();
                var _str = this.gamePackage + this.id + this.timestamp + Md5Key;
                this.sign = RedPacketManager.GetMd5Sign(_str);
            }
        }

        #endregion
    }
}
