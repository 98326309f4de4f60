/*
 * Mediator for the injected NewerAwardRecordUIView. On register it subscribes the OnClick handler
 * to the view's click signal, and on remove it unsubscribes it.
 */
using com.bribevex.Context.Game.Activity;

namespace com.bribevex.Activity
{
    /// <summary>
    /// 新人奖励红包记录界面的 Mediator
    /// </summary>
    public class NewerAwardRecordUIMediator : ActivityBaseUIMediator
    {
        [Inject]
        public NewerAwardRecordUIView View { get; set; }

        public override void OnRegister()
        {
            // The listener is added before base registration and removed after base removal, so
            // the two orders mirror each other.
            View.OnClickSignal.AddListener(OnClick);
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
        }
    }
}
