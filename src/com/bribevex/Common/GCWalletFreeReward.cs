using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 钱包免费领取钞票回复（消息类型 PAPER_MONEY_FREE）
    /// </summary>
    [Serializable]
    public class GCWalletFreeReward : NewerRedCoinGCBase
    {
        /// <summary>
        /// 本次领取的钞票
        /// </summary>
        public long paperMoneyFree;

        /// <summary>
        /// 领取后的钞票
        /// </summary>
        public long paperMoney;

        /// <summary>
        /// 钞票等级
        /// </summary>
        public int paperMoneyLevel;

        /// <summary>
        /// 免费领取次数
        /// </summary>
        public int paperMoneyFreeCount;

        /// <summary>
        /// 上次免费领取时间（毫秒时间戳）
        /// </summary>
        public long paperMoneyFreeTime;
    }
}
