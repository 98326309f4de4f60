/*
 * Mediates the restart panel. On registration it subscribes the view's click signal and maps the
 * Quit, Bg and StartGame listeners to actions, and on removal it undoes both. Quit and background
 * taps close the panel, while the start button hands off to the view's video flow.
 */
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using com.bribevex.ChannelSDK;

namespace com.bribevex.Context.Game.Ball
{
    public class BallRestartUIMediator : BallBaseUIMediator
    {
        [Inject]
        public BallRestartUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            // Filled before base.OnRegister runs, and cleared to null in OnRemove after
            // base.OnRemove.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>()
            {
                { View.Quit, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                },

                { View.Bg, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                },

                { View.StartGame, () =>
                    {
                        // No button sound here, because RestartVideoEvent plays it itself.
                        View.RestartVideoEvent();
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
}
