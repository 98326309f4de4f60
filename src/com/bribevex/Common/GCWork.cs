using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{
    /// <summary>
    /// 开始打工回复（errorCode 为 1 表示正在打工中）（消息类型 TASK_WORK）
    /// </summary>
    [Serializable]
    public class GCWork : NewerRedCoinGCBase
    {
        /// <summary>
        /// 任务列表
        /// </summary>
        public List<BallPlayerInfo.Work> taskList;
    }
}
