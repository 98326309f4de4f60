/*
 * Gives every view of this feature the same injected model and signal manager as its mediator
 * base.
 */
using com.bribevex.Context.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public abstract class NewerRedCoinBaseUIView : UIView
    {
        [Inject]
        public NewerRedCoinModel Model { set; get; }

        [Inject]
        public NewerRedCoinSignalManager SignalManager { set; get; }
    }
}
