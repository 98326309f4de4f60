namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// 红包管理器的回调：由游戏实现，在 RedPacketManager.Init 时传入
    /// </summary>
    public interface RedPacketListener
    {
        /// <summary>
        /// 红包初始化成功（收到红包信息）
        /// </summary>
        void onInitSuccess();

        /// <summary>
        /// 玩家在待开启界面点了"开"
        /// </summary>
        void onOpen();
    }
}
