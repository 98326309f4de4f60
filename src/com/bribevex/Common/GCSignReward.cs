using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 签到奖励回复（消息类型 SIGN_REWARD）
    /// </summary>
    [Serializable]
    public class GCSignReward : NewerRedCoinGCBase
    {
        /// <summary>
        /// 本次奖励的红包币
        /// </summary>
        public long reward;

        /// <summary>
        /// 奖励后的红包币
        /// </summary>
        public long redPackCoin;
    }
}
