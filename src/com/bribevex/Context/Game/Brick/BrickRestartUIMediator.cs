/*
 * Mediator for the restart panel. It hooks the view's click signal to the inherited OnClick and
 * maps each view listener to an action. Quit and Bg play the button sound and close the panel by
 * its UIName. StartGame hands off to the view's RestartVideoEvent, which plays its own sound.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickRestartUIMediator : BrickBaseUIMediator
    {
        [Inject]
        public BrickRestartUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            
            // The collection initializer adds each entry through Add, so each listener must be a
            // distinct instance or building the map throws.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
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
