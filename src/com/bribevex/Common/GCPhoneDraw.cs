using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 手机碎片抽奖回复：抽中的格子和数量，收到后转盘开始转（消息类型 PHONE_DRAW）
    /// </summary>
    [Serializable]
    public class GCPhoneDraw : NewerRedCoinGCBase
    {
        /// <summary>
        /// 抽中的格子（手机抽奖展示表的ID，从1开始）
        /// </summary>
        public int id;

        /// <summary>
        /// 抽中的数量
        /// </summary>
        public int num;
    }
}
