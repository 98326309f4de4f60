using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 打卡回复（消息类型 CLOCK_IN）
    /// </summary>
    [Serializable]
    public class GCClockIn : NewerRedCoinGCBase
    {
        /// <summary>
        /// 累计打卡天数
        /// </summary>
        public int clockInCount;

        /// <summary>
        /// 今天的打卡状态
        /// </summary>
        public int clockInStatus;
    }
}
