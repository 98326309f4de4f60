/*
 * Settings dialog view. On show it calls Model.ShowNative and sets the Music and ZhenDong markers
 * from ManagerMediator.GameRecord.System, so they match the saved flags that the mediator toggles.
 * It also holds the restart-by-video flow, which resets the model and restarts the battle before
 * any video is tried, and the link opener used by Player and Private. Hiding restarts the red
 * package timer check, clears IsNeedShowNative and, when IdiomSDKManager.isShowNative is set,
 * cleans and reloads the native content.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.SDK.RedPacket;
using com.bribevex.Context.UI;
using com.bribevex.ChannelSDK;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleSettingUIView : BattleBaseUIView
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

        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            this.Model.ShowNative(-120);

            // Each pair is exclusive: Close shows when the flag is false, and Open shows when it
            // is true.
            MusicClose.SetActiveSilent(!ManagerMediator.GameRecord.System.IsSoundEffectOn);
            MusicOpen.SetActiveSilent(ManagerMediator.GameRecord.System.IsSoundEffectOn);
            ZhenDongClose.SetActiveSilent(!ManagerMediator.GameRecord.System.IsShakeEffectOn);
            ZhenDongOpen.SetActiveSilent(ManagerMediator.GameRecord.System.IsShakeEffectOn);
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

        public void RestartVideoEvent()
        {
            Model.ResetData();
            MonoSingleton<BattleManager>.Instance.GameRestart();
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Debug builds skip the video and count as success. Other builds show it only when
            // isVideoReady(true) reports ready; otherwise they call reloadVideo, and the dialog is
            // not closed by this path.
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
            // Closes this dialog by its UIName and reports the reward with "rewardSuccess" and
            // "refresh".
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            AllSDKManager.RewardReport("rewardSuccess", "refresh");
        }

        public void ShowVideoFail() {}

        /// <summary>
        /// Fixed address shared by both link buttons through OpenUrl.
        /// </summary>
        private string _url = "http://cdn.gamenotice.example/notice/notice.html";

        public void OpenUrl()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Application.OpenURL(_url);
        }
    }
}
