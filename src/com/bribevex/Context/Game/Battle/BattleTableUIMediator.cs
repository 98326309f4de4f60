/*
 * Mediator for the table dialog: it subscribes the inherited OnClick to the view's click signal
 * and maps each button to a view method. Left and Right call FastBrowes with false and true,
 * UnLock calls UnLockEvent, StartBtn calls StartEvent and Back calls BackEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleTableUIMediator : BattleBaseUIMediator
    {
        [Inject]
        public BattleTableUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.Left, delegate { 
                                            // Left, Right and UnLock play the button sound here;
                                            // StartBtn and Back play none in this mediator.
                                            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                                            View.FastBrowes(false); 
                                       } 
                },
                { View.Right, delegate { 
                                            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                                            View.FastBrowes(true); 
                                       } 
                },
                { View.UnLock, delegate
                              {
                                  ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                                  View.UnLockEvent();
                              }
                },
                { View.StartBtn, delegate { 
                                            View.StartEvent();
                                           } 
                },
                { View.Back, delegate {
                                                View.BackEvent();
                                            } 
                },
            };

            base.OnRegister();
        }

        public override void OnRemove()
        {
            // Reverses OnRegister after the base cleanup: the click listener is removed and the
            // action map set to null.
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
