/*
 * Offers a red-packet coin reward that can be claimed once directly, or three times over after a
 * rewarded video. ShowParams give the amount and a viewType. Type 2 spends a free-claim allowance,
 * and type 3 spends a video-claim allowance whose counter decides when the next panel shows a
 * full-screen ad. Type 1 matches no branch, and any other value takes the remaining branch. Each
 * claim reports the amount with a reason from TableTemplateOperateReason and adds it to the local
 * redPackCoin balance. It then dispatches refresh signals and hands over to the GetCoinReward
 * panel through OpenRedCoinReward.
 */
using UnityEngine;
using com.bribevex.Common;
using strange.extensions.mediation.impl;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using com.bribevex.ChannelSDK;
using DG.Tweening;
using com.bribevex.SDK;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class GetRedCoinUIView : NewerRedCoinBaseUIView
    {
        [AutoUIInject("Bg")]
        public Transform Content;

        [AutoUIInject("Bg/RecText")]
        public LinkImageText RecText;

        [AutoUIInject("Bg/Reward/Num")]
        public LinkImageText Num;

        [AutoUIInject("Bg/ThreeRecBtn")]
        public EventTriggerListener ThreeRecBtn;

        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg/RecBtn")]
        public EventTriggerListener RecBtn;

        private int redCoinNum;
        private int viewType;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetCoinReward);
            Model.isShowRedCoinView = false;
            Content.localScale = Vector3.zero;
            Content.DOScale(1, 0.3f);
            Init();
            Invoke("AddGuide", 0.3f);
        }


        void Init()
        {
            redCoinNum = ShowParams.GetParam<int>(0,-1);
            // When the parameter is missing, viewType is -1, which falls into the final else-if
            // branch of both claim methods, not the do-nothing case of 1.
            viewType = ShowParams.GetParam<int>(1,-1);
            Num.text = redCoinNum.ToString();
            // 1234 coins show as "0.12" after dividing by 10000 and formatting with two decimals.
            RecText.text = string.Format("领取后可获得：{0}元", (redCoinNum / 10000f).ToString("f2"));
            Invoke("ShowCloseBtn", 3);
        }


        public void ThreeRecRedEvent()
        {
            // Each branch credits redCoinNum * 3 only inside the success callback of
            // Model.ShowVideNormal. A failed video leaves the balance, counters and panel
            // unchanged. Only the placement tag and reason index differ between branches.
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            if (viewType == 2)
            {
                Model.ShowVideNormal(()=> { 
                    NewerRedCoinMessage.Instance.SendGetRedCoinWay(redCoinNum * 3, TableTemplateOperateReason.OperateReasons[1].Name);
                    // The local balance is raised here so the main-tower signal below carries the
                    // new total.
                    Model.playerInfo.longData.redPackCoin += redCoinNum * 3;
                    // Spends one free claim and records the server time of the claim. The
                    // remaining count is then dispatched so the views showing it refresh.
                    Model.AddFreeRecRedNum(-1);
                    Model.SetLastFreeRecRedTime(ManagerMediator.SystemTimeManager.ServerTime);

                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRecRedSignal.Dispatch(Model.GetFreeRecRedNum());
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Model.playerInfo.longData.redPackCoin);
                    OpenRedCoinReward(3);
                }, ()=> { }, "videoThreeRedPackCoinFiveEveryDay", NewerRedCoinModel.VideoType.NORMAL);

            }
            else if (viewType == 3)
            {
                Model.ShowVideNormal(()=> {

                    // The video-claim counter runs in a cycle. Below the configured threshold it
                    // gains 1 and the next panel shows no picture ad. At or above the threshold it
                    // drops by the threshold and the next panel opens with its ad flag set. With a
                    // threshold of 3 and a counter at 0, three claims leave it at 1, 2 and 3. The
                    // fourth claim drops it back to 0 and opens with the ad.
                    if (Model.GetVideoRecCount() >= ConfigManager.AppInfoConfig.GetOpenADByRedViewCount())
                    {
                        NewerRedCoinMessage.Instance.SendGetRedCoinWay(redCoinNum * 3, TableTemplateOperateReason.OperateReasons[0].Name);
                        Model.playerInfo.longData.redPackCoin += redCoinNum * 3;
                        // Both sides of this check credit the same amount and spend one video
                        // claim. Only the counter change and the ad flag differ.
                        Model.AddVideoRecRedNum(-1);
                        
                        Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.Dispatch(Model.GetVideoRecRedNum());
                        Model.AddVideoRecCount(-ConfigManager.AppInfoConfig.GetOpenADByRedViewCount());
                        
                        Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Model.playerInfo.longData.redPackCoin);
                        OpenRedCoinReward(3,true);
                    }
                    else
                    {
                        NewerRedCoinMessage.Instance.SendGetRedCoinWay(redCoinNum * 3, TableTemplateOperateReason.OperateReasons[0].Name);
                        Model.playerInfo.longData.redPackCoin += redCoinNum * 3;
                        Model.AddVideoRecCount(1);
                        Model.AddVideoRecRedNum(-1);

                        Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.Dispatch(Model.GetVideoRecRedNum());
                        Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Model.playerInfo.longData.redPackCoin);
                        OpenRedCoinReward(3, false);
                    }
                }, ()=> { }, "videoThreeRedPackCoinLeiji", NewerRedCoinModel.VideoType.NORMAL);
            }
            else if (viewType != 1)
            {
                Model.ShowVideNormal(()=> { 
                    NewerRedCoinMessage.Instance.SendGetRedCoinWay(redCoinNum * 3, TableTemplateOperateReason.OperateReasons[2].Name);
                    Model.playerInfo.longData.redPackCoin += redCoinNum * 3;
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Model.playerInfo.longData.redPackCoin);
                    OpenRedCoinReward(3);
                }, ()=> { }, "videoThreeRedPackCoinPassLevel", NewerRedCoinModel.VideoType.NORMAL);
            }
        }
        /// <summary>
        /// Mirrors ThreeRecRedEvent without a video: the same branches run at once with redCoinNum
        /// and a multiplier of 1. Single and triple claims therefore advance the same allowances
        /// and the same video-claim counter.
        /// </summary>
        public void RecRedEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            if (viewType == 2)
            {
                NewerRedCoinMessage.Instance.SendGetRedCoinWay(redCoinNum, TableTemplateOperateReason.OperateReasons[1].Name);
                Model.playerInfo.longData.redPackCoin += redCoinNum;
                Model.AddFreeRecRedNum(-1);
                Model.SetLastFreeRecRedTime(ManagerMediator.SystemTimeManager.ServerTime);
                
                Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRecRedSignal.Dispatch(Model.GetFreeRecRedNum());
                Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Model.playerInfo.longData.redPackCoin);
                OpenRedCoinReward(1);
            }
            else if (viewType == 3)
            {
                if (Model.GetVideoRecCount() >= ConfigManager.AppInfoConfig.GetOpenADByRedViewCount())
                {
                    NewerRedCoinMessage.Instance.SendGetRedCoinWay(redCoinNum, TableTemplateOperateReason.OperateReasons[0].Name);
                    Model.playerInfo.longData.redPackCoin += redCoinNum;
                    Model.AddVideoRecRedNum(-1);
                    
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.Dispatch(Model.GetVideoRecRedNum());
                    Model.AddVideoRecCount(-ConfigManager.AppInfoConfig.GetOpenADByRedViewCount());
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Model.playerInfo.longData.redPackCoin);
                    OpenRedCoinReward(1, true);
                }
                else
                {
                    NewerRedCoinMessage.Instance.SendGetRedCoinWay(redCoinNum, TableTemplateOperateReason.OperateReasons[0].Name);
                    Model.playerInfo.longData.redPackCoin += redCoinNum;
                    Model.AddVideoRecCount(1);
                    Model.AddVideoRecRedNum(-1);

                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.Dispatch(Model.GetVideoRecRedNum());
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Model.playerInfo.longData.redPackCoin);
                    OpenRedCoinReward(1, false);
                }
            }
            else if (viewType != 1)
            {
                NewerRedCoinMessage.Instance.SendGetRedCoinWay(redCoinNum, TableTemplateOperateReason.OperateReasons[2].Name);
                Model.playerInfo.longData.redPackCoin += redCoinNum;
                Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Model.playerInfo.longData.redPackCoin);
                OpenRedCoinReward(1);
            }
        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            // Closes alternate on a counter. A close at 0 raises it to 1 and shows no ad. The next
            // close shows an interstitial and lowers the count only inside the ad's callback.
            // Until that callback runs, later closes also take the ad path.
            if (Model.GetVideoCloseCount() >= 1)
            {
                IdiomSDKManager.showInterstitialAdClose(()=> {
                    Model.AddVideoCloseCount(-1);
                });
            }
            else
            {
                Model.AddVideoCloseCount(1);
            }
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        private void ShowCloseBtn()
        {
            GameObjectHelper.SetActiveSilent(CloseBtn.gameObject, true);
        }

        /// <summary>
        /// _bet multiplies the amount for the next panel. With redCoinNum 500 and _bet 3,
        /// GetCoinReward receives 1500 at ShowParams index 0 and the ad flag at index 1, the
        /// indices its Init reads.
        /// </summary>
        void OpenRedCoinReward(int _bet,bool isShowFullScreenPic=false)
        {
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.GetCoinReward,
                ShowParams = new object[] { redCoinNum * _bet, isShowFullScreenPic },
            });
        }

        protected override void OnHide()
        {
            // Restores isShowRedCoinView, which InitAfterShow cleared, and resets Model.curTime.
            base.OnHide();
            Model.curTime = 0;
            Model.isShowRedCoinView = true;
        }

        public void AddGuide()
        {
            // The step targets ThreeRecBtn and its callback runs ThreeRecRedEvent, so following
            // the guide starts the triple-claim video for the current viewType.
            Singleton<GuideManager>.Instance.AddGuideData(1, new GuideStep(1, 2, 1, true, ThreeRecBtn.transform, true, new Vector3(0, 0, 0), new Vector3(0.1f, -0.1f, 0), "观看视频后，可以领取三倍红包币", () => {ThreeRecRedEvent(); },-0.7f));
            Singleton<GuideManager>.Instance.DoGuide();
        }
    }

}
