using strange.extensions.injector;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// Player命令处理IGSMessage消息基础类
    /// </summary>
    public abstract class PlayerBaseMessageHandleCommand : PlayerBaseCommand, IMessageHandleCommand
    {
        /// <summary>
        /// 消息内容
        /// </summary>
        [Inject]
        public object MessageContent { get; set; }
    }
}
