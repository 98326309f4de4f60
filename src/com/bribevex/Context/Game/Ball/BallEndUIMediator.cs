/*
 * Connects the end-of-game view's buttons to that view's handlers. On register it subscribes to
 * the view's click signal, then maps the Restart and RestartVideo listeners to RestartEvent and
 * RestartVideoEvent before the base registration runs. On remove it unsubscribes and drops the
 * map.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using System;
using System.Collections.Generic;

namespace com.bribevex.Context.Game.Ball
{
    public class BallEndUIMediator : BallBaseUIMediator
    {
        [Inject]
        public BallEndUIView View
        {
            get;set;
        }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            // The map is filled before base.OnRegister is called, so the base sees both entries
            // when it registers.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Restart,()=>{View.RestartEvent(); } },
                { View.RestartVideo,()=>{View.RestartVideoEvent(); } },
            };

            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();

            View.OnClickSignal.RemoveListener(OnClick);

            // Clearing the map after base.OnRemove releases the closures, which capture View.
            ViewEventTriggerActions = null;
        }


    }
}
