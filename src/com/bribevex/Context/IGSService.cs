namespace com.bribevex.Context
{
    /// <summary>
    /// 与游戏服务器通讯的服务，各上下文的命令注入使用
    /// </summary>
    public interface IGSService
    {
    }

    /// <summary>
    /// 处理服务器消息的命令
    /// </summary>
    public interface IMessageHandleCommand
    {
    }
}
