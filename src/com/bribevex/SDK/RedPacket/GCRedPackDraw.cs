using System;
using com.bribevex.SDK.Http;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// 红包提现回复（redPackDraw）
    /// </summary>
    [Serializable]
    public class GCRedPackDraw : GCBase
    {
        /// <summary>
        /// 提现申请是否提交成功
        /// </summary>
        public bool success;

        /// <summary>
        /// 提现订单号
        /// </summary>
        public string orderId;

        /// <summary>
        /// 提现后的红包总金额（单位分）
        /// </summary>
        public int redPackTotal;
    }
}
