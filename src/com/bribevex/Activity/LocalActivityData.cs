/*
 * Serializable container for the per-feature activity records; the constructor fills in every
 * section. RefreshDaily checks each feature's last-use timestamp against today through
 * SystemTimeManager. It zeroes the daily counter of any feature not used today, then recomputes
 * the server-gift day number from its creation time.
 */
using System;
using com.bribevex.Common;

namespace com.bribevex.Activity
{
    /// <summary>
    /// 本地保存的活动数据
    /// </summary>
    [Serializable]
    public class LocalActivityData
    {
        /// <summary>
        /// 快速提现的签到
        /// </summary>
        public RedPacketSignData redPacketSignData;

        /// <summary>
        /// 开服豪礼
        /// </summary>
        public ServerGiftState serverGiftState;

        /// <summary>
        /// 看视频领红包
        /// </summary>
        public VideoRedPacketData videoRedPacketData;

        /// <summary>
        /// 等级红包
        /// </summary>
        public LevelRedPacketData levelRedPacketData;

        /// <summary>
        /// 定时金币
        /// </summary>
        public TimingGoldData timingGoldData;

        public LocalActivityData()
        {
            redPacketSignData = new RedPacketSignData();
            serverGiftState = new ServerGiftState();
            videoRedPacketData = new VideoRedPacketData();
            levelRedPacketData = new LevelRedPacketData();
            timingGoldData = new TimingGoldData();
        }

        /// <summary>
        /// 跨天后清零每天计数的数据
        /// </summary>
        public void RefreshDaily()
        {
            SystemTimeManager systemTimeManager = ManagerMediator.SystemTimeManager;
            // A timestamp from another day resets the counter, while data from the same day is
            // kept.
            if (!systemTimeManager.IsToday(redPacketSignData.signLuckTime))
            {
                redPacketSignData.signLuckCount = 0;
            }
            if (!systemTimeManager.IsToday(videoRedPacketData.lastClaimTime))
            {
                videoRedPacketData.dailyCount = 0;
            }
            if (!systemTimeManager.IsToday(timingGoldData.lastReceiveTime))
            {
                timingGoldData.dailyCount = 0;
            }
            if (null == serverGiftState)
            {
                // A null serverGiftState is replaced here, but its day number is only computed on
                // the next call.
                serverGiftState = new ServerGiftState();
            }
            else
            {
                // Adds one to the day difference from createTime, so a difference of 0 gives day 1
                // and a difference of 2 gives day 3.
                serverGiftState.playerEnteredDay = systemTimeManager.GetDaysBetween1And2(serverGiftState.createTime) + 1;
            }
        }
    }
}
