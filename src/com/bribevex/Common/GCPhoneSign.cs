using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 手机每日签到回复（消息类型 PHONE_SIGN）
    /// </summary>
    [Serializable]
    public class GCPhoneSign : NewerRedCoinGCBase
    {
        /// <summary>
        /// 签到后的天数
        /// </summary>
        public int phoneSignDay;

        /// <summary>
        /// 签到时间（毫秒时间戳）
        /// </summary>
        public long phoneSignMs;

        /// <summary>
        /// 签到后的手机碎片
        /// </summary>
        public int phoneChip;

        /// <summary>
        /// 签到后的红包碎片
        /// </summary>
        public int redChip;
    }
}
