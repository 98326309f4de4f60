using System;

namespace com.bribevex.Activity
{
    /// <summary>
    /// 我的红包（快速提现）的签到数据：累计签到天数、上次签到时间、当天抽取提现机会的次数
    /// </summary>
    [Serializable]
    public class RedPacketSignData
    {
        /// <summary>
        /// 累计签到的天数
        /// </summary>
        public int signCount;

        /// <summary>
        /// 上次签到的时间（毫秒）
        /// </summary>
        public long lastSignTime;

        /// <summary>
        /// 当天抽取提现机会的次数（每天刷新）
        /// </summary>
        public int signLuckCount;

        /// <summary>
        /// 上次抽取提现机会的时间（毫秒）
        /// </summary>
        public long signLuckTime;
    }
}
