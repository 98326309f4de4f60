/*
 * Mediator for the injected NewerAwardUIView. It connects the view's click signal to OnClick on
 * register and disconnects it on remove.
 */
using com.bribevex.Context.Game.Activity;

namespace com.bribevex.Activity
{
    /// <summary>
    /// 新人奖励主界面的 Mediator
    /// </summary>
    public class NewerAwardUIMediator : ActivityBaseUIMediator
    {
        [Inject]
        public NewerAwardUIView View { get; set; }

        public override void OnRegister()
        {
            // The subscription wraps the base lifecycle: it is added before base.OnRegister and
            // removed after base.OnRemove.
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
