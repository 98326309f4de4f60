using com.bribevex.Context.UI;
using strange.extensions.injector;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// PlayerUIView的基础类
    /// </summary>
    public abstract class PlayerBaseUIView : UIView
    {
        /// <summary>
        /// Model
        /// </summary>
        [Inject]
        public PlayerModel Model { get; set; }
        
        /// <summary>
        /// SignalManager
        /// </summary>
        [Inject]
        public PlayerSignalManager SignalManager { get; set; }
    }
}
