using com.bribevex.Common;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Login
{
    /// <summary>
    /// Singleton holding all login signals. The three managers are readonly fields created with the
    /// instance, so each Signal object stays the same for the life of that instance. Listeners and
    /// command bindings attach to these exact objects, and a replaced manager would leave them
    /// bound to an old signal. ServiceManager declares no signals yet.
    /// </summary>
    public class LoginSignalManager : Singleton<LoginSignalManager>
    {
        /// <summary>
        /// Command Signal
        /// </summary>
        public readonly CommandManager CommandSignalManager = new CommandManager();

        /// <summary>
        /// View Signal
        /// </summary>
        public readonly ViewManager ViewSignalManager = new ViewManager();

        /// <summary>
        /// Service Signal
        /// </summary>
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();

        /// <summary>   
        /// 命令信号管理器
        /// </summary>
        public class CommandManager
        {
            /// <summary>
            /// 帐号登录 (点击登录)
            /// </summary>
            public readonly Signal<bool> LoginEnterSignal = new Signal<bool>();

            /// <summary>
            /// 创建人物
            /// </summary>
            public readonly Signal<int, string> CreateHumanSignal = new Signal<int, string>();

            /// <summary>
            /// Carries no arguments, so any data the message box needs must come from elsewhere,
            /// such as the injected model.
            /// </summary>
            public readonly Signal ShowReloginMessageBoxSignal = new Signal();

            /// <summary>
            /// 重新登录
            /// </summary>
            public readonly Signal ReloginSignal = new Signal();

            /// <summary>
            /// 登录界面退出游戏
            /// </summary>
            public readonly Signal LoginQuitGameSignal = new Signal();

            /// <summary>
            /// 展示坦克
            /// </summary>
            public readonly Signal<bool> ShowTankInLoginSignal = new Signal<bool>();

        }

        /// <summary>
        /// 界面刷新信号管理器
        /// </summary>
        public class ViewManager
        {
            /// <summary>
            /// 选服界面重新刷新选服信息
            /// </summary>
            public readonly Signal<int> LoginRefreshChooseServerSignal = new Signal<int>();

            /// <summary>
            /// Listeners must accept one bool, and every Dispatch must supply it, or it will not
            /// compile against this field.
            /// </summary>
            public readonly Signal<bool> LoginShowServerInfoSignal = new Signal<bool>();

            /// <summary>
            /// 展示隐藏游客登录按钮 和1月1号更新逻辑走
            /// </summary>
            public readonly Signal LoginYYBSignal = new Signal();
            /// <summary>
            /// 这个目的是为了1月1号BBG更新等待可以进游戏， 用于展示进入游戏
            /// </summary>
            public readonly Signal<bool> LoginJintTouState = new Signal<bool>();

            /// <summary>
            /// 这个目的是为了更新界面样式所用
            /// </summary>
            public readonly Signal LoginSetUIState = new Signal();

            /// <summary>
            /// 显示选人等待图片
            /// </summary>
            public readonly Signal LoginChoseHumanWaitSignal = new Signal();
        }

        /// <summary>
        /// 服务信号管理器
        /// </summary>
        public class ServiceManager
        {
        }
    }
}
