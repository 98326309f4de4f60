using System;

namespace com.bribevex.Activity
{
    /// <summary>
    /// 看视频领红包的数据：当天领取的次数、上次领取时间
    /// </summary>
    [Serializable]
    public class VideoRedPacketData
    {
        /// <summary>
        /// 当天领取的次数（每天刷新）
        /// </summary>
        public int dailyCount;

        /// <summary>
        /// 上次领取的时间（毫秒）
        /// </summary>
        public long lastClaimTime;
    }
}
