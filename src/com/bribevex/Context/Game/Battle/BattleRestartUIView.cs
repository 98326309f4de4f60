/*
 * Restart dialog view. On show it calls Model.ShowNative and resets a flowing-light texture; each
 * frame it scrolls that texture and reveals the Start button once the texture has moved far
 * enough. RestartVideoEvent restarts the battle and then tries to show a rewarded video, and a
 * successful video, or any debug build, closes the dialog and reports the reward. Hiding restarts
 * the red package timer check and reloads shown native content.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using com.bribevex.ChannelSDK;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleRestartUIView : BattleBaseUIView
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

            this.Model.ShowNative(-360);

            // Sets the horizontal offset of _FlowlightTex back to 0, keeping y, so the sweep in
            // Update starts from the same place on every show.
            Vector2 xy = UIFX.material.GetTextureOffset("_FlowlightTex");

            UIFX.material.SetTextureOffset("_FlowlightTex", new Vector2(0, xy.y));
        }

        private void Update()
        {
            if (UIFX_Collect.activeSelf)
            {
                Vector2 xy = UIFX.material.GetTextureOffset("_FlowlightTex");

                // Moves the offset 0.04 per frame. The check below reads the value from before
                // this step, so starting at 0 it first reads -1.12 on roughly the 29th frame, and
                // that turns StartGame on; this method never turns it off.
                UIFX.material.SetTextureOffset("_FlowlightTex", new Vector2(xy.x - 0.04f, xy.y));


                if(xy.x <= -1.1f && StartGame.gameObject.activeSelf == false)
                {
                    StartGame.gameObject.SetActiveSilent(true);
                }
            }
        }

        public void RestartVideoEvent()
        {
            // The model is reset and the game restarted before any video, so the restart stands
            // even when no video is ready and only reloadVideo is called.
            Model.ResetData();
            MonoSingleton<BattleManager>.Instance.GameRestart();
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (UnityEngine.Debug.isDebugBuild)
            {
                ShowVideoSuccess();
            }
            else
            {
                if (IdiomSDKManager.isVideoReady(true))
                {
                    IdiomSDKManager.ShowVideo(delegate { ShowVideoSuccess(); }, delegate { ShowVideoFail(); }, "", "");
                }
                else
                {
                    IdiomSDKManager.reloadVideo();
                }
            }
        }

        public void ShowVideoSuccess()
        {
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            AllSDKManager.RewardReport("rewardSuccess","refresh");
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
