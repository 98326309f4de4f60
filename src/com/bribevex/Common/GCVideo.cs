using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{
    /// <summary>
    /// 观看视频回复（消息类型 VIDEO）
    /// </summary>
    [Serializable]
    public class GCVideo : NewerRedCoinGCBase
    {
        /// <summary>
        /// 视频类型（枚举的数值）
        /// </summary>
        public NewerRedCoinModel.VideoType type;

        /// <summary>
        /// 累计观看视频次数
        /// </summary>
        public int videoCount;

        /// <summary>
        /// 钞票等级
        /// </summary>
        public int paperMoneyLevel;

        /// <summary>
        /// 钞票
        /// </summary>
        public long paperMoney;

        /// <summary>
        /// 看视频领钞票的次数
        /// </summary>
        public int paperMoneyVideoCount;

        /// <summary>
        /// 任务列表
        /// </summary>
        public List<BallPlayerInfo.Work> taskList;
    }
}
