/*
 * Wallet window view. It shows the player's wealth level and progress toward the next level's
 * target, along with free and video claim counters, their cooldown timers, red dots and the
 * withdrawal list. Showing the window clears the model's isShowRedCoinView flag, removes the
 * banner ad and starts both refreshes. Hiding it sets the flag again, stops both countdown timers
 * and loads the banner again. The free claim allows 3 uses with a 120 cooldown, and the video
 * claim allows 10 uses with a 300 cooldown, both on elapsed server time divided by 1000.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using com.bribevex.ChannelSDK;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class WalletUIView : NewerRedCoinBaseUIView
    {
        [AutoUIInject(new[] { "Bg/CloseBtn" })] public EventTriggerListener CloseBtn;
        [AutoUIInject(new[] { "Bg" })] public Transform Content;
        [AutoUIInject(new[] { "Bg/BottomContent/ScrollRect" })] public WalletScrollView WalletScrollRect;
        [AutoUIInject(new[] { "Bottom/FreeBtn/Bg/Num" })] public LinkImageText FreeNumText;
        [AutoUIInject(new[] { "Bottom/VideoBtn/Bg/Num" })] public LinkImageText VideoNumText;
        [AutoUIInject(new[] { "Bottom/FreeBtn/RedDot" })] public GameObject FreeRedDot;
        [AutoUIInject(new[] { "Bottom/VideoBtn/RedDot" })] public GameObject VideoRedDot;

        [AutoUIInject(new[] { "Bg/TopContent/Progress/Icon/Level" })] public LinkImageText WalletLevel;
        [AutoUIInject(new[] { "Bg/TopContent/Progress/Slider" })] public Slider ProgressBar;
        [AutoUIInject(new[] { "Bg/TopContent/Progress/Money" })] public LinkImageText MoneyText;
        [AutoUIInject(new[] { "Bg/TopContent/Progress/Des/TargetNum" })] public LinkImageText TargetNum;
        [AutoUIInject(new[] { "Bg/TopContent/Progress/Des/TargetNum/Icon/TargetNum" })] public LinkImageText RemainNum;
        [AutoUIInject(new[] { "Bg/TopContent/PlanBtn" })] public EventTriggerListener PlanBtn;
        [AutoUIInject(new[] { "Bg/TopContent/WorkBtn" })] public EventTriggerListener WorkBtn;
        [AutoUIInject(new[] { "Bottom/FreeBtn" })] public EventTriggerListener FreeBtn;
        [AutoUIInject(new[] { "Bottom/VideoBtn" })] public EventTriggerListener VideoBtn;
        [AutoUIInject(new[] { "Bottom/FreeBtn/Text" })] public LinkImageText FreeBtnText;
        [AutoUIInject(new[] { "Bottom/VideoBtn/Text" })] public LinkImageText VideoBtnText;
        [AutoUIInject(new[] { "Bg/TopContent/PlanBtn/RedDot" })] public GameObject PlanRedDot;
        [AutoUIInject(new[] { "Bg/TopContent/WorkBtn/RedDot" })] public GameObject WorkRedDot;

        /// <summary>
        /// This is the level table row for the level after the player's current one.
        /// RefreshWalletInfo sets it, and it supplies the target amount.
        /// </summary>
        private TableTemplatePiggyBankLevel data;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // The flag stays false while this window is shown. OnHide sets it back to true.
            Model.isShowRedCoinView = false;
            IdiomSDKManager.removeBannerAd();
            Content.localScale = Vector3.zero;
            Content.DOScale(1, 0.3f);
            Init();
        }

        void Init()
        {
            RefreshWalletInfo();
            RefreshWalletTenVideoInfo();
        }

        public void RefreshWalletInfo()
        {
            // The row key is current level plus one, so the bar measures progress toward the next
            // level.
            data = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankLevel>(Model.playerInfo.intData.paperMoneyLevel + 1);

            // Elapsed time since the last free claim. For example, 45 elapsed with 1 use so far
            // starts a countdown of 120 - 45 = 75. With 3 uses, or 120 or more elapsed, no timer
            // is started.
            long leftFreeTime = (ManagerMediator.SystemTimeManager.ServerTime - Model.playerInfo.timeData.paperMoneyFreeTime) / 1000;
            if (leftFreeTime < 120 && Model.playerInfo.intData.paperMoneyFreeCount < 3)
            {
                // The existing timer under this key is removed first, so each refresh restarts it
                // instead of adding a second one.
                CountDownTimeManager.Instance.RemoveFromTimeCalc("walletfreecd");
                CountDownTimeManager.Instance.AddEveryDelegateToTimeCalc("walletfreecd", 120 - leftFreeTime, (ptime) =>
                {
                    if (ptime <= 0)
                    {
                        // When the countdown reaches zero, the label changes to the claim-ready
                        // text. Otherwise it shows the remaining time.
                        FreeBtnText.text = $"取钱一次";
                    }
                    else
                    {
                        FreeBtnText.text = $"{SystemTimeManager.GetTimeHourMinuteSecondFormat(ptime)}";
                    }
                });
            }

            WalletLevel.text = $"{Model.playerInfo.intData.paperMoneyLevel}级";
            MoneyText.text = $"财富：{Model.playerInfo.longData.paperMoney}/{data.targetNum}";
            // The tween starts from the bar's current value, so each refresh slides smoothly
            // instead of jumping from zero.
            var startratio = ProgressBar.value;
            // For example, 30 wealth against a target of 120 gives a ratio of 0.25.
            var ratio = (float)Model.playerInfo.longData.paperMoney / (float)data.targetNum;
            DOTween.To(() => startratio, (value) =>
              {
                  ProgressBar.value = value;

              }, ratio, 0.5f).OnComplete(() =>
              {
              });

            TargetNum.text = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankLevel>(Model.playerInfo.intData.paperMoneyLevel + 1).targetNum.ToString();
            // Shows the amount still needed. For example, 120 - 30 = 90.
            RemainNum.text = $"即可升级，还差{data.targetNum - Model.playerInfo.longData.paperMoney}";
            // The remaining counts use the same limits as the button checks: 3 free and 10 video.
            FreeNumText.text = $"今日剩余{3 - Model.playerInfo.intData.paperMoneyFreeCount}次";
            VideoNumText.text = $"今日剩余{10 - Model.playerInfo.intData.paperMoneyVideoCount}次";

            RefreshRedDot();

            // The withdrawal list is rebuilt last, with this view passed to each row.
            WalletScrollRect.Refresh(this);
        }

        public void RefreshWalletTenVideoInfo()
        {
            // This follows the same pattern as the free timer, using the model's ten-video
            // timestamp, a 300 cooldown and a limit of 10.
            long leftTime = (ManagerMediator.SystemTimeManager.ServerTime - Model.GetWalletTenVideoTime()) / 1000;
            if (leftTime < 300 && Model.playerInfo.intData.paperMoneyVideoCount < 10)
            {
                CountDownTimeManager.Instance.RemoveFromTimeCalc("wallettenvideocd");
                CountDownTimeManager.Instance.AddEveryDelegateToTimeCalc("wallettenvideocd", 300 - leftTime, (ptime) =>
                {
                    if (ptime <= 0)
                    {
                        VideoBtnText.text = $"观看视频取钱一次";
                    }
                    else
                    {
                        VideoBtnText.text = $"{SystemTimeManager.GetTimeHourMinuteSecondFormat(ptime)}";
                    }
                });
            }
        }

        public void RefreshRedDot()
        {
            // Red dots show while uses remain. The plan and work dots come from the model.
            FreeRedDot.SetActive(Model.playerInfo.intData.paperMoneyFreeCount < 3);
            VideoRedDot.SetActive(Model.playerInfo.intData.paperMoneyVideoCount < 10);

            PlanRedDot.SetActive(Model.GetPlanRedDotState());
            WorkRedDot.SetActive(Model.GetWorkRedDotState());
        }

        public void PlanBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = UIDefine.Name.Plan });
        }

        public void WorkBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = UIDefine.Name.Work });
        }

        /// <summary>
        /// Checks run in this order: uses left, then cooldown. Only if both pass is the free reward
        /// request sent.
        /// </summary>
        public void FreeBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (Model.playerInfo.intData.paperMoneyFreeCount >= 3)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("次数已用完");
                return;
            }
            if ((ManagerMediator.SystemTimeManager.ServerTime - Model.playerInfo.timeData.paperMoneyFreeTime) / 1000 < 120)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("CD冷却中");
                return;
            }
            NewerRedCoinMessage.Instance.SendWalletFreeReward();
        }

        public void VideoBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (Model.playerInfo.intData.paperMoneyVideoCount >= 10)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("次数已用完");
                return;
            }
            // This uses the same cooldown as RefreshWalletTenVideoInfo, so the button and the
            // timer agree on when a video may be watched.
            if ((ManagerMediator.SystemTimeManager.ServerTime - Model.GetWalletTenVideoTime()) / 1000 < 300)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("CD冷却中");
                return;
            }
            // The video reward request is sent only from the first callback. The second callback
            // does nothing.
            IdiomSDKManager.ShowVideo(() =>
            {
                NewerRedCoinMessage.Instance.SendVideo(NewerRedCoinModel.VideoType.PAPER_MONEY_VIDEO);
            }, () => { }, "rewardSuccess", "walletvideoreward");
        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        /// <summary>
        /// Undoes InitAfterShow. Both timers are stopped so their callbacks stop writing to labels
        /// after the window hides.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            Model.isShowRedCoinView = true;
            CountDownTimeManager.Instance.RemoveFromTimeCalc("walletfreecd");
            CountDownTimeManager.Instance.RemoveFromTimeCalc("wallettenvideocd");
            IdiomSDKManager.loadBannerAd();
        }
    }
}
