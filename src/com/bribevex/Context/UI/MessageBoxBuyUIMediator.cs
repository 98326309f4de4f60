/*
 * Mediator for the purchase confirmation box. It routes the view's click signal to OnClick and
 * maps the Quit listener to dispatching a close signal, without running either action from the
 * show parameters.
 */
using System;
using System.Collections.Generic;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    public class MessageBoxBuyUIMediator : UIBaseUIMediator
    {
        [Inject]
        public MessageBoxBuyUIView  View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                {
                    View.Quit, () =>
                    {
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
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
