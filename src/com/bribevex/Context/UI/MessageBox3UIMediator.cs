/*
 * Mediator for the single-confirm message box. Besides routing the view's click signal to OnClick,
 * it maps the Cancel listener to playing the close sound and then dispatching a close signal with
 * the view's UI name.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.UI
{
    public class MessageBox3UIMediator : UIBaseUIMediator
    {
        [Inject]
        public MessageBox3UIView  View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // The view binds no action to Cancel from the show parameters, so closing is handled
            // by this table instead.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                {
                    View.Cancel, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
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
