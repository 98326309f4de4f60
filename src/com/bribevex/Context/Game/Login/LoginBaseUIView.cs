using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Login
{
    /// <summary>
    /// 登录基础界面视图类
    /// 负责界面创建界面
    /// 创建之后Mediator会被创建
    /// </summary>
    public abstract class LoginBaseUIView : UIView
    {
        #region Inject properties

        /// <summary>
        /// 信号定义
        /// </summary>
        [Inject]
        public LoginSignalManager SignalManager { get; set; }

        #endregion

    }
}
