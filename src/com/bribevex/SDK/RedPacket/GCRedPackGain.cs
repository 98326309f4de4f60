using System;
using com.bribevex.SDK.Http;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// 领取红包回复（redPackGain）
    /// </summary>
    [Serializable]
    public class GCRedPackGain : GCBase
    {
        /// <summary>
        /// 领取后是否还有待领取的红包
        /// </summary>
        public bool redPackExist;

        /// <summary>
        /// 本次领到的金额（单位分）
        /// </summary>
        public int amount;

        /// <summary>
        /// 红包总金额（单位分）
        /// </summary>
        public int redPackTotal;
    }
}
