/*
 * Restart panel view that scrolls a flow-light texture on its start button and runs the
 * restart-with-video flow. InitAfterShow rewinds the texture's horizontal offset. Update then
 * scrolls it and reveals StartGame once it has moved far enough. RestartVideoEvent resets the
 * game, then finishes at once, shows a video with ShowVideoSuccess as its success callback, or
 * asks for a reload. OnHide clears IsNeedShowNative and, when a native is showing, cleans and
 * reloads it.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickRestartUIView : BrickBaseUIView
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
            var value = UIFX.material.GetTextureOffset("_FlowlightTex");
            // Keeps y and puts x back to 0, so the reveal timing in Update starts from the same
            // point on every show.
            UIFX.material.SetTextureOffset("_FlowlightTex", new Vector2(0, value.y));
        }

        private void Update()
        {
            if (UIFX_Collect.activeSelf)
            {
                var value = UIFX.material.GetTextureOffset("_FlowlightTex");
                var value2 = new Vector2(value.x - 0.04f, value.y);
                UIFX.material.SetTextureOffset("_FlowlightTex", value2);
                // The test uses the offset read before this step. Starting from 0 and moving 0.04
                // per Update, the read value first passes -1.1 (at -1.12) on the 29th call. The
                // step does not scale with frame time. This code only ever switches StartGame on.
                if (value.x <= -1.1f && !StartGame.gameObject.activeSelf)
                {
                    GameObjectHelper.SetActiveSilent(StartGame.gameObject, true);
                }
            }
        }

        public void RestartVideoEvent()
        {
            // The reset and GameRestart run before any branch, so they take effect whether the
            // video plays, fails or is not ready.
            Model.ResetData();
            MonoSingleton<BrickManager>.Instance.GameRestart();
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (Debug.isDebugBuild)
            {
                ShowVideoSuccess();
            }
            else
            {
                if (IdiomSDKManager.isVideoReady())
                {
                    IdiomSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail, string.Empty, string.Empty);
                }
                else
                {
                    // No callback is registered on this path, so the panel stays open.
                    IdiomSDKManager.reloadVideo();
                }
            }
        }

        public void ShowVideoSuccess()
        {
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            AllSDKManager.RewardReport("rewardSuccess", "refresh");
        }

        public void ShowVideoFail()
        {
        
        }

        protected override void OnHide()
        {
            base.OnHide();
            Model.RestartCheckRedPackageTime();
            Model.IsNeedShowNative = false;
            if (IdiomSDKManager.isShowNative)
            {
                IdiomSDKManager.cleanNative();
                IdiomSDKManager.loadNative();
            }
        }
    }
}
