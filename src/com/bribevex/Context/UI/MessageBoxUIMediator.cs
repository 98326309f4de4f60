/*
 * Mediator for MessageBoxUIView that maps LeftButton and RightButton to the view's matching click
 * actions, then closes the view by name. It also routes the click signal to OnClick, and clears
 * the table on removal.
 */
using System;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class MessageBoxUIMediator : UIBaseUIMediator
    {
        [Inject]
        public MessageBoxUIView          View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new System.Collections.Generic.Dictionary<EventTriggerListener, System.Action>()
            {
                {
                    View.LeftButton, () =>
                    {
                        // The null-conditional call means a button with no action set still closes
                        // the box; when an action is set, it runs before the close signal is
                        // dispatched.
                        View.LeftButtonClickAction?.Invoke();
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                },
                {
                    View.RightButton, () =>
                    {
                        View.RightButtonClickAction?.Invoke();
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
