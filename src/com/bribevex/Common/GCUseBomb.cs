using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{
    /// <summary>
    /// 使用福利道具回复（消息类型 USE_WELFARE）
    /// </summary>
    [Serializable]
    public class GCUseBomb : NewerRedCoinGCBase
    {
        /// <summary>
        /// 任务列表
        /// </summary>
        public List<BallPlayerInfo.Work> taskList;
    }
}
