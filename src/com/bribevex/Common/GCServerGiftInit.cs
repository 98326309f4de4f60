using System;
using System.Collections.Generic;
using com.bribevex.Activity;

namespace com.bribevex.Common
{
    /// <summary>
    /// 开服礼活动的初始数据
    /// </summary>
    [Serializable]
    public class GCServerGiftInit : NewerRedCoinGCBase
    {
        /// <summary>
        /// 已完成的奖励进度
        /// </summary>
        public int rewardNum;

        /// <summary>
        /// 活动开始时间（毫秒时间戳）
        /// </summary>
        public long createTime;

        /// <summary>
        /// 每项任务的进度
        /// </summary>
        public List<ActivityInfo.ServerDailyTaskData> progress;

        /// <summary>
        /// 已领取奖励的任务ID
        /// </summary>
        public List<int> receivedIds;
    }
}
