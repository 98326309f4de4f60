using System;
using com.bribevex.SDK.Http;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// 提现记录回复（redPackDrawRecord）：最近一次提现
    /// </summary>
    [Serializable]
    public class GCRedPackDrawRecord : GCBase
    {
        /// <summary>
        /// 是否有提现记录
        /// </summary>
        public bool recordExist;

        /// <summary>
        /// 提现时间（毫秒时间戳）
        /// </summary>
        public long createTime;

        /// <summary>
        /// 提现金额
        /// </summary>
        public int amount;

        /// <summary>
        /// 提现订单号
        /// </summary>
        public string orderId;

        /// <summary>
        /// 是否已审核完成
        /// </summary>
        public bool completed;
    }
}
