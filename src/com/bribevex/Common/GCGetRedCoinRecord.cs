using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{
    /// <summary>
    /// 红包币记录回复（消息类型 RED_PACK_COIN_RECORD）
    /// </summary>
    [Serializable]
    public class GCGetRedCoinRecord : NewerRedCoinGCBase
    {
        /// <summary>
        /// 红包币记录
        /// </summary>
        public List<BallPlayerInfo.RedCoinRecord> redPackCoinRecord;
    }
}
