using strange.extensions.command.impl;
using strange.extensions.injector;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// Player命令的基础类
    /// </summary>
    public abstract class PlayerBaseCommand : CommandBase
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
        /// <summary>
        /// Service
        /// </summary>
        [Inject]
        public IGSService Service { get; set; }
    }

}
