using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 微信提现回复（消息类型 juniorWeixinCash）
    /// </summary>
    [Serializable]
    public class GCWeChatCash : NewerRedCoinGCBase
    {
        /// <summary>
        /// 是否允许提现（不允许时为审核中）
        /// </summary>
        public bool permit;

        /// <summary>
        /// 提现是否成功
        /// </summary>
        public bool success;

        /// <summary>
        /// 提现金额（元）
        /// </summary>
        public float platformMoney;
    }
}
