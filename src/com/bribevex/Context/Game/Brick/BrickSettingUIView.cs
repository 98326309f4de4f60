/*
 * Settings panel view. On show it calls ShowNative with a fixed argument and sets the ZhenDong and
 * Music on/off markers from the stored flags, matching what the mediator sets after each toggle.
 * RestartVideoEvent resets the model and game, then finishes at once in debug builds, shows a
 * video when one is ready, or requests a reload otherwise. Only ShowVideoSuccess closes the panel.
 * OnHide calls Model.RestartCheckRedPackageTime and resets the native state.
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
    public class BrickSettingUIView : BrickBaseUIView
    {
        [AutoUIInject("Panel/close")]
        public EventTriggerListener Quit;
        
        [AutoUIInject("Bg")]
        public EventTriggerListener Bg;
        
        [AutoUIInject("Panel/ZhenDong")]
        public EventTriggerListener ZhenDong;
        
        [AutoUIInject("Panel/ZhenDong/Open")]
        public GameObject ZhenDongOpen;
        
        [AutoUIInject("Panel/ZhenDong/Close")]
        public GameObject ZhenDongClose;
        
        [AutoUIInject("Panel/Music")]
        public EventTriggerListener Music;
        
        [AutoUIInject("Panel/Music/Close")]
        public GameObject MusicClose;
        
        [AutoUIInject("Panel/Music/Open")]
        public GameObject MusicOpen;
        
        [AutoUIInject("Panel/Line/Player")]
        public EventTriggerListener Player;
        
        [AutoUIInject("Panel/Line/Private")]
        public EventTriggerListener Private;
        
        [AutoUIInject("Panel/Restart")]
        public EventTriggerListener Restart;
        /// <summary>
        /// Target of OpenUrl, shared by the Player and Private buttons.
        /// </summary>
        private string _url = "http://cdn.example/notice/notice.html";

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Model.ShowNative(-120);
            
            GameObjectHelper.SetActiveSilent(MusicClose, !ManagerMediator.BrickGameRecord.System.IsSoundEffectOn);
            GameObjectHelper.SetActiveSilent(MusicOpen, ManagerMediator.BrickGameRecord.System.IsSoundEffectOn);
            
            GameObjectHelper.SetActiveSilent(ZhenDongClose, !ManagerMediator.BrickGameRecord.System.IsShakeEffectOn);
            GameObjectHelper.SetActiveSilent(ZhenDongOpen, ManagerMediator.BrickGameRecord.System.IsShakeEffectOn);
            
        }

        protected override void OnHide()
        {
            base.OnHide();
            Model.RestartCheckRedPackageTime();
            // IsNeedShowNative is cleared on every hide. The native is cleaned and reloaded only
            // when isShowNative reports one showing.
            Model.IsNeedShowNative = false;
            if (IdiomSDKManager.isShowNative)
            {
                IdiomSDKManager.cleanNative();
                IdiomSDKManager.loadNative();
            }
        }
        
        public void RestartVideoEvent()
        {
            // The model reset and GameRestart happen before the video branch, so they apply
            // whether the video plays, is not ready or fails.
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
            // Reached only after the video reports success, or directly in debug builds.
            AllSDKManager.RewardReport("rewardSuccess", "refresh");
        }

        public void ShowVideoFail()
        {
        
        }

        public void OpenUrl()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Application.OpenURL(_url);
        }
    }
}
