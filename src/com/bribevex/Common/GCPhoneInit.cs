using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 手机碎片活动初始化回复（消息类型 PHONE_INIT）
    /// </summary>
    [Serializable]
    public class GCPhoneInit : NewerRedCoinGCBase
    {
        /// <summary>
        /// 手机每日签到的天数
        /// </summary>
        public int phoneSignDay;

        /// <summary>
        /// 上次签到时间（毫秒时间戳）
        /// </summary>
        public long phoneSignMs;

        /// <summary>
        /// 手机碎片
        /// </summary>
        public int phoneChip;

        /// <summary>
        /// 红包碎片
        /// </summary>
        public int redChip;

        /// <summary>
        /// 今天已抽奖的次数
        /// </summary>
        public int phoneDrawCount;
    }
}
