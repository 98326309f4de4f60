using com.bribevex.Common;
using com.bribevex.SDK;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Player
{

    /// <summary>
    /// PlayerSignal管理器
    /// </summary>
    public class PlayerSignalManager : Singleton<PlayerSignalManager>
    {
        /// <summary>
        /// Command信号管理器
        /// </summary>
        public readonly CommandManager CommandSignalManager = new CommandManager();
        
        /// <summary>
        /// UI信号管理器
        /// </summary>
        public readonly ViewManager ViewSignalManager = new ViewManager();
        
        /// <summary>
        /// 网络服务器的信号管理者
        /// </summary>
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();

        /// <summary>
        /// Command信号管理器
        /// </summary>
        public class CommandManager
        {
        }

        /// <summary>
        /// UI信号管理器
        /// </summary>
        public class ViewManager
        {
        }

        /// <summary>
        /// 网络服务器的信号管理者
        /// </summary>
        public class ServiceManager
        {
        }
    }
}
