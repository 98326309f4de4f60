/*
 * Connects the guide overlay view to its mediator. ClickEvent is reached two ways: through the
 * trigger map when the Click area is tapped, and through GuideClickEventSignal when that signal is
 * dispatched elsewhere. OnRemove takes both subscriptions away, so a removed view no longer reacts
 * to the signal.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class GuideUIMediator : NewerRedCoinBaseUIMediator
    {
        [Inject]
        public GuideUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            SignalManager.ViewSignalManager.GuideClickEventSignal.AddListener(View.ClickEvent);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
               { View.Click,()=>View.ClickEvent()},
            };

            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            SignalManager.ViewSignalManager.GuideClickEventSignal.RemoveListener(View.ClickEvent);
            ViewEventTriggerActions = null;
        }
    }
}
