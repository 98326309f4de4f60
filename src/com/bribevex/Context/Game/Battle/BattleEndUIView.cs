/*
 * Runs the end-of-battle screen. While the restart effect object is active, Update scrolls a
 * flow-light texture and reveals the Restart button once the scroll passes a threshold. Restart
 * closes the screen and restarts the level, in later levels possibly behind an interstitial ad,
 * while RestartVideo plays a rewarded video whose success continues the current game instead.
 * Hiding resets the model's end flags and reloads any native ad being shown.
 */
using com.bribevex.SDK;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using DiffMatchPatch;
using DG.Tweening;
using com.bribevex.SDK.UI;
using UnityEngine.UI;
using UnityEngine;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleEndUIView : BattleBaseUIView
    {
        [AutoUIInject("Panel/Restart")]
        public EventTriggerListener Restart;
        
        [AutoUIInject("Panel/RestartVideo")]
        public EventTriggerListener RestartVideo;
        
        [AutoUIInject("Panel/RestartVideo/UIFX_Restart")]
        public GameObject UIFX_Collect;
        
        [AutoUIInject("Panel/RestartVideo/UIFX_Restart/UIFX")]
        public Image UIFX;
        
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Model.ShowNative(-300);
            UIFX.material.GetTextureOffset("_FlowlightTex");
        }
        
        void Update()
        {
            if (UIFX_Collect.activeSelf)
            {
                Vector2 vector2 = UIFX.material.GetTextureOffset("_FlowlightTex");
                Vector2 vector21 = new Vector2(vector2.x - 0.04f, vector2.y);
                UIFX.material.SetTextureOffset("_FlowlightTex", vector21);
                // The check uses the offset read before this frame's 0.04 shift, and the shift is
                // per frame rather than scaled by time; from offset 0 the value read first reaches
                // -1.12 on the 29th frame, and Restart appears then.
                if (vector2.x <= -1.1f)
                {
                    if (!Restart.gameObject.activeSelf)
                    {
                        GameObjectHelper.SetActiveSilent(Restart.gameObject,true);
                    }
                }
            }
        }
        
        public void RestartEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

            // Levels 3 and below, and the IsNextVersion case, skip the ad and restart at once.
            if (Model.Level <= 3 ||
                ConfigManager.AppInfoConfig.IsNextVersion())
            {
                ShowAdEnd();
            }
            else
            {
                if (IdiomSDKManager.readyInterstitialAd())
                {
                    AllSDKManager.FullScreenReport("show", "nextLevel");
                    // ShowAdEnd is handed to the ad call, so the restart runs from that callback
                    // rather than here.
                    IdiomSDKManager.showInterstitialAd(ShowAdEnd);
                }
                else
                {
                    // With no ad ready the restart runs at once, and a load is then requested for
                    // a later round.
                    LogManager.Log("====dont have interstitialAd====");
                    ShowAdEnd();
                    IdiomSDKManager.loadInterstitialAd(null);
                }
            }
        }

        private void ShowAdEnd()
        {
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            Model.ResetData();
            MonoSingleton<BattleManager>.Instance.GameRestart();
        }

        public void RestartVideoEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (IdiomSDKManager.isVideoReady(true))
            {
                IdiomSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail, "", "");
            }
            else
            {
                // When no video is ready only a reload is requested and nothing restarts, so the
                // player has to tap again.
                IdiomSDKManager.reloadVideo();
            }
        }
        public void ShowVideoSuccess()
        {
            AllSDKManager.RewardReport("rewardSuccess", "revive");
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            MonoSingleton<BattleManager>.Instance.GameContinue();
        }
        public void ShowVideoFail()
        {
        }
        
        protected override void OnHide()
        {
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
