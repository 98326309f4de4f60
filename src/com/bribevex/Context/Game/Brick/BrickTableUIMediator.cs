/*
 * Mediator for the table picker panel. It wires the view's click signal to the inherited OnClick
 * and maps the view's buttons to view methods. Left and Right step the selection with wrap-around,
 * and UnLock marks the shown table as owned. StartBtn and Back both close the panel, with StartBtn
 * saving the choice first. Quit has no entry here; the view drives it as a swipe area.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickTableUIMediator : BrickBaseUIMediator
    {
        [Inject]
        public BrickTableUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.Left, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        View.FastBrowes(false);
                    }
                },
                { View.Right, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        View.FastBrowes(true);
                    }
                },
                { View.UnLock, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        View.UnLockEvent();
                    }
                },
                { View.StartBtn, () =>
                    {
                        // No sound is played here, because StartEvent and BackEvent both play it
                        // through the view's CloseUI.
                        View.StartEvent();
                    }
                },
                { View.Back, () =>
                    {
                        View.BackEvent();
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
