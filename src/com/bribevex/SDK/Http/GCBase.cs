using System;

namespace com.bribevex.SDK.Http
{
    /// <summary>
    /// 服务器回复客户端的消息（GC）的基类，由回复的 JSON 经 JsonUtility 解析而来
    /// </summary>
    [Serializable]
    public class GCBase
    {
    }
}
