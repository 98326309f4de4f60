/*
 * Runs the main screen of a brick game. Each AutoUIInject field below names the child path of the
 * object it binds to, and the view fills those objects from the model and several singletons.
 * InitAfterShow refreshes every display, starts a looping light rotation, and may queue the
 * privacy agreement; OnHide stops the red-packet check and that loop. The bomb and color-ball
 * buttons spend a stored item when one is held and otherwise ask for a rewarded video, which debug
 * builds skip. Update drives two NewerRedCoinModel timers: one periodically grants and opens a
 * video red-coin reward, the other counts online seconds.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using static com.bribevex.Context.UI.OpenUICommand;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game.Activity;
using com.bribevex.SDK;
using com.bribevex.ChannelSDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.Game.Brick;
using com.bribevex.SDK.RedPacket;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.nativecode;

namespace com.bribevex.Context.Game.Brick
{
    /// <summary>
    /// Most setters are public so that other code can redraw one part of the screen after the model
    /// changes, without re-running InitAfterShow.
    /// </summary>
    public class BrickMainUIView : BrickBaseUIView
    {
        #region 编辑器Set

        /// <summary>
        /// 金币
        /// </summary>
        [AutoUIInject("Panel/NoScale/Gold/Value")]
        public Text Gold;

        /// <summary>
        /// 现金按钮
        /// </summary>
        [AutoUIInject("Panel/NoScale/Money/Bg")]
        public EventTriggerListener btn_Money;

        /// <summary>
        /// 现金
        /// </summary>
        [AutoUIInject("Panel/NoScale/Money/Value")]
        public Text txt_Money;

        /// <summary>
        /// 红点
        /// </summary>
        [AutoUIInject("Panel/NoScale/Turn/RedPoint")]
        public GameObject RedPoint;

        /// <summary>
        /// 红点数量
        /// </summary>
        [AutoUIInject("Panel/NoScale/Turn/RedPoint/Value")]
        public Text txt_Turn;

        /// <summary>
        /// 主界面
        /// </summary>
        [AutoUIInject("Panel")]
        public GameObject Panel;

        /// <summary>
        /// 主界面
        /// </summary>
        [AutoUIInject("Panel")]
        public Tween PanelTween;

        /// <summary>
        /// NoScale部分
        /// </summary>
        [AutoUIInject("Panel/NoScale")]
        public GameObject NoScale;

        /// <summary>
        /// 关卡进度条
        /// </summary>
        [AutoUIInject("Panel/NoScale/LevelScore/Level/Fill")]
        public Image LevelProgress;

        /// <summary>
        /// 当前关卡
        /// </summary>
        [AutoUIInject("Panel/NoScale/LevelScore/Level/CurrentLevel/Value")]
        public Text CurrentLevel;

        /// <summary>
        /// 下个关卡
        /// </summary>
        [AutoUIInject("Panel/NoScale/LevelScore/Level/NextLevel/Value")]
        public Text NextLevel;

        /// <summary>
        /// 当前得分
        /// </summary>
        [AutoUIInject("Panel/NoScale/CurrentScore/Value")]
        public Text CurrentScore;

        /// <summary>
        /// 最高得分
        /// </summary>
        [AutoUIInject("Panel/NoScale/HighScore/Value")]
        public Text HighScore;

        /// <summary>
        /// 炸弹按钮
        /// </summary>
        [AutoUIInject("Panel/NoScale/Boom")]
        public EventTriggerListener Boom;

        /// <summary>
        /// 炸弹按钮视频
        /// </summary>
        [AutoUIInject("Panel/NoScale/Boom/LuXiang")]
        public GameObject BoomVideo;

        /// <summary>
        /// 炸弹按钮数量
        /// </summary>
        [AutoUIInject("Panel/NoScale/Boom/Num")]
        public GameObject BoomNum;

        /// <summary>
        /// 炸弹按钮数量值
        /// </summary>
        [AutoUIInject("Panel/NoScale/Boom/Num/Value")]
        public Text BoomNumValue;

        /// <summary>
        /// 魔法球按钮
        /// </summary>
        [AutoUIInject("Panel/NoScale/ColorBall")]
        public EventTriggerListener ColorBall;

        /// <summary>
        /// 魔法球按钮视频
        /// </summary>
        [AutoUIInject("Panel/NoScale/ColorBall/LuXiang")]
        public GameObject ColorBallVideo;

        /// <summary>
        /// 魔法球按钮数量
        /// </summary>
        [AutoUIInject("Panel/NoScale/ColorBall/Num")]
        public GameObject ColorBallNum;

        /// <summary>
        /// 魔法球按钮数量值
        /// </summary>
        [AutoUIInject("Panel/NoScale/ColorBall/Num/Value")]
        public Text ColorBallNumValue;

        /// <summary>
        /// 个性化按钮
        /// </summary>
        [AutoUIInject("Panel/NoScale/MenuList/GeXingHua")]
        public EventTriggerListener GeXingHua;

        /// <summary>
        /// 手机按钮
        /// </summary>
        [AutoUIInject("Panel/NoScale/Phone")]
        public EventTriggerListener Phone;

        /// <summary>
        /// 手机按钮红点
        /// </summary>
        [AutoUIInject("Panel/NoScale/Phone/RedDot")]
        public GameObject PhoneRedDot;

        /// <summary>
        /// 每日手机红包按钮红点上的红包个数
        /// </summary>
        [AutoUIInject("Panel/NoScale/Phone/RedDot/Times")]
        public Text PhoneTimes;

        /// <summary>
        /// 转盘按钮
        /// </summary>
        [AutoUIInject("Panel/NoScale/Turn")]
        public EventTriggerListener Turn;

        /// <summary>
        /// 霓虹灯
        /// </summary>
        [AutoUIInject("Panel/NoScale/Turn/Light")]
        public Transform Light;

        /// <summary>
        /// 还能放置几个球
        /// </summary>
        [AutoUIInject("Panel/NoScale/BallNum")]
        public TextMeshProUGUI BallNum;

        /// <summary>
        /// 红包按钮
        /// </summary>
        [AutoUIInject("Panel/NoScale/RedPacketButtonElementView")]
        public RedPacketButtonElementView RedPacketButtonView;

        /// <summary>
        /// 过关红包
        /// </summary>
        [AutoUIInject("Panel/NoScale/PassRedPacket")]
        public EventTriggerListener PassRedPacket;
        /// <summary>
        /// 过关红包
        /// </summary>
        [AutoUIInject("Panel/NoScale/PassRedPacketView")]
        public GameObject PassRedPacketView;
        /// <summary>
        /// 领取过关红包
        /// </summary>
        [AutoUIInject("Panel/NoScale/PassRedPacketView/GetRedPacket")]
        public EventTriggerListener GetRedPacket;
        /// <summary>
        /// 领取过关红包,去答题
        /// </summary>
        [AutoUIInject("Panel/NoScale/PassRedPacketView/GoToAnswer")]
        public EventTriggerListener PassRedPacketGoToSnswer;
        /// <summary>
        /// 自动化新手引导
        /// </summary>
        [AutoUIInject("Panel/NoScale/StartBeginnerGuid")]
        public GameObject StartBeginnerGuid;
        /// <summary>
        /// 自动化新手引导-第一步
        /// </summary>
        [AutoUIInject("Panel/NoScale/StartBeginnerGuid/Guid_1")]
        public GameObject Guid_1;
        /// <summary>
        /// 自动化新手引导-第二步
        /// </summary>
        [AutoUIInject("Panel/NoScale/StartBeginnerGuid/Guid_2")]
        public GameObject Guid_2;

        /// <summary>
        /// TouchMenuList shows or hides ChangeTable and Setting together with Restart, GeXingHua
        /// and BG, so these five objects always share one visibility.
        /// </summary>
        [AutoUIInject("Panel/NoScale/MenuList/ChangeTable")]
        public EventTriggerListener ChangeTable;
        [AutoUIInject("Panel/NoScale/MenuList/Setting")]
        public EventTriggerListener Setting;

        /// <summary>
        /// InitAfterShow shows this level-jump row only when NativeCodeGlobalInterface.IsDebug() is
        /// true; GotoLevelEvent reads the button and input field below it.
        /// </summary>
        [AutoUIInject("Panel/NoScale/GotoLevel")]
        public GameObject GoToLevel;
        [AutoUIInject("Panel/NoScale/GotoLevel/GotoLevelBtn")]
        public EventTriggerListener GotoLevel;
        [AutoUIInject("Panel/NoScale/GotoLevel/LevelInputField")]
        public InputField LevelInputField;

        /// <summary>
        /// HideNextVersionUI hides Money and LevelRedPacket along with the other red-packet
        /// entries.
        /// </summary>
        [AutoUIInject("Panel/NoScale/Money")]
        public GameObject Money;
        [AutoUIInject("Panel/NoScale/LevelRedPacket")]
        public GameObject LevelRedPacket;

        /// <summary>
        /// 连击获得金币
        /// </summary>
        [AutoUIInject("Panel/NoScale/Gold/GoldAnimation")]
        public GameObject CommboGoldAnimate;

        [AutoUIInject("Panel/NoScale/Back")]
        public EventTriggerListener BackBtn;

        /// <summary>
        /// Pressing Menu swaps its Image sprite between the close and more icons and toggles BG and
        /// the four menu entries.
        /// </summary>
        [AutoUIInject("Panel/NoScale/MenuList/Menu")]
        public EventTriggerListener Menu;
        [AutoUIInject("Panel/NoScale/MenuList/BG")]
        public GameObject BG;

        /// <summary>
        /// SetReStartButtonRaycast can switch the raycastTarget of the Restart image, so it can
        /// block presses while the button stays visible.
        /// </summary>
        [AutoUIInject("Panel/NoScale/MenuList/Restart")]
        public EventTriggerListener Restart;
        /// <summary>
        /// Apart from being hidden by HideNextVersionUI, Plunder and SignIn are not touched in this
        /// class.
        /// </summary>
        [AutoUIInject("Panel/NoScale/Plunder")]
        public EventTriggerListener Plunder;
        [AutoUIInject("Panel/NoScale/SignIn")]
        public EventTriggerListener SignIn;

        /// <summary>
        /// The new red-coin buttons each have a matching event method in the region at the end:
        /// FreeBtnEvent, SignBtnEvent, WalletBtnEvent, VideoBtnEvent, LingHuaBtnEvent and
        /// CashBtnEvent.
        /// </summary>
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
        /// <summary>
        /// RefreshFreeNum and RefreshVideoNum write the remaining free and video counts into these
        /// two texts.
        /// </summary>
        [AutoUIInject("Panel/NoScale/NewerRedCoin/FreeBtn/RemainNum/Text")]
        public LinkImageText FreeText;
        [AutoUIInject("Panel/NoScale/NewerRedCoin/VideoBtn/Text")]
        public LinkImageText VideoText;
        /// <summary>
        /// Shows the red-coin balance that SetNewerRedCoinMoney writes.
        /// </summary>
        [AutoUIInject("Panel/NoScale/NewerRedCoin/Money/Value")]
        public LinkImageText NewerRedCoinMoney;
        [AutoUIInject("Panel/NoScale/NewerRedCoin/HeadBg/HeadMask/HeadIcon")]
        public Image HeadIcon;
        [AutoUIInject("Panel/NoScale/NewerRedCoin/Money/Value")]
        public LinkImageText MoneyValue;
        /// <summary>
        /// FreeRedDot and VideoRedDot follow counts above zero; SignRedDot, WalletRedDot and
        /// CashRedDot take their state from NewerRedCoinModel getters.
        /// </summary>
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
        #endregion

        /// <summary>
        /// Step index of the light rotation, 0 to 23. Each step is 15 degrees, so 24 steps make a
        /// full turn.
        /// </summary>
        private int isShineRotate = 0;
        /// <summary>
        /// Starts false, so the menu begins collapsed; TouchMenuList flips it on each press.
        /// </summary>
        private bool isMenuOpen;
        protected override void InitAfterShow()
        {
            // The base setup runs first, before any of this view's own refreshes.
            base.InitAfterShow();
            GameObjectHelper.SetActiveSilent(GoToLevel, NativeCodeGlobalInterface.IsDebug());
            // Init is called before Refresh. The refresh redraws the button without playing the
            // red-packet animation.
            RedPacketButtonView.Init();
            RedPacketButtonView.Refresh(new RedPacketButtonParameter() { IsCanPlayRedPacketAnimation = false, IsRefreshButton = true });

            RefreshPhone();
            SetLevelProgress();
            SetScore();
            SetBallNum();
            SetItem();
            SetMoneyNum();
            SetTurnNum();
            // The beginner guide starts hidden; showing it needs a later SetBeginnerGuid(true,
            // step).
            SetBeginnerGuid(false);
            // The panel's x and y scale are set back to one and NoScale is forced visible before
            // the remaining setup.
            Panel.transform.localScale = Vector2.one;
            GameObjectHelper.SetActiveSilent(NoScale, true);
            // The red-packet check restarted here is stopped again in OnHide and in RestartEvent.
            Model.RestartCheckRedPackageTime();
            AllSDKManager.InitSDK();
            // Starts the task-queue loop group "LightMainAni", which OnHide stops by that name.
            LightAni();
            HideNextVersionUI();
            // Timers are reset to zero here, so the first automatic red-coin reward comes one full
            // configured interval after the screen is shown.
            InitNewerRedCoin();
            SetPrivateAgreement();
        }
        private void Update()
        {
            // Unity calls Update every frame while the view is active, so both red-coin timers
            // advance only while this screen runs.
            NewerRedCoinUpdate();
        }

        public void HideNextVersionUI()
        {
            // Either BallModel flag hides every red-packet entry on the screen. Nothing in this
            // class turns these objects back on.
            if (Singleton<BallModel>.Instance.IsAllRedpcketHide||Singleton<BallModel>.Instance.IsNewHongbaonbi)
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

        public void RestartVideoEvent()
        {
            // The model is reset and the game restarted before any video is shown, so the restart
            // happens even when no video can play.
            Model.ResetData();
            BrickManager.Instance.GameRestart();

            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

            // Debug.isDebugBuild is true in the editor and in development builds, where the reward
            // is granted at once without a video.
            if (Debug.isDebugBuild)
            {
                ShowVideoSuccess();
                return;
            }
            if (IdiomSDKManager.isVideoReady(true))
            {
                // Only the success callback does anything; on failure ShowVideoFail runs, which
                // leaves state unchanged.
                IdiomSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail, "", "");
            }
            else
            {
                // When no video is ready, the press only asks the SDK to reload one, and the
                // reward is not reported.
                IdiomSDKManager.reloadVideo();
            }
        }

        public void ShowVideoSuccess()
        {
            // Only reports the reward; the restart itself was already done in RestartVideoEvent.
            AllSDKManager.RewardReport("rewardSuccess", "refresh");
        }

        //菜单列表展开
        public void TouchMenuList()
        {
            isMenuOpen = !isMenuOpen;
            // The sprite shows the close icon while the menu is open and the "more" icon while it
            // is closed.
            RSpriteLoader.SetSprite(Menu.GetComponent<Image>(), isMenuOpen ? SpriteId.main_btn_guanbi : SpriteId.main_btn_gengduo);
            GameObjectHelper.SetActiveSilent(Restart.gameObject, isMenuOpen);
            GameObjectHelper.SetActiveSilent(ChangeTable.gameObject, isMenuOpen);
            GameObjectHelper.SetActiveSilent(GeXingHua.gameObject, isMenuOpen);
            GameObjectHelper.SetActiveSilent(Setting.gameObject, isMenuOpen);
            GameObjectHelper.SetActiveSilent(BG, isMenuOpen);
        }
        private void SetPrivateAgreement()
        {
            // The agreement dialog is queued only while the role record has no accepted agreement.
            // It opens through the task queue after 0.01 seconds instead of within the current
            // call.
            if (!ManagerMediator.GameRecord.Role.HaveAgreement)
            {
                ManagerMediator.TaskQueueManager.DelayAction(() =>
                {
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
                    {
                        UIName = UIDefine.Name.PrivateAgreement,
                    });
                }, 0.01f, null);
            }
        }
        void LightAni()
        {
            // Every 0.1 seconds the light jumps one step. Step 0 gives 0°, step 23 gives 345°,
            // then the index wraps to 0, so a full turn takes 2.4 seconds.
            ManagerMediator.TaskQueueManager.LoopAction(() =>
            {
                RotateLight(isShineRotate * 15);
                isShineRotate++;
                if (isShineRotate >= 24)
                {
                    isShineRotate = 0;
                }
            }, 0.1f, false,"LightMainAni");

        }
        void RotateLight(float angle)
        {
            // Sets an absolute z angle rather than adding to the current one, so the light's
            // position depends only on isShineRotate.
            Light.localEulerAngles = new Vector3(0, 0, angle);
        }

        private void ShowBanner()
        {
            LogManager.LogWarning("show banner");
            // Reshows an already loaded banner; otherwise it only starts a load, so nothing is
            // shown on this call.
            if (IdiomSDKManager.readyBannerAd())
            {
                IdiomSDKManager.reshowBannerAd();
            }
            else
            {
                LoadBanner();
            }
        }
        public void SetPanelShowStatus(bool isShow)
        {
            // Toggles the whole Panel, with the same effect as SetPanelState.
            GameObjectHelper.SetActiveSilent(Panel, isShow);
        }
        //新手指南
        public void SetBeginnerGuid(bool isShow, int num = 1)
        {
            // The step objects are set even while the root is hidden. A num of 1 shows Guid_1, 2
            // shows Guid_2, and any other value hides both.
            GameObjectHelper.SetActiveSilent(StartBeginnerGuid, isShow);
            Guid_1.SetActive(num == 1);
            Guid_2.SetActive(num == 2);
        }
        public void CommboGold()
        {
            // Each call starts its own coroutine, so overlapping calls each add their own five
            // items, and the first one to finish hides the animation.
            CommboGoldAnimate.SetActive(true);
            StartCoroutine(HideCommboGold());
        }
        private IEnumerator HideCommboGold()
        {
            // The animation shows for 1.1 s, then Model.AddItem(1, 1, -1) runs five times, 0.06 s
            // apart, so the sequence ends after 1.1 + 5 × 0.06 = 1.4 s. If this object is
            // deactivated partway, Unity stops the coroutine and the remaining calls are skipped.
            yield return new WaitForSeconds(1.1f);
            CommboGoldAnimate.SetActive(false);
            yield return new WaitForSeconds(0.06f);
            Model.AddItem(1, 1, -1);
            yield return new WaitForSeconds(0.06f);
            Model.AddItem(1, 1, -1);
            yield return new WaitForSeconds(0.06f);
            Model.AddItem(1, 1, -1);
            yield return new WaitForSeconds(0.06f);
            Model.AddItem(1, 1, -1);
            yield return new WaitForSeconds(0.06f);
            Model.AddItem(1, 1, -1);
        }
        public void SetBallNum()
        {
        }
        public void SetMoneyNum()
        {
            // The amount is formatted through the text dictionary's Yuan entry, using
            // RedPacketManager's playerMoney.
            txt_Money.text = ManagerMediator.TextDict.GetString(TextDictType.Yuan, RedPacketManager.Instance.playerMoney);
        }
        public void SetTurnNum()
        {
            // At zero or below, only the red point is hidden; txt_Turn keeps its last value.
            if (Model.RemainTimesTurntable > 0)
            {
                txt_Turn.text = Model.RemainTimesTurntable.ToString();
                RedPoint.SetActive(true);
            }
            else
            {
                RedPoint.SetActive(false);
            }
        }
        public void SetItem()
        {
            Gold.text = Model.Gold.ToString();
            // Each item shows exactly one badge: the video badge when its count is 0 or less, and
            // the count badge otherwise. For example, Boom = 0 shows BoomVideo, hides BoomNum and
            // sets the text to "0".
            GameObjectHelper.SetActiveSilent(BoomVideo, Model.Boom <= 0);
            GameObjectHelper.SetActiveSilent(BoomNum, Model.Boom > 0);
            BoomNumValue.text = Model.Boom.ToString();
            GameObjectHelper.SetActiveSilent(ColorBallVideo, Model.ColorBall <= 0);
            GameObjectHelper.SetActiveSilent(ColorBallNum, Model.ColorBall > 0);
            ColorBallNumValue.text = Model.ColorBall.ToString();
        }
        public void SetLevelProgress()
        {
            // The fill is the ratio of progress to the level's required experience. For example,
            // Progress 30 with GetLevelBallExp() 120 gives a fill of 0.25. The labels show Level
            // and Level + 1.
            float barValue = Model.Progress;
            float barMaxValue = Model.GetLevelBallExp();
            LevelProgress.fillAmount = barValue / barMaxValue;
            int currentLevel = Model.Level;
            CurrentLevel.text = currentLevel.ToString();
            NextLevel.text = (currentLevel + 1).ToString();
        }
        public void SetScore()
        {
            CurrentScore.text = Model.CurrentScore.ToString();
            HighScore.text = Model.HighScore.ToString();
        }
        public void SetPanelState(bool isShow)
        {
            GameObjectHelper.SetActiveSilent(Panel, isShow);
        }
        // 刷新手机按钮UI 是否有免费机会红包
        public void RefreshPhone()
        {
            // Runs only when AppInfoConfig does not report the next version; otherwise the phone
            // button keeps whatever state it had.
            if (!ConfigManager.AppInfoConfig.IsNextVersion())
            {
                // bIs is true once the phone sign timestamp falls on today. Until then, one extra
                // chance is added to the count shown.
                bool bIs = ManagerMediator.SystemTimeManager.IsToday(Singleton<ActivityModel>.Instance.phoneSignMs);
                PhoneTimes.text = (Singleton<ActivityModel>.Instance.HaveChouJiangTimes + (bIs ? 0 : 1)).ToString();
                // For example, with 2 stored times and no sign today, the text is "3" and the
                // button shakes with its dot on. With 0 times and a sign today, the text is "0"
                // and the shake stops.
                if (Singleton<ActivityModel>.Instance.HaveChouJiangTimes > 0 || !bIs)
                {
                    Phone.GetComponent<Animation>().Play();
                    GameObjectHelper.SetActiveSilent(PhoneRedDot, true);
                }
                else
                {
                    Phone.GetComponent<Animation>().Stop();
                    // Stopping the Animation leaves the button wherever the last frame put it, so
                    // its rotation is zeroed by hand.
                    Phone.transform.localRotation = Quaternion.Euler(0f, 0, 0);
                    GameObjectHelper.SetActiveSilent(PhoneRedDot, false);
                }
            }
        }
        protected override void OnHide()
        {
            // Undoes the red-packet check and the light loop that InitAfterShow started.
            Model.StopCheckRedPackage();
            ManagerMediator.TaskQueueManager.StopGroup("LightMainAni");
        }
        private void LoadBanner()
        {
            IdiomSDKManager.loadBannerAd();
        }
        /// <summary>
        /// 过关红包事件
        /// </summary>
        public void PassRedPacketEvent(bool isShow)
        {
            // Shows or hides the pass red-packet panel, which holds the GetRedPacket and
            // PassRedPacketGoToSnswer buttons.
            GameObjectHelper.SetActiveSilent(PassRedPacketView, isShow);
        }
        public void BoomBallEvent()
        {
            // A stored bomb is spent first: AddItem(4, -1, -1) takes one, and SetItem redraws the
            // badge at once before the bomb is used. Only at zero does the video path run.
            if (Model.Boom > 0)
            {
                Model.AddItem(4, -1, -1);
                SetItem();
                UseBoom();
                return;
            }
            if (Debug.isDebugBuild)
            {
                BoomBallShowVideoSuccess();
            }
            else
            {
                if (IdiomSDKManager.isVideoReady(true))
                {
                    IdiomSDKManager.ShowVideo(BoomBallShowVideoSuccess, ShowVideoFail, "", "");
                }
                else
                {
                    // With no video ready, the press only reloads one, and no bomb is used.
                    IdiomSDKManager.reloadVideo();
                }
            }
        }
        public void BoomBallShowVideoSuccess()
        {
            // The video reward applies the same effect as a stored bomb, but without taking an
            // item.
            AllSDKManager.RewardReport("rewardSuccess", "useBomb");
            UseBoom();
        }
        private void UseBoom()
        {
            // Applies the bomb to the board through BrickManager and then reports the use through
            // NewerRedCoinMessage.
            BrickManager.Instance.ChangeHammerCube();
            NewerRedCoinMessage.Instance.SendUseBomb();
        }
        /// <summary>
        /// 魔法球事件
        /// </summary>
        public void ColorBallEvent()
        {
            // Works like BoomBallEvent, but with item id 3 and ColorBall: a stored ball is spent
            // first, and only a count of zero leads to the video path.
            if (Model.ColorBall > 0)
            {
                Model.AddItem(3, -1, -1);
                SetItem();
                UseColorBall();
                return;
            }
            if (Debug.isDebugBuild)
            {
                ColorBallShowVideoSuccess();
            }
            else
            {
                if (IdiomSDKManager.isVideoReady(true))
                {
                    IdiomSDKManager.ShowVideo(ColorBallShowVideoSuccess, ShowVideoFail, "", "");
                }
                else
                {
                    IdiomSDKManager.reloadVideo();
                }
            }
        }
        public void ColorBallShowVideoSuccess()
        {
            // The video reward applies the color-ball effect without taking an item.
            AllSDKManager.RewardReport("rewardSuccess", "useColorBall");
            UseColorBall();
        }
        private void UseColorBall()
        {
            // Turns the board's cube colorful through BrickManager, then sends the same
            // NewerRedCoinMessage call that UseBoom sends.
            BrickManager.Instance.ChangColorfullCube();
            NewerRedCoinMessage.Instance.SendUseBomb();
        }
        public void ShowVideoFail()
        {

        }
        /// <summary>
        /// 重新开始
        /// </summary>
        public void RestartEvent()
        {
            // The red-packet check is stopped before the restart dialog opens; the restart itself
            // is not done here.
            Model.StopCheckRedPackage();
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
            {
                UIName = UIDefine.Name.BrickRestart
            });
        }

        public void GotoLevelEvent()
        {
            // An empty field is rejected with a prompt. Any text that StringUtils.ToInt turns into
            // 0 or less is rejected as well.
            if (string.IsNullOrEmpty(LevelInputField.text))
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请输入关卡等级！！！");
                return;
            }
            int level = StringUtils.ToInt(LevelInputField.text);
            if (level <= 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(string.Format("请输入有效关卡，> 0"));
                return;
            }
            // Only Model.Stage is changed and saved; the level labels on screen are not redrawn
            // here.
            Model.Stage = level;
            Model.SaveData();
        }

        public void SetReStartButtonRaycast(bool isRaycast)
        {
            // With raycastTarget off, the Restart image no longer receives pointer events.
            Restart.GetComponent<Image>().raycastTarget = isRaycast;
        }

        #region 新版红包币

        public void InitNewerRedCoin()
        {
            // Both timers restart from zero, and any open GetRedCoin window is closed before the
            // counts and dots are redrawn.
            Singleton<NewerRedCoinModel>.Instance.curTime = 0f;
            Singleton<NewerRedCoinModel>.Instance.curOnlineTime = 0f;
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
            // Both timers grow by the frame time, so they measure real seconds spent on this
            // screen.
            Singleton<NewerRedCoinModel>.Instance.curTime += Time.deltaTime;
            Singleton<NewerRedCoinModel>.Instance.curOnlineTime += Time.deltaTime;

            // When the configured interval is reached, curTime is set to 0 rather than reduced by
            // the interval, so any overshoot is lost. Base info is saved on every interval,
            // whether or not a reward was granted.
            if (Singleton<NewerRedCoinModel>.Instance.curTime >= ConfigManager.AppInfoConfig.GetOpenRedCoinTime())
            {
                Singleton<NewerRedCoinModel>.Instance.curTime = 0f;
                if (Singleton<NewerRedCoinModel>.Instance.isShowRedCoinView)
                {
                    // A reward is granted only when the SDK reports at least one ad source and the
                    // main UI is on top. It adds one video red count and opens GetRedCoin with a
                    // random amount from videoRecRedMoneyList, which must hold at least one entry,
                    // plus a 3.
                    if (!IdiomSDKManager.IsAllNotHave() && Singleton<NewerRedCoinModel>.Instance.IsTopUIMain())
                    {
                        Singleton<NewerRedCoinModel>.Instance.AddVideoRecRedNum(1);
                        RefreshVideoNum(Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum());
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
                        {
                            UIName = UIDefine.Name.GetRedCoin,
                            ShowParams = new object[] { Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList[UnityEngine.Random.Range(0, Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList.Count)], 3 }
                        });
                    }
                }

                Singleton<NewerRedCoinModel>.Instance.SaveBaseInfo();
            }

            // Online time is counted in whole seconds and only while isWorkTimeCountDown is set. A
            // 1.3 s frame still counts as one second, because the timer goes back to 0.
            if (Singleton<NewerRedCoinModel>.Instance.curOnlineTime >= 1 && Singleton<NewerRedCoinModel>.Instance.isWorkTimeCountDown)
            {
                Singleton<NewerRedCoinModel>.Instance.curOnlineTime = 0;
                Singleton<NewerRedCoinModel>.Instance.AddOnlineTime();
            }
        }
        public void CashBtnEvent(){
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // The legal-money message is sent before the withdrawal window opens.
            NewerRedCoinMessage.Instance.SendLegalMoney();
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
            {
                UIName = UIDefine.Name.TiXian
            });
        }

        public void SignBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
            {
                UIName = UIDefine.Name.SevenDaySign
            });
        }

        public void WalletBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
            {
                UIName = UIDefine.Name.Wallet
            });
        }

        public void VideoBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // At zero, the press shows only a prompt. Otherwise GetRedCoin opens with a random
            // amount from videoRecRedMoneyList and a 3; this method does not lower the count.
            if (Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum() <= 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("没有红包可领取");
                return;
            }
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
            {
                UIName = UIDefine.Name.GetRedCoin,
                ShowParams = new object[] { Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList[UnityEngine.Random.Range(0, Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList.Count)], 3 }
            });
        }

        public void LingHuaBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Opens the IBX task wall with the player's ID and reports the opening with "mainview"
            // as its source.
            AllSDKManager.OpenIBX(Singleton<NewerRedCoinModel>.Instance.GetPlayerID());
            AllSDKManager.OpenTaskWallReport("mainview");
        }

        public void FreeBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // At zero, the press only shows a prompt. Otherwise GetRedCoin opens with a random
            // amount from freeRecRedMoneyList and a 2, where the video path passes 3.
            if (Singleton<NewerRedCoinModel>.Instance.GetFreeRecRedNum() <= 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("今天次数已用完");
                return;
            }
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
            {
                UIName = UIDefine.Name.GetRedCoin,
                ShowParams = new object[] { Singleton<NewerRedCoinModel>.Instance.freeRecRedMoneyList[UnityEngine.Random.Range(0, Singleton<NewerRedCoinModel>.Instance.freeRecRedMoneyList.Count)], 2 }
            });
        }

        public void SetNewerRedCoinMoney(long _num)
        {
            NewerRedCoinMoney.text = _num.ToString();
        }

        public void RefreshFreeNum(int _num)
        {
            // For example, 3 becomes "剩余3次", while RefreshVideoNum turns 2 into "x2".
            FreeText.text = string.Format("剩余{0}次", _num);
        }
        public void RefreshVideoNum(int _num)
        {
            VideoText.text = string.Format("x{0}", _num);
        }

        public void RefreshSignRedDot()
        {
            // The sign, wallet and withdrawal dots simply mirror the model's state getters and do
            // no logic of their own.
            GameObjectHelper.SetActiveSilent(SignRedDot, Singleton<NewerRedCoinModel>.Instance.GetSignRedDotState());
        }
        public void RefreshWalletRedDot()
        {
            GameObjectHelper.SetActiveSilent(WalletRedDot, Singleton<NewerRedCoinModel>.Instance.GetWalletRedDotState());
        }

        public void RefreshTiXianRedDot()
        {
            GameObjectHelper.SetActiveSilent(CashRedDot, Singleton<NewerRedCoinModel>.Instance.GetTiXianRedDotState());
        }
        public void RefreshFreeRedDot()
        {
            // The free and video dots are shown exactly when the matching reward count is above
            // zero.
            GameObjectHelper.SetActiveSilent(FreeRedDot, Singleton<NewerRedCoinModel>.Instance.GetFreeRecRedNum() > 0);
        }
        public void RefreshVideoRedDot()
        {
            GameObjectHelper.SetActiveSilent(VideoRedDot, Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum() > 0);
        }
        #endregion
    }
}
