using com.bribevex.Common;

namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// 所有跑马灯消息处理基类
    /// </summary>
    public abstract class GuangBoBaseMessageHandleCommand : GuangBoBaseCommand, IMessageHandleCommand
    {
        /// <summary>
        /// 消息内容
        /// </summary>
        [Inject]
        public object MessageContent { get; set; }
    }
}
