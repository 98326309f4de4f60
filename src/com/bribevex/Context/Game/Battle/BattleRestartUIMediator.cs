/*
 * Mediator for the restart dialog: it subscribes the inherited OnClick to the view's click signal
 * and maps each button listener to an action. Quit and Bg both play the button sound and close the
 * dialog by its UIName, while StartGame hands over to the view's RestartVideoEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using com.bribevex.ChannelSDK;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleRestartUIMediator : BattleBaseUIMediator
    {
        [Inject]
        public BattleRestartUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.Quit, delegate
                              {
                                  ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                                  UISignalManager.CloseUISignal.Dispatch(View.UIName);
                              }
                },
                { View.Bg, delegate { 
                                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                                        UISignalManager.CloseUISignal.Dispatch(View.UIName); 
                                    } 
                },
                { View.StartGame, delegate { 
                                                // No sound is played here because RestartVideoEvent
                                                // plays it itself.
                                                View.RestartVideoEvent();
                                           } 
                },
            };

            base.OnRegister();
        }

        public override void OnRemove()
        {
            // Undoes OnRegister: after the base cleanup it drops the click listener and clears the
            // action map.
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
