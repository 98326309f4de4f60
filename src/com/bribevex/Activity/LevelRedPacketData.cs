using System;

namespace com.bribevex.Activity
{
    /// <summary>
    /// 等级红包的数据：各小游戏已领取到的等级红包档位，0为未领取，-1为全部领完
    /// </summary>
    [Serializable]
    public class LevelRedPacketData
    {
        /// <summary>
        /// 台球已领取的等级红包档位
        /// </summary>
        public int BilliardReceievedLevel;

        /// <summary>
        /// 方块已领取的等级红包档位
        /// </summary>
        public int SquareReceivedLevel;

        /// <summary>
        /// 弹球已领取的等级红包档位
        /// </summary>
        public int BallReceivedLevel;
    }
}
