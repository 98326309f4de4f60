using strange.extensions.command.impl;
using strange.extensions.injector;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    /// <summary>
    /// NewerRedCoin命令的基础类
    /// </summary>
    public abstract class NewerRedCoinBaseCommand : CommandBase
    {
        /// <summary>
        /// Model
        /// </summary>
        [Inject]
        public NewerRedCoinModel Model { get; set; }
        /// <summary>
        /// SignalManager
        /// </summary>
        [Inject]
        public NewerRedCoinSignalManager SignalManager { get; set; }
        /// <summary>
        /// Service
        /// </summary>
        [Inject]
        public IGSService Service { get; set; }
    }

}
