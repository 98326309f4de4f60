/*
 * Serializable record for the timed gold reward. coolDownTime derives the remaining wait from
 * lastReceiveTime plus a ten-minute cooldown, and canReceive turns true once that wait reaches
 * zero.
 */
using System;
using com.bribevex.Common;

namespace com.bribevex.Activity
{
    /// <summary>
    /// 定时金币的数据：当天领取的次数、上次领取时间；领取后冷却一段时间才能再领
    /// </summary>
    [Serializable]
    public class TimingGoldData
    {
        /// <summary>
        /// 两次领取之间的冷却时间（秒）
        /// </summary>
        private const long CoolDownSeconds = 10 * 60;

        /// <summary>
        /// 当天领取的次数（每天刷新）
        /// </summary>
        public int dailyCount;

        /// <summary>
        /// 上次领取的时间（毫秒）
        /// </summary>
        public long lastReceiveTime;

        /// <summary>
        /// 距离可以领取的剩余秒数，可领取时为0
        /// </summary>
        public long coolDownTime
        {
            get
            {
                // A zero or negative time means nothing has been claimed yet, so there is no wait.
                if (lastReceiveTime <= 0)
                {
                    return 0;
                }
                // lastReceiveTime is in milliseconds, so the 600-second cooldown is added as
                // 600000. A negative result, meaning the cooldown is over, is clamped to 0.
                var remain = ManagerMediator.SystemTimeManager.GetCurrentTimeToTargerTime(lastReceiveTime + CoolDownSeconds * 1000);
                return Math.Max(0, remain);
            }
        }

        /// <summary>
        /// 冷却是否已结束
        /// </summary>
        public bool canReceive
        {
            get { return coolDownTime <= 0; }
        }
    }
}
