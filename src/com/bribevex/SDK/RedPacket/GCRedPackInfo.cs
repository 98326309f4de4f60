using System;
using com.bribevex.SDK.Http;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// 红包信息回复（redPackInfo）
    /// </summary>
    [Serializable]
    public class GCRedPackInfo : GCBase
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public string id;

        /// <summary>
        /// 是否存在待领取的红包
        /// </summary>
        public bool redPackExist;

        /// <summary>
        /// 红包总金额（单位分）
        /// </summary>
        public int redPackTotal;
    }
}
