/*
 * Drives the main in-battle HUD. On each show it fills the gold, score, level, item, money,
 * turntable and phone widgets from the battle Model and several singletons, starts a looping light
 * rotation and the red-packet check, and hides whole button groups when either of two BallModel
 * flags is set. Item buttons spend a stocked item, or when the stock is empty they gate the same
 * effect behind a rewarded video. Most other buttons play a click sound and dispatch an
 * OpenUISignal with a UI name. Each frame, Update advances two timers on the shared
 * NewerRedCoinModel, and OnHide stops the red-packet check and the "LightMainAni" loop that
 * InitAfterShow started.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.Activity;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.UI;
using static com.bribevex.Context.UI.OpenUICommand;
using com.bribevex.nativecode;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK.UI;
using com.bribevex.ChannelSDK;
using System;
using System.Collections;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace com.bribevex.Context.Game.Battle
{
    /// <summary>
    /// Each public widget field names, in its AutoUIInject attribute, a hierarchy path under this
    /// view, so renaming a node in the prefab means updating the matching path string here.
    /// </summary>
    public class BattleMainUIView : BattleBaseUIView
    {
         [AutoUIInject("Panel/NoScale/Gold/Value")]
        public Text Gold;
         [AutoUIInject("Panel/NoScale/Money/Bg")]
        public EventTriggerListener btn_Money;
         [AutoUIInject("Panel/NoScale/Money/Value")]
        public Text txt_Money;
         [AutoUIInject("Panel/NoScale/Turn/RedPoint")]
        public GameObject RedPoint;
         /// <summary>
         /// Written by SetTurnNum only when turntable times remain; at zero the method just hides
         /// the RedPoint parent, so the old number is left in place but not visible.
         /// </summary>
         [AutoUIInject("Panel/NoScale/Turn/RedPoint/Value")]
        public Text txt_Turn;
         [AutoUIInject("Panel")]
        public GameObject Panel;
         /// <summary>
         /// Same "Panel" path as the Panel field, bound as a Tween component instead of the
         /// GameObject; InitAfterShow forces the panel's scale back to one on every show.
         /// </summary>
         [AutoUIInject("Panel")]
        public Tween PanelTween;
         [AutoUIInject("Panel/NoScale")]
        public GameObject NoScale;
         [AutoUIInject("Panel/NoScale/LevelScore/Level/Fill")]
        public Image LevelProgress;
         [AutoUIInject("Panel/NoScale/LevelScore/Level/CurrentLevel/Value")]
        public Text CurrentLevel;
         [AutoUIInject("Panel/NoScale/LevelScore/Level/NextLevel/Value")]
        public Text NextLevel;
         [AutoUIInject("Panel/NoScale/CurrentScore/Value")]
        public Text CurrentScore;
         [AutoUIInject("Panel/NoScale/HighScore/Value")]
        public Text HighScore;
         [AutoUIInject("Panel/NoScale/Boom")]
        public EventTriggerListener Boom;
         /// <summary>
         /// BoomVideo and BoomNum are shown exclusively by SetItem: the video badge when no bombs
         /// are stocked, the count when at least one is.
         /// </summary>
         [AutoUIInject("Panel/NoScale/Boom/LuXiang")]
        public GameObject BoomVideo;
         [AutoUIInject("Panel/NoScale/Boom/Num")]
        public GameObject BoomNum;
         [AutoUIInject("Panel/NoScale/Boom/Num/Value")]
        public Text BoomNumValue;
         [AutoUIInject("Panel/NoScale/ColorBall")]
        public EventTriggerListener ColorBall;
         /// <summary>
         /// Same pairing as the Boom badges, driven by Model.ColorBall instead of Model.Boom.
         /// </summary>
         [AutoUIInject("Panel/NoScale/ColorBall/LuXiang")]
        public GameObject ColorBallVideo;
         [AutoUIInject("Panel/NoScale/ColorBall/Num")]
        public GameObject ColorBallNum;
         [AutoUIInject("Panel/NoScale/ColorBall/Num/Value")]
        public Text ColorBallNumValue;
         [AutoUIInject("Panel/NoScale/MenuList/GeXingHua")]
        public EventTriggerListener GeXingHua;
         [AutoUIInject("Panel/NoScale/Phone")]
        public EventTriggerListener Phone;
         [AutoUIInject("Panel/NoScale/Phone/RedDot")]
        public GameObject PhoneRedDot;
         [AutoUIInject("Panel/NoScale/Phone/RedDot/Times")]
        public Text PhoneTimes;
         [AutoUIInject("Panel/NoScale/Turn")]
        public EventTriggerListener Turn;
         [AutoUIInject("Panel/NoScale/Turn/Light")]
        public Transform Light;
         [AutoUIInject("Panel/NoScale/BallNum")]
        public TextMeshProUGUI BallNum;
         [AutoUIInject("Panel/NoScale/RedPacketButtonElementView")]
        public BattleRedPacketButtonElementView RedPacketButtonView;
         [AutoUIInject("Panel/NoScale/PassRedPacket")]
        public EventTriggerListener PassRedPacket;
         [AutoUIInject("Panel/NoScale/PassRedPacketView")]
        public GameObject PassRedPacketView;
         [AutoUIInject("Panel/NoScale/PassRedPacketView/GetRedPacket")]
        public EventTriggerListener GetRedPacket;
         [AutoUIInject("Panel/NoScale/PassRedPacketView/GoToAnswer")]
        public EventTriggerListener PassRedPacketGoToSnswer;
         [AutoUIInject("Panel/NoScale/StartBeginnerGuid")]
        public GameObject StartBeginnerGuid;
         [AutoUIInject("Panel/NoScale/StartBeginnerGuid/Guid_1")]
        public GameObject Guid_1;
         [AutoUIInject("Panel/NoScale/StartBeginnerGuid/Guid_2")]
        public GameObject Guid_2;
         [AutoUIInject("Panel/NoScale/MenuList/ChangeTable")]
        public EventTriggerListener ChangeTable;
         [AutoUIInject("Panel/NoScale/MenuList/Setting")]
        public EventTriggerListener Setting;
         /// <summary>
         /// Whole level-jump row, activated only when NativeCodeGlobalInterface.IsDebug() is true;
         /// GotoLevelEvent reads LevelInputField from it.
         /// </summary>
         [AutoUIInject("Panel/NoScale/GotoLevel")]
        public GameObject GoToLevel;
         [AutoUIInject("Panel/NoScale/GotoLevel/GotoLevelBtn")]
        public EventTriggerListener GotoLevel;
         [AutoUIInject("Panel/NoScale/GotoLevel/LevelInputField")]
        public InputField LevelInputField;
         [AutoUIInject("Panel/NoScale/Gold/GoldAnimation")]
        public GameObject CommboGoldAnimate;
         [AutoUIInject("Panel/NoScale/Back")]
        public EventTriggerListener backBtn;
         [AutoUIInject("Panel/NoScale/MenuList/Menu")]
        public EventTriggerListener Menu;
         [AutoUIInject("Panel/NoScale/MenuList/BG")]
        public GameObject BG;
         [AutoUIInject("Panel/NoScale/MenuList/Restart")]
        public EventTriggerListener Restart;
         [AutoUIInject("Panel/NoScale/Plunder")]
        public EventTriggerListener Plunder;
         [AutoUIInject("Panel/NoScale/SignIn")]
        public EventTriggerListener SignIn;
         [AutoUIInject("Panel/NoScale/LevelRedPacket")]
        public GameObject LevelRedPacket;
         [AutoUIInject("Panel/NoScale/Money")]
        public GameObject Money;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/FreeBtn")]
        public EventTriggerListener FreeBtn;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/SignBtn")]
        public EventTriggerListener SignBtn;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/WalletBtn")]
        public EventTriggerListener WalletBtn;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/VideoBtn")]
        public EventTriggerListener VideoBtn;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/LingHuaBtn")]
        public EventTriggerListener LingHuaBtn;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/CashBtn")]
        public EventTriggerListener CashBtn;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/FreeBtn/RemainNum/Text")]
        public LinkImageText FreeText;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/VideoBtn/Text")]
        public LinkImageText VideoText;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/Money/Value")]
        public LinkImageText NewerRedCoinMoney;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/HeadBg/HeadMask/HeadIcon")]
        public Image HeadIcon;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/Money/Value")]
        public LinkImageText MoneyValue;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/FreeBtn/RedDot")]
        public GameObject FreeRedDot;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/SignBtn/RedDot")]
        public GameObject SignRedDot;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/WalletBtn/RedDot")]
        public GameObject WalletRedDot;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/VideoBtn/RedDot")]
        public GameObject VideoRedDot;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/LingHuaBtn/RedDot")]
        public GameObject LingHuaRedDot;
         [AutoUIInject("Panel/NoScale/NewerRedCoin/CashBtn/RedDot")]
        public GameObject CashRedDot;

        /// <summary>
        /// Step counter for the light loop, kept in 0..23. It is not reset in OnHide, so after a
        /// re-show the rotation resumes from the last step.
        /// </summary>
        private int isShineRotate;
        /// <summary>
        /// Menu open state flipped by TouchMenuList; it lives on the instance, so it survives a
        /// hide and re-show of the same view.
        /// </summary>
        private bool isMenuOpen = false;

        /// <summary>
        /// Show-time setup. The refreshers run first, then HideNextVersionUI, so the flagged groups
        /// end up hidden no matter what the refreshers turned on. SetBeginnerGuid(false, 1) closes
        /// the guide container by default.
        /// </summary>
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // SetActiveSilent is used here and elsewhere for visibility changes, where SetActive
            // is used for a few children directly.
            GoToLevel.SetActiveSilent(NativeCodeGlobalInterface.IsDebug());

            // Init must run before Refresh; the refresh parameters update the button without
            // playing the red-packet animation on show.
            RedPacketButtonView.Init();
            RedPacketButtonView.Refresh(new BattleRedPacketButtonParameter()
            {
                IsCanPlayRedPacketAnimation = false,
                IsRefreshButton = true
            });

            RefreshPhone();
            SetLevelProgress();
            SetScore();
            SetBallNum();
            SetItem();
            SetMoneyNum();
            SetTurnNum();
            SetBeginnerGuid(false, 1);

            // Restores full scale on each show, whatever scale the panel was left at.
            Panel.transform.localScale = Vector2.one;

            NoScale.SetActiveSilent(true);
            // Paired with Model.StopCheckRedPackage in OnHide and RestartEvent, so a restarted
            // check is always stopped when the HUD goes away.
            Model.RestartCheckRedPackageTime();
            AllSDKManager.InitSDK();

            // Registers the "LightMainAni" loop group that OnHide stops by the same name.
            LightAni();
            HideNextVersionUI();

            // Resets the red-coin timers before the first Update tick adds time to them.
            InitNewerRedCoin();
            SetPrivateAgreement();
        }

        /// <summary>
        /// Unity calls this every frame while the component is enabled, so both red-coin timers
        /// advance only while this HUD is active.
        /// </summary>
        void Update()
        {
            NewerRedCoinUpdate();
        }

        public void HideNextVersionUI()
        {
            // Either flag hides the phone, turntable, pass-red-packet, plunder, sign-in, level red
            // packet, red-packet button and money groups; this method only ever deactivates them,
            // so clearing the flags later doesn't bring them back.
            if (Singleton<BallModel>.Instance.IsAllRedpcketHide || Singleton<BallModel>.Instance.IsNewHongbaonbi)
            {
                Phone.gameObject.SetActive(false);
                Turn.gameObject.SetActive(false);
                PassRedPacket.gameObject.SetActive(false);
                Plunder.gameObject.SetActive(false);
                SignIn.gameObject.SetActive(false);

                LevelRedPacket.gameObject.SetActive(false);
                RedPacketButtonView.Transform.gameObject.SetActive(false);
                Money.gameObject.SetActive(false);

            }
        }
        /// <summary>
        /// The model reset and game restart happen first and unconditionally; the video afterwards
        /// only triggers the reward report. Debug builds skip the ad and report at once. If no
        /// video is ready, reloadVideo is called and nothing is reported for this tap.
        /// </summary>
        public void RestartVideoEvent()
        {
            Model.ResetData();
            BattleManager.Instance.GameRestart();
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (Debug.isDebugBuild)
            {
                ShowVideoSuccess();
                return;
            }
            if (IdiomSDKManager.isVideoReady())
            {
                IdiomSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail);
            }
            else
            {
                IdiomSDKManager.reloadVideo();
            }
        }
        /// <summary>
        /// Only reports the reward with the "refresh" tag; no in-game item is granted here.
        /// </summary>
        public void ShowVideoSuccess()
        {
            AllSDKManager.RewardReport("rewardSuccess", "refresh");
        }

        /// <summary>
        /// Toggles the menu: the Menu sprite switches between close and gear, and Restart,
        /// ChangeTable, GeXingHua, Setting and the BG backdrop all follow isMenuOpen.
        /// </summary>
        public void TouchMenuList()
        {
            isMenuOpen = !isMenuOpen;

            Menu.GetComponent<Image>().SetSprite(isMenuOpen ? SpriteId.Setting_CloseBtn : SpriteId.Setting_GearButton);
            Restart.gameObject.SetActiveSilent(isMenuOpen);
            ChangeTable.gameObject.SetActiveSilent(isMenuOpen);
            GeXingHua.gameObject.SetActiveSilent(isMenuOpen);
            Setting.gameObject.SetActiveSilent(isMenuOpen);
            BG.SetActiveSilent(isMenuOpen);
        }
        /// <summary>
        /// Runs only while the role has not accepted the agreement. Opening is deferred 0.01 s
        /// through the task queue, so it happens after InitAfterShow has finished rather than
        /// inside it.
        /// </summary>
        private void SetPrivateAgreement()
        {
            if (!ManagerMediator.GameRecord.Role.HaveAgreement)
            {
                ManagerMediator.TaskQueueManager.DelayAction(() =>
                {
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                    {
                        UIName = UIDefine.Name.PrivateAgreement
                    });
                }, 0.01f);
            }
        } 
        /// <summary>
        /// Every 0.1 s the light turns to isShineRotate * 15 degrees; 24 steps make one 360-degree
        /// turn in 2.4 s. For example, step 23 sets 345 degrees and the counter then wraps to 0.
        /// </summary>
        void LightAni()
        {
            ManagerMediator.TaskQueueManager.LoopAction(() =>
            {
                RotateLight(isShineRotate * 15);
                isShineRotate++;
                if (isShineRotate >= 24)
                {
                    isShineRotate = 0;
                }
            }, 0.1f, false, "LightMainAni");
        }
        /// <summary>
        /// Sets an absolute z angle, not an increment, so each step is independent of the previous
        /// rotation.
        /// </summary>
        void RotateLight(float angle)
        {
            Light.localEulerAngles = new Vector3(0, 0, angle);
        }
        /// <summary>
        /// A ready banner is reshown. Otherwise a load is requested, and nothing is shown in this
        /// call.
        /// </summary>
        void ShowBanner()
        {
            LogManager.LogWarning("show banner");
            if (IdiomSDKManager.readyBannerAd())
                IdiomSDKManager.reshowBannerAd();
            else
                LoadBanner();
        }

        /// <summary>
        /// Hides or shows the whole Panel; SetPanelState does the same.
        /// </summary>
        public void SetPanelShowStatus(bool isShow)
        {
            Panel.SetActiveSilent(isShow);
        }

        /// <summary>
        /// isShow controls the container; num selects the child. 1 shows Guid_1, 2 shows Guid_2,
        /// and any other value hides both children.
        /// </summary>
        public void SetBeginnerGuid(bool isShow, int num = 1)
        {
            StartBeginnerGuid.SetActiveSilent(isShow);
            
            Guid_1.SetActive(num == 1);
            Guid_2.SetActive(num == 2);
        }


        //金币大量爆出动画
        public void CommboGold()
        {
            // The coroutine runs on this MonoBehaviour, so deactivating the view's GameObject
            // stops it and skips any AddItem calls still pending.
            CommboGoldAnimate.SetActive(true);
            StartCoroutine(HideCommboGold());
        }
        /// <summary>
        /// The animation plays for 1.1 s, then five Model.AddItem(1, 1) calls follow 0.06 s apart,
        /// the last at about 1.4 s. Overlapping calls run separate coroutines, so an earlier one
        /// can hide the animation while a later one is still meant to show it.
        /// </summary>
        IEnumerator HideCommboGold()
        {
            yield return new WaitForSeconds(1.1f);
            CommboGoldAnimate.SetActive(false);
            yield return new WaitForSeconds(0.06f);
            Model.AddItem(1, 1);
            yield return new WaitForSeconds(0.06f);
            Model.AddItem(1, 1);
            yield return new WaitForSeconds(0.06f);
            Model.AddItem(1, 1);
            yield return new WaitForSeconds(0.06f);
            Model.AddItem(1, 1);
            yield return new WaitForSeconds(0.06f);
            Model.AddItem(1, 1);
        }

        public void SetBallNum() 
        { }
        public void SetMoneyNum()
        {
            // The amount is formatted through the TextDict entry TextDictType.Yuan rather than
            // ToString.
            txt_Money.text = ManagerMediator.TextDict.GetString(TextDictType.Yuan, RedPacketManager.Instance.playerMoney);
        }
        public void SetTurnNum()
        {
            // For example, 3 remaining writes "3" and shows the red point; 0 only hides the red
            // point.
            if ((Model.RemainTimesTurntable > 0))
            {
                txt_Turn.text = Model.RemainTimesTurntable.ToString();
                RedPoint.SetActive(true);
            }
            else
            {
                RedPoint.SetActive(false);
            }
        }
        /// <summary>
        /// Called after every stock change in the item handlers, so the badge flips to the video
        /// icon as soon as the last item is spent.
        /// </summary>
        public void SetItem()
        {
            Gold.text = Model.Gold.ToString();

            BoomVideo.SetActiveSilent(Model.Boom <= 0);
            BoomNum.SetActiveSilent(Model.Boom > 0);
            BoomNumValue.text = Model.Boom.ToString();

            ColorBallVideo.SetActiveSilent(Model.ColorBall <= 0);
            ColorBallNum.SetActiveSilent(Model.ColorBall > 0);
            ColorBallNumValue.text = Model.ColorBall.ToString();
        }
        /// <summary>
        /// 设置经验条
        /// </summary>
        public void SetLevelProgress()
        {
            // Fill is Progress / GetLevelBallExp, e.g. 30 of 120 gives 0.25. Unity's
            // Image.fillAmount clamps to 0..1, so progress above the maximum shows a full bar. The
            // next-level label is always level + 1.
            float currentProgress = Model.Progress;
            float maxProgerss = Model.GetLevelBallExp();

            LevelProgress.fillAmount = currentProgress / maxProgerss;

            int level = Model.Level;
            CurrentLevel.text = level.ToString();
            NextLevel.text = (level + 1).ToString();
        }
        /// <summary>
        /// 设置积分
        /// </summary>
        public void SetScore()
        {
            CurrentScore.text = Model.CurrentScore.ToString();
            HighScore.text = Model.HighScore.ToString();
        }
        public void SetPanelState(bool isShow)
        {
            Panel.SetActiveSilent(isShow);
        }
        /// <summary>
        /// Returns without touching anything when IsNextVersion() is true, leaving the phone
        /// widgets as they were.
        /// </summary>
        public void RefreshPhone()
        {
            if (ConfigManager.AppInfoConfig.IsNextVersion())
            {
                return;
            }
            bool isToday = ManagerMediator.SystemTimeManager.IsToday(Singleton<ActivityModel>.Instance.phoneSignMs);
            // One free draw is added when the last phone sign time is not today. For example, 2
            // stored draws and no sign today shows 3.
            PhoneTimes.text = (Singleton<ActivityModel>.Instance.HaveChouJiangTimes + (isToday ? 0 : 1)).ToString();
            if (Singleton<ActivityModel>.Instance.HaveChouJiangTimes > 0 || !isToday)
            {
                // The wobble animation and red dot show when draws remain or today's sign is still
                // open.
                Phone.GetComponent<Animation>().Play();
                PhoneRedDot.SetActiveSilent(true);
            }
            else
            {
                // Stop halts the clip wherever it is, so the rotation is zeroed to leave the
                // button upright.
                Phone.GetComponent<Animation>().Stop();
                Phone.transform.localRotation = Quaternion.Euler(0, 0, 0);
                PhoneRedDot.SetActiveSilent(false);
            }
        }
        /// <summary>
        /// Mirrors InitAfterShow: the red-packet check and the named light loop are both stopped
        /// here.
        /// </summary>
        protected override void OnHide()
        {
            Model.StopCheckRedPackage();
            ManagerMediator.TaskQueueManager.StopGroup("LightMainAni");
        }


        //拉取banner广告
        private void LoadBanner()
        {
            IdiomSDKManager.loadBannerAd();
        }

        public void PassRedPacketEvent(bool isShow)
        {
            PassRedPacketView.SetActiveSilent(isShow);
        }
        #region 炸弹球和彩虹球
        /// <summary>
        /// With stock, one item is spent through Model.AddItem(4, -1) and the effect applies at
        /// once. Without stock, a rewarded video grants the same effect and leaves the stock
        /// unchanged. Debug builds skip the ad. If no video is ready, only reloadVideo runs and the
        /// tap does nothing else.
        /// </summary>
        public void BoomBallEvent()
        {
            if (Model.Boom > 0)
            {
                Model.AddItem(4, -1);
                SetItem();
                UseBoom();
            }
            else
            {
                if (Debug.isDebugBuild)
                {
                    BoomBallShowVideoSuccess();
                    return;
                }
                if (IdiomSDKManager.isVideoReady())
                {
                    IdiomSDKManager.ShowVideo(BoomBallShowVideoSuccess, ShowVideoFail);
                }
                else
                {
                    IdiomSDKManager.reloadVideo();
                }
            }
        }
        /// <summary>
        /// Reports "useBomb" before applying the same effect as the stocked path.
        /// </summary>
        public void BoomBallShowVideoSuccess()
        {
            AllSDKManager.RewardReport("rewardSuccess", "useBomb");
            UseBoom();
        }
        /// <summary>
        /// Both the stocked and the video path end here, so the cube change and the
        /// NewerRedCoinMessage report happen exactly once per use.
        /// </summary>
        void UseBoom()
        {
            BattleManager.Instance.ChangeHammerCube();
            NewerRedCoinMessage.Instance.SendUseBomb();
        }

        /// <summary>
        /// Same flow as BoomBallEvent, using Model.ColorBall, AddItem(3, -1), the "useColorBall"
        /// report and ChangColorfullCube.
        /// </summary>
        public void ColorBallEvent()
        {
            if (Model.ColorBall > 0)
            {
                Model.AddItem(3, -1);
                SetItem();
                UseColorBall();
            }
            else
            {
                if (Debug.isDebugBuild)
                {
                    ColorBallShowVideoSuccess();
                    return;
                }
                if (IdiomSDKManager.isVideoReady())
                {
                    IdiomSDKManager.ShowVideo(ColorBallShowVideoSuccess, ShowVideoFail);
                }
                else
                {
                    IdiomSDKManager.reloadVideo();
                }
            }

        }
        public void ColorBallShowVideoSuccess()
        {
            AllSDKManager.RewardReport("rewardSuccess", "useColorBall");
            UseColorBall();
        }
        void UseColorBall()
        {
            BattleManager.Instance.ChangColorfullCube();
            NewerRedCoinMessage.Instance.SendUseBomb();
        }

        public void ShowVideoFail()
        {

        }
        #endregion
        #region 功能按钮
        /// <summary>
        /// Stops the red-packet check and opens the BattleRestart UI; this method itself resets
        /// neither the model nor the battle.
        /// </summary>
        public void RestartEvent()
        {
            Model.StopCheckRedPackage();
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.BattleRestart
            });
        }
        /// <summary>
        /// Rejects an empty field and any value StringUtils.ToInt turns into 0 or less, each with a
        /// prompt.
        /// </summary>
        public void GotoLevelEvent()
        {
            if (string.IsNullOrEmpty(LevelInputField.text))
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请输入关卡等级！！！");
                return;
            }
            int desStage = StringUtils.ToInt(LevelInputField.text);
            if (desStage <= 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(string.Format("请输入有效关卡，> {0}", 0));
                return;
            }
            // Only Model.Stage is set and saved; the running battle is not restarted here.
            Model.Stage = desStage;
            Model.SaveData();
        }
        #endregion

        /// <summary>
        /// 关闭或开启射线遮挡
        /// </summary>
        public void SetReStartButtonRaycast(bool isRaycast)
        {
            // False makes the Restart image ignore pointer raycasts, so taps fall through to
            // whatever is behind it; true restores normal clicks.
            Restart.GetComponent<Image>().raycastTarget = isRaycast;
        }

        #region 新手金币

        /// <summary>
        /// Zeroes both red-coin timers, closes any GetRedCoin popup still open, then rebuilds the
        /// coin total, both counters and all five red dots from NewerRedCoinModel.
        /// </summary>
        public void InitNewerRedCoin()
        {
            Singleton<NewerRedCoinModel>.Instance.curTime = 0;
            Singleton<NewerRedCoinModel>.Instance.curOnlineTime = 0;
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetRedCoin);
            SetNewerRedCoinMoney(Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.redPackCoin);

            RefreshVideoNum(Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum());
            RefreshFreeNum(Singleton<NewerRedCoinModel>.Instance.GetFreeRecRedNum());
            RefreshFreeRedDot();
            RefreshVideoRedDot();
            RefreshTiXianRedDot();
            RefreshWalletRedDot();
            RefreshSignRedDot();

        }

        public void NewerRedCoinUpdate()
        {
            // Both timers add the same frame time, but each is consumed under its own condition
            // below.
            Singleton<NewerRedCoinModel>.Instance.curTime += Time.deltaTime;
            Singleton<NewerRedCoinModel>.Instance.curOnlineTime += Time.deltaTime;
            // For example, with an open time of 60 s, curTime passes 60, resets to 0, and if the
            // three conditions hold, adds one video red coin and opens the popup.
            if (Singleton<NewerRedCoinModel>.Instance.curTime >= ConfigManager.AppInfoConfig.GetOpenRedCoinTime())
            {
                Singleton<NewerRedCoinModel>.Instance.curTime = 0;

                // The popup opens only when the red-coin view is enabled, the ad SDK reports at
                // least one source, and the main UI is on top; otherwise the interval is spent
                // without a grant.
                if(Singleton<NewerRedCoinModel>.Instance.isShowRedCoinView &&
                    !IdiomSDKManager.IsAllNotHave()&&
                    Singleton<NewerRedCoinModel>.Instance.IsTopUIMain())
                {
                    Singleton<NewerRedCoinModel>.Instance.AddVideoRecRedNum(1);
                    RefreshVideoNum(Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum());
                    // Random.Range with int arguments excludes the upper bound, so the amount
                    // index runs from 0 to Count - 1.
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                    {
                        UIName = UIDefine.Name.GetRedCoin,
                        ShowParams = new object[]
                        {
                            Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList[UnityEngine.Random.Range(0, Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList.Count)],
                            GetRedCoinState.RecForVideo
                        }
                    });
                }
                // Runs whenever the interval elapses, whether or not a popup opened.
                Singleton<NewerRedCoinModel>.Instance.SaveBaseInfo();
            }
            // curOnlineTime is reset to 0 instead of reduced by 1, so the fraction past one second
            // is dropped. It also keeps growing while isWorkTimeCountDown is false, so the first
            // tick fires as soon as the flag turns true.
            if(Singleton<NewerRedCoinModel>.Instance.curOnlineTime >= 1f && Singleton<NewerRedCoinModel>.Instance.isWorkTimeCountDown)
            {
                Singleton<NewerRedCoinModel>.Instance.curOnlineTime = 0;
                Singleton<NewerRedCoinModel>.Instance.AddOnlineTime();
            }
        }

        public void CashBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // SendLegalMoney is sent before the TiXian UI is opened.
            NewerRedCoinMessage.Instance.SendLegalMoney();
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.TiXian
            });
        }

        public void SignBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.SevenDaySign
            });
        }

        public void WalletBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.Wallet
            });
        }

        /// <summary>
        /// Only checks that video red coins remain; the count is not decreased here, and the popup
        /// receives a random amount from videoRecRedMoneyList.
        /// </summary>
        public void VideoBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum() <= 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("没有红包可领取");
                return;
            }
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.GetRedCoin,
                ShowParams = new object[]
                {
                    Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList[UnityEngine.Random.Range(0, Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList.Count)],
                    GetRedCoinState.RecForVideo
                }
            });
        }

        public void LingHuaBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Opens IBX with the player ID from NewerRedCoinModel and reports the task wall open
            // with the "mainview" tag.
            AllSDKManager.OpenIBX(Singleton<NewerRedCoinModel>.Instance.GetPlayerID());
            AllSDKManager.OpenTaskWallReport("mainview");
        }

        /// <summary>
        /// Same pattern as VideoBtnEvent, with the free count, freeRecRedMoneyList and
        /// GetRedCoinState.RecForFree.
        /// </summary>
        public void FreeBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if(Singleton<NewerRedCoinModel>.Instance.GetFreeRecRedNum() <= 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("今天次数已用完");
                return;
            }
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.GetRedCoin,
                ShowParams = new object[]
                {
                    Singleton<NewerRedCoinModel>.Instance.freeRecRedMoneyList[UnityEngine.Random.Range(0, Singleton<NewerRedCoinModel>.Instance.freeRecRedMoneyList.Count)],
                    GetRedCoinState.RecForFree
                }
            });
        }

        public void SetNewerRedCoinMoney(long _num)
        {
            NewerRedCoinMoney.text = _num.ToString();
        }

        public void RefreshFreeNum(int _num)
        {
            // Puts the remaining free count into the label's template, e.g. 3 fills {0} with 3.
            FreeText.text = string.Format("剩余{0}次", _num);

        }

        public void RefreshVideoNum(int _num)
        {
            // For example, 5 gives "x5".
            VideoText.text = string.Format("x{0}", _num);
        }

        /// <summary>
        /// The sign, wallet and TiXian dots copy a boolean state straight from NewerRedCoinModel.
        /// </summary>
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
        /// The free and video dots are derived from the same counts as the labels, so they need
        /// refreshing whenever those counts change; InitNewerRedCoin refreshes both.
        /// </summary>
        public void RefreshFreeRedDot()
        {
            FreeRedDot.SetActiveSilent(Singleton<NewerRedCoinModel>.Instance.GetFreeRecRedNum() > 0);
        }
        public void RefreshVideoRedDot()
        {
            VideoRedDot.SetActiveSilent(Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum() > 0);
        }

        #endregion
    }
}
