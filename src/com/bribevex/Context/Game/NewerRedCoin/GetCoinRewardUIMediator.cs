/*
 * Connects the coin reward panel's view to its mediator. On registration it subscribes the view's
 * click signal and maps the close button's trigger to the view's CloseEvent. On removal it undoes
 * both after the base class has run its own cleanup.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context;
using com.bribevex.Context.UI;
using com.bribevex.ChannelSDK;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class GetCoinRewardUIMediator : NewerRedCoinBaseUIMediator
    {
        [Inject]
        public GetCoinRewardUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.CloseBtn,()=>View.CloseEvent()},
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
