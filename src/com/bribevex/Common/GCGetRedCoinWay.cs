using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{
    /// <summary>
    /// 获得红包币回复（消息类型 RED_PACK_COIN）
    /// </summary>
    [Serializable]
    public class GCGetRedCoinWay : NewerRedCoinGCBase
    {
        /// <summary>
        /// 红包币记录
        /// </summary>
        public List<BallPlayerInfo.RedCoinRecord> redPackCoinRecord;
    }
}
