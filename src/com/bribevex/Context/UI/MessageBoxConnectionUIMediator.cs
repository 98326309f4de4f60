/*
 * Mediator for the connection message box that routes the view's click signal to OnClick while
 * registered, and unsubscribes and clears ViewEventTriggerActions on removal.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class MessageBoxConnectionUIMediator : UIBaseUIMediator
    {
        [Inject]
        public MessageBoxConnectionUIView  View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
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
