/*
 * Mediator that subscribes OnClick to the view's click signal and maps the view's Quit trigger to
 * a close signal carrying the view's UIName, then undoes both in OnRemove.
 */
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.UI
{
    public class MessageTextBoxUIMediator : UIBaseUIMediator
    {
        [Inject]
        public MessageTextBoxUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            // Filled before base.OnRegister runs, and cleared only after base.OnRemove has run.
            ViewEventTriggerActions = new System.Collections.Generic.Dictionary<EventTriggerListener, System.Action>()
            {
                {View.Quit, () => UISignalManager.CloseUISignal.Dispatch(View.UIName)}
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
