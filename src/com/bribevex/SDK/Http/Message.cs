namespace com.bribevex.SDK.Http
{
    /// <summary>
    /// 服务器回复的一条消息：消息类型（即请求的类型）和回复内容
    /// </summary>
    public class Message
    {
        /// <summary>
        /// 消息类型，与发送请求时的类型相同
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// 回复内容（服务器返回的消息体，UTF-8 的 JSON 文本）
        /// </summary>
        public byte[] Payload { get; private set; }

        public Message(string type, byte[] payload)
        {
            Type = type;
            Payload = payload ?? new byte[0];
        }
    }
}
