using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{
    /// <summary>
    /// 自动升级回复（消息类型 UPGRADE）
    /// </summary>
    [Serializable]
    public class GCLevelUp : NewerRedCoinGCBase
    {
        /// <summary>
        /// 任务列表
        /// </summary>
        public List<BallPlayerInfo.Work> taskList;
    }
}
