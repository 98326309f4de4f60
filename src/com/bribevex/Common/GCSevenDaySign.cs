using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 签到回复（消息类型 SIGN）
    /// </summary>
    [Serializable]
    public class GCSevenDaySign : NewerRedCoinGCBase
    {
        /// <summary>
        /// 已签到天数
        /// </summary>
        public int signDays;
    }
}
