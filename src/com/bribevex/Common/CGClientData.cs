namespace com.bribevex.Common
{
    /// <summary>
    /// 保存客户端数据（JSON 文本），登录时在 data.clientData 中返回（消息类型 CLIENT_DATA）
    /// </summary>
    public class CGClientData : NewerRedCoinCGBase
    {
        /// <summary>
        /// 客户端数据，JSON 文本
        /// </summary>
        public string data;

        public CGClientData(string _data) : base(NewerRedCoinMessageType.ClientData)
        {
            this.data = _data;
        }
    }
}
