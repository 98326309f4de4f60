/*
 * Mediator for MessageBox2UIView that routes the view's click signal to OnClick while registered,
 * and unsubscribes and clears ViewEventTriggerActions on removal.
 */
using com.bribevex.Common;
using DG.Tweening;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    public class MessageBox2UIMediator : UIBaseUIMediator
    {
        [Inject]
        public MessageBox2UIView  View { get; set; }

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
