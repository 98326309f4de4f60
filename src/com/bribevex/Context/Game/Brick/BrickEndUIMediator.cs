/*
 * Wires the end-of-game view to click handling: on registration it listens to the view's click
 * signal and maps the Restart and RestartVideo buttons to the view's handlers, and on removal it
 * undoes both after base.OnRemove.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickEndUIMediator : BrickBaseUIMediator
    {
        [Inject]
        public BrickEndUIView View { get; set; }

        public override void OnRegister()
        {

            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<SDK.UI.EventTriggerListener, System.Action>
            {
                {View.Restart, () => View.RestartEvent()},
                {View.RestartVideo, () => View.RestartVideoEvent()}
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
