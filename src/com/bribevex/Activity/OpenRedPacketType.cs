namespace com.bribevex.Activity
{
    /// <summary>
    /// 当前打开的红包的来源，领取红包后按来源记录领取进度
    /// </summary>
    public enum OpenRedPacketType
    {
        /// <summary>
        /// 其他（过关、转盘等普通红包）
        /// </summary>
        Other,

        /// <summary>
        /// 看视频领红包
        /// </summary>
        VideoRedPacket,

        /// <summary>
        /// 台球等级红包
        /// </summary>
        BilliardLevelRedPacket,

        /// <summary>
        /// 方块等级红包
        /// </summary>
        SquareLevelRedPacket,

        /// <summary>
        /// 弹球等级红包
        /// </summary>
        BallLevelRedPacket,
    }
}
