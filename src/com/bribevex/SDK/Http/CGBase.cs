namespace com.bribevex.SDK.Http
{
    /// <summary>
    /// 客户端发往服务器的消息（CG）的基类
    /// 子类的公有字段就是消息体（JsonUtility 序列化），子类的 SendMessage 先调用本类的 SendMessage，再交给 NetworkManager 发送到自己的地址
    /// </summary>
    public abstract class CGBase
    {
        /// <summary>
        /// 发送前的公共处理：确保网络层已初始化（主线程派发器已创建）
        /// </summary>
        /// <param name="timeout">超时（毫秒）</param>
        public void SendMessage(int timeout = 5000)
        {
            NetworkManager.Init();
        }
    }
}
