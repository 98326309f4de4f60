using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Login
{
    /// <summary>
    /// 各登录界面的Mediator基类
    /// </summary>
    public abstract class LoginBaseUIMediator : UIMediator
    {
        /// <summary>
        /// 模型
        /// </summary>
        [Inject]
        public LoginModel Model { get; set; }

        /// <summary>
        /// 信号定义
        /// </summary>
        [Inject]
        public LoginSignalManager SignalManager { get; set; }
    }
}
