namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 界面动态特效（提示、气泡、引导等临时弹出的界面预设）的控制接口
    /// </summary>
    public interface IUIDynamicEffectController
    {
        /// <summary>
        /// 是否还在（打开后未销毁）
        /// </summary>
        bool Active { get; }

        /// <summary>
        /// 销毁特效实例
        /// </summary>
        void Destroy();
    }
}
