/*
 * Shared bases that give every UI mediator an injected UIModel and UISignalManager, and every UI
 * view an injected UISignalManager.
 */
using com.bribevex.SDK;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.UI
{
    public abstract class UIBaseUIMediator : UIMediator
    {
        [Inject]
        public UIModel Model { get; set; }

        [Inject]
        public UISignalManager SignalManager { get; set; }
    }

    public abstract class UIBaseUIView : UIView
    {
        [Inject]
        public UISignalManager SignalManager { get; set; }
    }
}
