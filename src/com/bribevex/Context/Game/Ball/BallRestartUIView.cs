/*
 * Restart panel view. While the effect object is active, it scrolls a flow-light texture each
 * frame and reveals the start button once the scroll passes a threshold. Pressing start runs
 * RestartVideoEvent, which either grants the restart at once or goes through IdiomSDKManager's
 * video. Success counts the watch, closes the panel and dispatches a "restartgame" event. Hiding
 * the panel resets the red-package timing and the native display state.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.SDK;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.Game3D.responder;
using com.bribevex.Activity;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Ball
{
    public class BallRestartUIView : BallBaseUIView
    {
        [AutoUIInject("Panel/Close")]
        public EventTriggerListener Quit;

        [AutoUIInject("Bg")]
        public EventTriggerListener Bg;

        [AutoUIInject("Panel/Start")]
        public EventTriggerListener StartGame;

        [AutoUIInject("Panel/Start/UIFX_Restart")]
        public GameObject UIFX_Collect;

        [AutoUIInject("Panel/Start/UIFX_Restart/UIFX")]
        public Image UIFX;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Model.ShowNative(-360);
            Vector2 pos = UIFX.material.GetTextureOffset("_FlowlightTex");
            // Only the x offset is reset to 0 and y is kept, so every showing starts the scroll
            // from the same place.
            UIFX.material.SetTextureOffset("_FlowlightTex", new Vector2(0, pos.y));
        }
        void Update()
        {
            
            if (UIFX_Collect.activeSelf)
            {
                // The offset is read before the 0.04 step is applied, so the check below sees the
                // previous value. Starting from 0, the read value first reaches -1.12 (at or below
                // -1.1) on the 29th frame. The step is per frame, not scaled by time.
                Vector2 pos = UIFX.material.GetTextureOffset("_FlowlightTex");
                Vector2 pos2 = new Vector2(pos.x-0.04f, pos.y);
                UIFX.material.SetTextureOffset("_FlowlightTex", pos2);

                if (pos.x<=-1.1f && !StartGame.gameObject.activeSelf)
                { 
                    GameObjectHelper.SetActiveSilent(StartGame.gameObject, true);
                }
            }
        }

        public void RestartVideoEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Each of the three checks below grants the result without playing a video.
            if (ConfigManager.AppInfoConfig.IsNextVersion())
            {
                ShowVideoSuccess();
                return;
            }

            if (ConfigManager.AppInfoConfig.IsAndroidNextVersion())
            {
                ShowVideoSuccess();
                return;
            }

            if (Debug.isDebugBuild)
            {
                ShowVideoSuccess();
                return;
            }

            if (IdiomSDKManager.isVideoReady(true))
            {
                IdiomSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail, "", "");
            }
            else
            {
                // When no video is ready, it only asks for a reload. The panel stays open and the
                // player must press again.
                IdiomSDKManager.reloadVideo();
            }
        }

        public void ShowVideoSuccess()
        {
            // The counter is incremented on every path into this method, including the ones that
            // skipped the video.
            Singleton<ImportedActivityModel>.Instance.gameDetailData.TotalAdsWatched++;
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            Singleton<NResponder>.Instance.dispatchEvent("restartgame");
            AllSDKManager.RewardReport("rewardSuccess", "refresh");
        }

        public void ShowVideoFail()
        {

        }

        protected override void OnHide()
        {
            base.OnHide();
            Model.RestartCheckRedPackageTime();
            Model.IsNeedShowNative=false;
            // The native display is cleaned and loaded again only when one is showing.
            if (IdiomSDKManager.isShowNative)
            {
                IdiomSDKManager.cleanNative();
                IdiomSDKManager.loadNative();
            }
        }
    }
}
