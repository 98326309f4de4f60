/*
 * Gives every mediator of this feature injected access to the shared model and signal manager.
 */
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public abstract class NewerRedCoinBaseUIMediator : UIMediator
    {
        [Inject]
        public NewerRedCoinModel Model { set; get; }

        [Inject]
        public NewerRedCoinSignalManager SignalManager { set; get; }

    }
}
