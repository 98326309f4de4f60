using com.bribevex.Common;

namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// 跑马灯基类
    /// </summary>
    public abstract class GuangBoBaseCommand : CommandBase
    {
        #region Injection Properties

        /// <summary>
        /// Model
        /// </summary>
        [Inject]
        public GuangBoModel Model { get; set; }

        /// <summary>
        /// 信号集合
        /// </summary>
        [Inject]
        public GuangBoSignalManager SignalManager { get; set; }

        /// <summary>    
        /// Service
        /// </summary>
        [Inject]
        public IGSService Service { get; set; }

        #endregion
    }
}
