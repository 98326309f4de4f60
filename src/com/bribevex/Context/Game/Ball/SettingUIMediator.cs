/*
 * Settings panel for vibration, sound effects and two web links. The mediator binds both buttons
 * of each on/off pair to one toggle action, and only one button of each pair is visible at a time.
 * When shown, the view reads the stored flags from the system record. Each toggle inverts its
 * flag, saves the system record, then shows the matching button. The two link buttons open fixed
 * web pages through Application.OpenURL.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using strange.extensions.context.api;

namespace com.bribevex.Context.Game.Ball
{
    public class SettingUIMediator : BallBaseUIMediator
    {
        [Inject] public SettingUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // The close button plays the click sound and asks the UI manager to close this view by
            // its UIName.
            ViewEventTriggerActions = new()
            {
                {
                    View.Quit, ()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                },
                {
                    View.ShakeOn, ()=>
                    {
                        View.ShakeEvent();
                    }
                },
                {
                    View.ShakeOff, ()=>
                    {
                        View.ShakeEvent();
                    }
                },
                {
                    View.MusicOn, ()=>
                    {
                        View.MusicEvent();
                    }
                },
                {
                    View.MusicOff, ()=>
                    {
                        View.MusicEvent();
                    }
                },
                {
                    View.Player, ()=>
                    {
                        View.OpenServiceUrl();
                    }
                },
                {
                    View.Private, ()=>
                    {
                        View.OpenPrivateUrl();
                    }
                },
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }

    public class SettingUIView: BallBaseUIView
    {
        [AutoUIInject("Close")]
        public EventTriggerListener Quit;
        [AutoUIInject("Panel/Shake/On")]
        public EventTriggerListener ShakeOn;
        [AutoUIInject("Panel/Shake/Off")]
        public EventTriggerListener ShakeOff;
        [AutoUIInject("Panel/Music/On")]
        public EventTriggerListener MusicOn;
        [AutoUIInject("Panel/Music/Off")]
        public EventTriggerListener MusicOff;
        [AutoUIInject("Panel/Line/Player")]
        public EventTriggerListener Player;
        [AutoUIInject("Panel/Line/Private")]
        public EventTriggerListener Private;

        string _url = "http://cdn.studio.example/notice/notice.html";

        readonly string _privateurl = "https://cdn.studio.example/notice/private.html";
        readonly string _serviceurl = "https://cdn.studio.example/notice/service.html";

        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            SetMusic();
            SetShake();
        }

        /// <summary>
        /// Shows the On button when sound effects are enabled and the Off button otherwise, so
        /// exactly one of the pair is active.
        /// </summary>
        void SetMusic()
        {
            var value = ManagerMediator.GameRecord.System.IsSoundEffectOn;
            GameObjectHelper.SetActiveSilent(MusicOn.gameObject, value);
            GameObjectHelper.SetActiveSilent(MusicOff.gameObject, !value);
        }

        void SetShake()
        {
            var value = ManagerMediator.GameRecord.System.IsShakeEffectOn;
            GameObjectHelper.SetActiveSilent(ShakeOn.gameObject, value);
            GameObjectHelper.SetActiveSilent(ShakeOff.gameObject, !value);
        }


        public void ShakeEvent ()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // The flag is flipped in the in-memory record and written out with SaveSystem.
            // SetShake then reads it back and swaps the visible button.
            ManagerMediator.GameRecord.System.IsShakeEffectOn = !ManagerMediator.GameRecord.System.IsShakeEffectOn;
            ManagerMediator.GameRecord.SaveSystem();
            SetShake();
        }

        public void MusicEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Same flip, save and redraw order as ShakeEvent, applied to the sound effect flag.
            ManagerMediator.GameRecord.System.IsSoundEffectOn = !ManagerMediator.GameRecord.System.IsSoundEffectOn;
            ManagerMediator.GameRecord.SaveSystem();
            SetMusic();
        }

        public void OpenPrivateUrl()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            UnityEngine.Debug.LogError("url clicked");
            // Hands the privacy page link to the platform, which opens it outside the game.
            UnityEngine.Application.OpenURL(_privateurl);
        }

        public void OpenServiceUrl()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            UnityEngine.Debug.LogError("url clicked");
            UnityEngine.Application.OpenURL(_serviceurl);
        }
    }
}
