/*
 * Mediator for MessageBox1UIView that routes the view's click signal to the base OnClick handler
 * while registered. On removal it unsubscribes and clears ViewEventTriggerActions, which this
 * class never sets.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
namespace com.bribevex.Context.UI
{
    public class MessageBox1UIMediator : UIBaseUIMediator
    {
        [Inject]
        public MessageBox1UIView  View { get; set; }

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
