/*
 * Shows the coin amount that GetRedCoinUIView.OpenRedCoinReward hands over in ShowParams, along
 * with that amount divided into a money figure. On show it clears Model.isShowRedCoinView, grows
 * the panel from zero scale and fills both texts. It may also show a full-screen picture ad, hides
 * the banner, and adds a guide step once the panel is full size. OnHide restores the flag, cleans
 * the native background and reloads the banner.
 */
using UnityEngine;
using com.bribevex.Common;
using strange.extensions.mediation.impl;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using DG.Tweening;
using com.bribevex.ChannelSDK;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class GetCoinRewardUIView:NewerRedCoinBaseUIView
    {
        [AutoUIInject("Bg")]
        public Transform Content;

        [AutoUIInject("Bg/RecBtn")]
        public EventTriggerListener CloseBtn;

        [AutoUIInject("Bg/Text1")]
        public LinkImageText Text1;
        [AutoUIInject("Bg/Text2")]
        public LinkImageText Text2;

        [AutoUIInject("Bg/Light")]
        public Transform Light;

        private int coinNum;
        
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Model.isShowRedCoinView = false;
            Content.localScale = Vector3.zero;
            Content.DOScale(1, 0.3f);
            Init();
            Model.ShowBgNative(200, -200);
            IdiomSDKManager.removeBannerAd();
            // The 0.3-second delay equals the DOScale tween above, so the guide is added after the
            // panel finishes growing. Invoke finds AddGuide by name, so renaming that method
            // breaks the call.
            Invoke("AddGuide", 0.3f);
        }


        void Init()
        {
            // Index 0 is the amount and index 1 the ad flag, the order OpenRedCoinReward writes
            // them in. A missing amount shows as -1.
            coinNum = ShowParams.GetParam<int>(0,-1);
            var isShowADPic = ShowParams.GetParam<bool>(1,false);

            Text1.text = string.Format("获取<color=#FB4445>{0}</color>", coinNum);
            // Dividing by 10000 and formatting with two decimals turns 2500 coins into "0.25".
            Text2.text = string.Format("点击领取后得<color=#FB4445>{0}</color>元", (coinNum / 10000f).ToString("f2"));

            if (isShowADPic)
            {
                // When no picture ad is ready, this opening shows none and only asks for one to
                // load, so a later opening may find it ready.
                if (IdiomSDKManager.readyInterstitialPicAd())
                {
                    ManagerMediator.TaskQueueManager.DelayAction(()=> {
                        IdiomSDKManager.showInterstitialPicAd(() =>
                        {
                            AllSDKManager.FullScreenPicReport("show", "RedPackCoinEachThird");
                        });
                    }, 0.3f);
                }
                else
                {
                    IdiomSDKManager.loadInterstitialPicAd(null);
                }
            }
        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);

        }

        protected override void OnHide()
        {
            base.OnHide();
            Model.curTime = 0;
            Model.isShowRedCoinView = true;
            Model.CleanNative();
            IdiomSDKManager.loadBannerAd();
        }

        public void AddGuide()
        {
            // The step targets CloseBtn and its callback calls CloseEvent, so following the guide
            // closes this panel.
            Singleton<GuideManager>.Instance.AddGuideData(1, new GuideStep(1, 3, 1, true, CloseBtn.transform, true, new Vector3(0, 0, 0), new Vector3(0.1f, -0.1f, 0), "点击领取按钮，获得红包币", () => { CloseEvent(); }, -0.7f));
            Singleton<GuideManager>.Instance.DoGuide();
        }
    }

}
