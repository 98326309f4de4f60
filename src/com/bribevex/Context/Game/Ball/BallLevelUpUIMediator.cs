/*
 * Connects the level-up panel's buttons. ContinueGame and the background Quit listener both run
 * ContinueEvent, so dismissing the panel either way advances the game the same way. On remove it
 * also clears the inherited array action map.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using System;
using System.Collections.Generic;

namespace com.bribevex.Context.Game.Ball
{
    public class BallLevelUpUIMediator : BallBaseUIMediator
    {
        [Inject]
        public BallLevelUpUIView View
        {
            get; set;
        }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            // Quit is bound to the "Bg" object in the view, so a tap outside the panel counts as
            // Continue.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.ContinueGame,()=>{ View.ContinueEvent(); } },
                { View.Quit,()=>{ View.ContinueEvent(); } },
            };

            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();

            View.OnClickSignal.RemoveListener(OnClick);

            ViewEventTriggerActions = null;
            ArrayViewEventTriggerActions = null;
        }
    }
}
