using System;
using com.bribevex.SDK.Http;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// 随机红包回复（redPackRand）：这次是否出了红包
    /// </summary>
    [Serializable]
    public class GCRedPackRand : GCBase
    {
        /// <summary>
        /// 是否存在待领取的红包
        /// </summary>
        public bool redPackExist;
    }
}
