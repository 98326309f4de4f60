/*
 * Drives the main game screen. After the view is shown, it fills in the gold, turntable and phone
 * counters and hides the red-packet entries when the ball model asks for that. It also sets up the
 * newer red-coin panel with its guide steps, head icon, counts and red dots. Each frame, Update
 * advances two timers stored on the NewerRedCoinModel singleton: one periodically grants a video
 * red packet and opens the get-coin UI, the other adds online time once per second. Button
 * handlers play a click sound and open UIs through the shared UISignalManager, and nearly all
 * state is read from or written to singletons.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game.RedPacketPlunder;
using com.bribevex.Context.UI;
using static com.bribevex.Context.UI.OpenUICommand;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using System.Collections;
using UnityEngine.Networking;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.Game.NewerRedCoin;
using static com.bribevex.Common.ConfigManager;
using com.bribevex.Context.Game.Activity;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine.EventSystems;

namespace com.bribevex.Context.Game.MainGame
{
    public class MainGameUIView : MainGameBaseUIView
    {
        [AutoUIInject("Panel/BilliardEnter")]
        public EventTriggerListener BilliardEnter;

        [AutoUIInject("Panel/SquareEnter")]
        public EventTriggerListener SquareEnter;

        [AutoUIInject("Panel/BallEnter")]
        public EventTriggerListener BallEnter;
        
        [AutoUIInject("Panel/SignInBtn")]
        public EventTriggerListener SignInBtn;

        [AutoUIInject("Panel/Phone")]
        public EventTriggerListener Phone;

        [AutoUIInject("Panel/Turn")]
        public EventTriggerListener Turn;

        [AutoUIInject("Panel/Plunder")]
        public EventTriggerListener Plunder;

        /// <summary>
        /// Shown and filled only by SetTurnNum.
        /// </summary>
        [AutoUIInject("Panel/Turn/RedPoint")]
        public GameObject RedPoint;
        [AutoUIInject("Panel/Turn/RedPoint/Value")]
        public LinkImageText txt_Turn;
        
        /// <summary>
        /// Updated only by RefreshPhone.
        /// </summary>
        [AutoUIInject("Panel/Phone/RedDot/Times")]
        public LinkImageText PhoneTimes;
        [AutoUIInject("Panel/Phone/RedDot")]
        public GameObject PhoneRedDot;
        
        [AutoUIInject("Panel/RedPacketButtonElementView")]
        public RedPacketButtonElementView RedPacketButtonView;

        [AutoUIInject("Panel/Gold/Value")]
        public LinkImageText GoldValue;
        
        /// <summary>
        /// Besides their click handlers, FreeBtn and CashBtn (and BallEnter above) serve as the
        /// targets that AddGuide points its guide steps at.
        /// </summary>
        [AutoUIInject("Panel/NewerRedCoin/FreeBtn")]
        public EventTriggerListener FreeBtn;
        [AutoUIInject("Panel/NewerRedCoin/SignBtn")]
        public EventTriggerListener SignBtn;
        [AutoUIInject("Panel/NewerRedCoin/WalletBtn")]
        public EventTriggerListener WalletBtn;
        [AutoUIInject("Panel/NewerRedCoin/VideoBtn")]
        public EventTriggerListener VideoBtn;
        [AutoUIInject("Panel/NewerRedCoin/LingHuaBtn")]
        public EventTriggerListener LingHuaBtn;
        [AutoUIInject("Panel/NewerRedCoin/CashBtn")]
        public EventTriggerListener CashBtn;
        [AutoUIInject("Panel/NewerRedCoin/FreeBtn/RemainNum/Text")]
        public LinkImageText FreeText;
        [AutoUIInject("Panel/NewerRedCoin/VideoBtn/Text")]
        public LinkImageText VideoText;
        [AutoUIInject("Panel/NewerRedCoin/Money/Value")]
        public LinkImageText NewerRedCoinMoney;
        [AutoUIInject("Panel/NewerRedCoin/HeadBg/HeadMask/HeadIcon")]
        public Image HeadIcon;
        [AutoUIInject("Panel/NewerRedCoin/FreeBtn/RedDot")]
        public GameObject FreeRedDot;
        [AutoUIInject("Panel/NewerRedCoin/SignBtn/RedDot")]
        public GameObject SignRedDot;
        [AutoUIInject("Panel/NewerRedCoin/WalletBtn/RedDot")]
        public GameObject WalletRedDot;
        [AutoUIInject("Panel/NewerRedCoin/VideoBtn/RedDot")]
        public GameObject VideoRedDot;
        [AutoUIInject("Panel/NewerRedCoin/LingHuaBtn/RedDot")]
        public GameObject LingHuaRedDot;
        [AutoUIInject("Panel/NewerRedCoin/CashBtn/RedDot")]
        public GameObject CashRedDot;


        /// <summary>
        /// RedPacketButtonView is initialised before HideNextVersionUI, which may then deactivate
        /// it. The red-packet notice steps are skipped when the app info config reports
        /// IsNextVersion. InitNewerRedCoin runs last because it resets the red-coin timers that
        /// Update advances.
        /// </summary>
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            RedPacketButtonView.Init();
            ContextEntranceUtils.CanShellDestory = true;
            if (!ConfigManager.AppInfoConfig.IsNextVersion())
            {
                RefreshHongBaoRedPointState();
                SetHongBaoEnemyData();
            }

            Init();
            SetTurnNum();
            RefreshPhone();
            HideNextVersionUI();
            InitNewerRedCoin();
        }

        /// <summary>
        /// Update runs once per frame while the component is enabled, which is what moves the
        /// red-coin timers forward.
        /// </summary>
        void Update()
        {
            NewerRedCoinUpdate();
        }

        /// <summary>
        /// Gold is written once here from BallModel; nothing in this view refreshes it later.
        /// </summary>
        public void Init()
        {
            GoldValue.text = Singleton<BallModel>.Instance.Gold.ToString();
        }

        /// <summary>
        /// Either flag hides all five red-packet entries at once; this view never reactivates them.
        /// </summary>
        public void HideNextVersionUI()
        {
            if (Singleton<BallModel>.Instance.IsAllRedpcketHide || Singleton<BallModel>.Instance.IsNewHongbaonbi)
            {
                Phone.gameObject.SetActive(false);
                Turn.gameObject.SetActive(false);
                Plunder.gameObject.SetActive(false);
                RedPacketButtonView.Transform.gameObject.SetActive(false);
                SignInBtn.gameObject.SetActive(false);
            }
        }

        public void RefreshHongBaoRedPointState()
        {
        }

        /// <summary>
        /// Compares the current robbed-list count with the count saved in the game record. With 3
        /// saved and 5 now, it stores 5 and opens the notice. If the count drops, the saved value
        /// stays unchanged, so the notice returns only once the count passes the old saved number.
        /// </summary>
        public void SetHongBaoEnemyData()
        {
            if (Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRobbedDictionary.Count >
                UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.LastRobbedListNum)
            {
                UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.LastRobbedListNum =
                    Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRobbedDictionary.Count;
                // The new count is saved before the notice opens, so the next show of the view
                // does not open the notice again for the same entries.
                UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();

                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
                    {UIName = UIDefine.Name.RedPacketPlunderNotice});
            }
        }

        public void SetTurnNum()
        {
            if (Singleton<BallModel>.Instance.RemainTimesTurntable > 0)
            {
                // The red point appears only when at least one turntable spin remains; at zero it
                // is hidden instead of showing 0.
                txt_Turn.text = Singleton<BallModel>.Instance.RemainTimesTurntable.ToString();
                RedPoint.SetActive(true);
            }
            else
            {
                RedPoint.SetActive(false);
            }
        }

        public void RefreshPhone()
        {
            if (!ConfigManager.AppInfoConfig.IsNextVersion())
            {
                // isToday tells whether phoneSignMs falls on the current day according to the
                // system time manager.
                var isToday = ManagerMediator.SystemTimeManager.IsToday(Singleton<ActivityModel>.Instance.phoneSignMs);
                // Adds one extra chance when the phone sign time is not today. For example, 2
                // stored times on a new day shows 3.
                PhoneTimes.text = "" + (Singleton<ActivityModel>.Instance.HaveChouJiangTimes + (isToday ? 0 : 1));
                // The shake animation and red dot stay on while any chance is shown, whether
                // stored or the extra daily one.
                if (Singleton<ActivityModel>.Instance.HaveChouJiangTimes > 0 || !isToday)
                {
                    Phone.GetComponent<Animation>().Play();
                    PhoneRedDot.SetActiveSilent(true);
                }
                else
                {
                    // After stopping, the rotation is set back to zero so the icon does not stay
                    // tilted.
                    Phone.GetComponent<Animation>().Stop();
                    Phone.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    PhoneRedDot.SetActiveSilent(false);
                }
            }
        }

        /// <summary>
        /// AddGuide runs first so the guide can start when the view opens. Both timers are reset
        /// and any open GetRedCoin window is closed. The seven-day sign window opens automatically
        /// only when the stored first-login state was already 1 before this call. On a run where it
        /// is not yet 1, there is no popup, and the state is then set to 1 for later shows.
        /// </summary>
        public void InitNewerRedCoin()
        {
            AddGuide();
            
            Singleton<NewerRedCoinModel>.Instance.curTime = 0;
            Singleton<NewerRedCoinModel>.Instance.curOnlineTime = 0;
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetRedCoin);
            if (Singleton<NewerRedCoinModel>.Instance.GetFirstLoginState() == 1)
            {
                if (Singleton<NewerRedCoinModel>.Instance.GetSignRedDotState() && !IdiomSDKManager.IsAllNotHave())
                {
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
                        {UIName = UIDefine.Name.SevenDaySign});
                }
            }

            Singleton<NewerRedCoinModel>.Instance.SetFirstLoginState(1);

            // The head icon loads asynchronously; the counters and red dots below are filled
            // without waiting for it.
            StartCoroutine(LoadHeadIcon());
            SetNewerRedCoinMoney(Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.redPackCoin);
            RefreshVideoNum(Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum());
            RefreshFreeNum(Singleton<NewerRedCoinModel>.Instance.GetFreeRecRedNum());
            RefreshFreeRedDot();
            RefreshVideoRedDot();
            RefreshTiXianRedDot();
            RefreshWalletRedDot();
            RefreshSignRedDot();
        }

        /// <summary>
        /// Both timers grow by Time.deltaTime, so they count real seconds of frames while this view
        /// updates.
        /// </summary>
        public void NewerRedCoinUpdate()
        {
            Singleton<NewerRedCoinModel>.Instance.curTime += Time.deltaTime;
            Singleton<NewerRedCoinModel>.Instance.curOnlineTime += Time.deltaTime;
            // curTime resets whenever the configured interval is reached, even if no red packet is
            // granted, so the interval always restarts. SaveBaseInfo also runs on every interval.
            if (Singleton<NewerRedCoinModel>.Instance.curTime >= ConfigManager.AppInfoConfig.GetOpenRedCoinTime())
            {
                Singleton<NewerRedCoinModel>.Instance.curTime = 0;
                if (Singleton<NewerRedCoinModel>.Instance.isShowRedCoinView && !IdiomSDKManager.IsAllNotHave() &&  Singleton<NewerRedCoinModel>.Instance.IsTopUIMain())
                {
                    // The grant is counted and the label refreshed before the window opens.
                    // Random.Range with integers excludes the upper bound, so the index runs from
                    // 0 to Count-1, and the money list must not be empty.
                    Singleton<NewerRedCoinModel>.Instance.AddVideoRecRedNum(1);
                    RefreshVideoNum(Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum());
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
                    {
                        UIName = UIDefine.Name.GetRedCoin,
                        ShowParams = new object[]
                        {
                            Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList[
                                UnityEngine.Random.Range(0,
                                    Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList.Count)],
                            3
                        }
                    });
                }

                Singleton<NewerRedCoinModel>.Instance.SaveBaseInfo();
            }

            // Online time is added in whole-second steps only while isWorkTimeCountDown is set.
            // The timer resets to zero instead of subtracting one, so a frame reaching 1.02
            // seconds drops the extra 0.02.
            if (Singleton<NewerRedCoinModel>.Instance.curOnlineTime >= 1 && Singleton<NewerRedCoinModel>.Instance.isWorkTimeCountDown)
            {
                Singleton<NewerRedCoinModel>.Instance.curOnlineTime = 0;
                Singleton<NewerRedCoinModel>.Instance.AddOnlineTime();
            }
        }
        /// <summary>
        /// Coroutine started by InitNewerRedCoin that downloads the avatar URL from the model as a
        /// texture.
        /// </summary>
        IEnumerator LoadHeadIcon()
        {
            UnityWebRequest uwr =
                UnityWebRequestTexture.GetTexture(Singleton<NewerRedCoinModel>.Instance.GetAvater());
            yield return uwr.SendWebRequest();
            // Only a successful request sets the sprite and marks SetIsNeedInit(1); on a network
            // or HTTP error the icon is left unchanged.
            if (!(uwr.isNetworkError || uwr.isHttpError))
            {
                // The texture is cut to a fixed 132 by 132 region from its bottom-left corner,
                // with the pivot at the centre.
                Sprite headSprite = Sprite.Create(DownloadHandlerTexture.GetContent(uwr),
                    new Rect(0, 0, 128 + 4, 128 + 4), new Vector2(0.5f, 0.5f));
                HeadIcon.sprite = headSprite;
                Singleton<NewerRedCoinModel>.Instance.SetIsNeedInit(1);
            }
        }

        /// <summary>
        /// The legal-money message is sent before the withdrawal window opens.
        /// </summary>
        public void CashBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            NewerRedCoinMessage.Instance.SendLegalMoney();
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
                {UIName = UIDefine.Name.TiXian});
        }

        public void SignBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
                {UIName = UIDefine.Name.SevenDaySign});
        }

        public void WalletBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam() {UIName = UIDefine.Name.Wallet});
        }

        public void VideoBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // With no video red packets left, a prompt is shown and no window opens; this handler
            // does not change the count.
            if (Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum() <= 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("没有红包可领取");
                return;
            }
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
            {
                UIName = UIDefine.Name.GetRedCoin,
                ShowParams = new object[]
                {
                    Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList[
                        UnityEngine.Random.Range(0,
                            Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList.Count)],
                    3
                }
            });
        }

        /// <summary>
        /// Opens the SDK's IBX view for the current player ID and reports "mainview" as the
        /// task-wall source.
        /// </summary>
        public void LingHuaBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            AllSDKManager.OpenIBX(Singleton<NewerRedCoinModel>.Instance.GetPlayerID());
            AllSDKManager.OpenTaskWallReport("mainview");
        }

        public void FreeBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Same flow as VideoBtnEvent, but it checks the free count and draws the amount from
            // freeRecRedMoneyList.
            if (Singleton<NewerRedCoinModel>.Instance.GetFreeRecRedNum() <= 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("今天次数已用完");
                return;
            }
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
            {
                UIName = UIDefine.Name.GetRedCoin,
                ShowParams = new object[]
                {
                    Singleton<NewerRedCoinModel>.Instance.freeRecRedMoneyList[
                        UnityEngine.Random.Range(0,
                            Singleton<NewerRedCoinModel>.Instance.freeRecRedMoneyList.Count)],
                    2
                }
            });
        }

        public void SetNewerRedCoinMoney(long _num)
        {
            NewerRedCoinMoney.text = _num.ToString();
        }

        /// <summary>
        /// The remaining count is formatted into the label text, so 3 fills the {0} slot with 3.
        /// </summary>
        public void RefreshFreeNum(int _num)
        {
            FreeText.text = string.Format("剩余{0}次", _num);
        }

        public void RefreshVideoNum(int _num)
        {
            VideoText.text = string.Format("x{0}", _num);
        }

        public void RefreshSignRedDot()
        {
            SignRedDot.SetActiveSilent(Singleton<NewerRedCoinModel>.Instance.GetSignRedDotState());
        }

        public void RefreshWalletRedDot()
        {
            WalletRedDot.SetActiveSilent(Singleton<NewerRedCoinModel>.Instance.GetWalletRedDotState());
        }

        public void RefreshTiXianRedDot()
        {
            CashRedDot.SetActiveSilent(Singleton<NewerRedCoinModel>.Instance.GetTiXianRedDotState());
        }

        /// <summary>
        /// The free and video red dots come straight from their counts and show only while the
        /// count is above zero.
        /// </summary>
        public void RefreshFreeRedDot()
        {
            FreeRedDot.SetActiveSilent(Singleton<NewerRedCoinModel>.Instance.GetFreeRecRedNum() > 0);
        }

        public void RefreshVideoRedDot()
        {
            VideoRedDot.SetActiveSilent(Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum() > 0);
        }

        /// <summary>
        /// Moves the guide on to group index 2 at step 1 and saves that progress before closing the
        /// guide view.
        /// </summary>
        void BallEnterGuideCallBack()
        {
            Singleton<GuideManager>.Instance.curGroupStep = 1;
            Singleton<GuideManager>.Instance.curGroupIndex = 2;
            Singleton<GuideManager>.Instance.SaveGuide();
            Singleton<GuideManager>.Instance.CloseGuideView();
        }

        /// <summary>
        /// Registers three steps in guide group 1, each aimed at a button on this view. Each step's
        /// callback runs the same handler as a normal click, and the last one runs
        /// BallEnterGuideCallBack.
        /// </summary>
        public void AddGuide()
        {
            Singleton<GuideManager>.Instance.AddGuideData(1,
                new GuideStep(1, 1, 1, true, FreeBtn.transform, true, new Vector3(0, 0, 0),
                    new Vector3(0.1f, -0.1f, 0),
                    "点击领红包，可以获得大量红包币\n10000红包币≈1块钱", () => { FreeBtnEvent(); }, 0.5f));

            Singleton<GuideManager>.Instance.AddGuideData(1,
                new GuideStep(1, 4, 1, true, CashBtn.transform, true, new Vector3(0, 0, 0), new Vector3(0.1f, -0.1f, 0),
                    "你已经获得了大量红包币，点击提现按钮，获得现金红包",
                    () => { CashBtnEvent(); }, 0.5f));

            Singleton<GuideManager>.Instance.AddGuideData(1,
                new GuideStep(1, 7, 1, true, BallEnter.transform, true, new Vector3(0, 500, 0),
                    new Vector3(0.1f, -0.1f, 0),
                    "选择《开心消方块》，《球球大作战》，《桌球大师》，玩游戏赢得大量红包币，让我们开始游戏吧",
                    () =>
                    {
                        BallEnterGuideCallBack();
                    }, -1.5f));

            // The guide is triggered only after all three steps are registered.
            Singleton<GuideManager>.Instance.FirstGuideTrigger();
        }
    }
}
