/*
 * Mediator for the injected ServerGiftUIView. It connects the view's click signal to OnClick on
 * register and disconnects it on remove.
 */
using com.bribevex.Context.Game.Activity;

namespace com.bribevex.Activity
{
    /// <summary>
    /// 开服豪礼（服务器赠送奖励）界面的 Mediator
    /// </summary>
    public class ServerGiftUIMediator : ActivityBaseUIMediator
    {
        [Inject]
        public ServerGiftUIView View { get; set; }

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
