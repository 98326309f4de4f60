/*
 * Base UI view for the game context that receives the GameSignalManager through injection.
 */
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game
{
    public abstract class GameBaseUIView : UIView
    {
        [Inject]
        public GameSignalManager SignalManager { get; set; }
    }
}
