/*
 * Connects the red-coin panel's view to its mediator. Registration maps the single-claim,
 * triple-claim and close buttons to RecRedEvent, ThreeRecRedEvent and CloseEvent, after
 * subscribing the click signal. Removal runs the base cleanup first, then undoes both.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class GetRedCoinUIMediator : NewerRedCoinBaseUIMediator
    {
        [Inject]
        public GetRedCoinUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.RecBtn, ()=> { View.RecRedEvent(); }},
                { View.ThreeRecBtn,View.ThreeRecRedEvent},
                { View.CloseBtn,View.CloseEvent},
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
