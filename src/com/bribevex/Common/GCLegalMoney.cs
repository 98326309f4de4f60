using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 零花钱回复（消息类型 LEGAL_MONEY）
    /// </summary>
    [Serializable]
    public class GCLegalMoney : NewerRedCoinGCBase
    {
        /// <summary>
        /// 零花钱（单位分）
        /// </summary>
        public long legalMoney;
    }
}
