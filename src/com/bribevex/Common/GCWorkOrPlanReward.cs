using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{
    /// <summary>
    /// 领取工资回复（消息类型 TASK_REWARD）
    /// </summary>
    [Serializable]
    public class GCWorkOrPlanReward : NewerRedCoinGCBase
    {
        /// <summary>
        /// 任务列表
        /// </summary>
        public List<BallPlayerInfo.Work> taskList;

        /// <summary>
        /// 领取后的钞票
        /// </summary>
        public long paperMoney;

        /// <summary>
        /// 钞票等级
        /// </summary>
        public int paperMoneyLevel;
    }
}
