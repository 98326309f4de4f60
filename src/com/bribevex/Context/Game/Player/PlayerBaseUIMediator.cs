using strange.extensions.injector;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// Player 的UI中介者
    /// </summary>
    public abstract class PlayerBaseUIMediator : UIMediator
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
