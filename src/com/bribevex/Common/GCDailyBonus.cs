using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 每日分红回复：昨日、历史收益，分红金额、人数、进度和新进榜单
    /// </summary>
    [Serializable]
    public class GCDailyBonus : NewerRedCoinGCBase
    {
        /// <summary>
        /// 昨日收益（元）
        /// </summary>
        public float yesterdayBonus;

        /// <summary>
        /// 历史收益（元）
        /// </summary>
        public float historyBonus;

        /// <summary>
        /// 今日分红（元）
        /// </summary>
        public float bonus;

        /// <summary>
        /// 分红人数
        /// </summary>
        public int bonusPerson;

        /// <summary>
        /// 今日新增人数
        /// </summary>
        public int newPerson;

        /// <summary>
        /// 今日待分红人数
        /// </summary>
        public int waitPerson;

        /// <summary>
        /// 分红进度（百分比）
        /// </summary>
        public float bonusProgress;

        /// <summary>
        /// 新进榜单
        /// </summary>
        public NewRank[] newRankList;

        /// <summary>
        /// 榜单的一项
        /// </summary>
        [Serializable]
        public class NewRank
        {
            /// <summary>
            /// 榜单表ID
            /// </summary>
            public int id;
        }
    }
}
