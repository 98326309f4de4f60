/*
 * Runs the end-of-game panel. It offers a plain restart, which may first show an interstitial ad
 * and then resets the model and dispatches "restartgame". It also offers a video revive, which on
 * success empties the saved ball data and dispatches "cleartable". While the restart-video effect
 * is active, a flow-light texture scrolls every frame, and the Restart button appears once the
 * scroll has run far enough. On hide it clears the end state and reloads any native ad that is
 * showing.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Ball
{
    using SDK;
    using com.bribevex.Activity;
    using com.bribevex.ChannelSDK;
    using UnityEngine;
    using UnityEngine.UI;
    using com.bribevex.Context.Game3D.responder;
    using com.bribevex.Context.UI;
    using strange.extensions.signal.impl;
    using static com.bribevex.Context.UI.OpenUICommand;
    using static com.bribevex.Context.UI.ShowPromptCommand;
    using DanielLochner.Assets.SimpleScrollSnap;
    using DG.Tweening;

    public class BallEndUIView : BallBaseUIView
    {

        [AutoUIInject("Panel/Restart")]
        public EventTriggerListener Restart;

        [AutoUIInject("Panel/RestartVideo")]
        public EventTriggerListener RestartVideo;

        [AutoUIInject("Panel/RestartVideo/UIFX_Restart")]
        public GameObject UIFX_Collect;

        [AutoUIInject("Panel/RestartVideo/UIFX_Restart/UIFX")]
        public Image UIFX;


        #region 初始化

        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            // The level-up view calls the same model method with -240.
            Model.ShowNative(-300);

            // Resets the flow-light x offset to 0 and keeps y, so each showing of the panel starts
            // the scroll from the same point. The Restart reveal in Update depends on this
            // starting value.
            var imageOffset = UIFX.material.GetTextureOffset("_FlowlightTex");
            UIFX.material.SetTextureOffset("_FlowlightTex", new Vector2(0, imageOffset.y));
        }




        /// <summary>
        /// Each frame the offset moves 0.04 to the left. The check reads the offset from before the
        /// move. Starting from 0, frame k reads -0.04·(k-1), which first reaches -1.1 or less at
        /// k=29. So if Restart is hidden, it is shown about 29 frames after the effect starts.
        /// </summary>
        private void Update()
        {
            if (UIFX_Collect.activeSelf)
            {
                var offset = UIFX.material.GetTextureOffset("_FlowlightTex");
                var newOffset = new Vector2(offset.x - 0.04f, offset.y);
                UIFX.material.SetTextureOffset("_FlowlightTex", newOffset);
                if (offset.x <= -1.1f && !Restart.gameObject.activeSelf)
                {
                    GameObjectHelper.SetActiveSilent(Restart.gameObject, true);
                }
            }
        }

        #endregion
        public void RestartEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // At level 3 or below, or when IsNextVersion is true, no interstitial is tried and the
            // game restarts at once.
            if (Model.Level <= 3 || ConfigManager.AppInfoConfig.IsNextVersion())
            {
                ShowAdEnd();
                return;
            }
            // When an ad is ready, ShowAdEnd is passed as the callback, so the restart happens
            // after the ad. Otherwise the game restarts immediately and a load is requested for a
            // later ad.
            if(IdiomSDKManager.readyInterstitialAd())
            {
                AllSDKManager.FullScreenReport("show", "nextLevel");
                IdiomSDKManager.showInterstitialAd(ShowAdEnd);
            }
            else
            {
                LogManager.Log("====dont have interstitialAd====");
                ShowAdEnd();
                IdiomSDKManager.loadInterstitialAd(null);
            }
        }

        /// <summary>
        /// Closes this panel first, then clears the model, then tells the 3D side to restart
        /// through the NResponder "restartgame" event.
        /// </summary>
        private void ShowAdEnd()
        {
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            Model.ResetData();
            Singleton<NResponder>.Instance.dispatchEvent("restartgame", null);
        }

        public void RestartVideoEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // When IsAndroidNextVersion is true, the video is skipped and the revive is granted
            // directly.
            if (ConfigManager.AppInfoConfig.IsAndroidNextVersion())
            {
                ShowVideoSuccess();
                return;
            }
            if(IdiomSDKManager.isVideoReady(true))
            {
                IdiomSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail, "", "");
            }
            else
            {
                // If no video is ready, the method only triggers a reload and grants nothing, so
                // the player has to tap again.
                IdiomSDKManager.reloadVideo();
            }
        }
        /// <summary>
        /// 复活成功
        /// </summary>
        public void ShowVideoSuccess()
        {
            // Counts the watched ad and reports the revive reward. It then closes the panel,
            // clears and saves the ball list, and dispatches "cleartable". Unlike ShowAdEnd, it
            // does not call Model.ResetData.
            ImportedActivityModel.Instance.gameDetailData.TotalAdsWatched++;

            AllSDKManager.RewardReport("rewardSuccess", "revive");
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            Model.BallDatas.Clear();
            Model.SaveBallData();
            Singleton<NResponder>.Instance.dispatchEvent("cleartable", null);
        }

        public void ShowVideoFail()
        {
        }



        protected override void OnHide()
        {
            // Runs on every hide, whichever button closed the panel. It restarts the red package
            // timer and clears IsEnd and IsNeedShowNative. If a native ad is on screen, it is
            // cleaned and a fresh one is loaded.
            base.OnHide();
            Model.RestartCheckRedPackageTime();
            Model.IsEnd = false;
            Model.IsNeedShowNative = false;
            if (IdiomSDKManager.isShowNative)
            {
                IdiomSDKManager.cleanNative();
                IdiomSDKManager.loadNative();
            }
        }
    }
}
