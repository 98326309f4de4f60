/*
 * Connects the paper-coin panel's view to its mediator. Registration subscribes the click signal
 * and maps the close button to CloseEvent and the claim button to RecBtnEvent. Removal runs the
 * base cleanup first, then unsubscribes and drops the map.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class GetPaperCoinUIMediator : NewerRedCoinBaseUIMediator
    {
        [Inject]
        public GetPaperCoinUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
               { View.CloseBtn,()=>View.CloseEvent()},
               { View.RecBtn,View.RecBtnEvent},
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
