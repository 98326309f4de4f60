namespace com.bribevex.Context.Game.NewerRedCoin
{
    /// <summary>
    /// 领红包币界面（GetRedCoin）的打开方式，作为第2个显示参数传给界面
    /// </summary>
    public enum GetRedCoinState
    {
        /// <summary>
        /// 免费领取
        /// </summary>
        RecForFree = 2,

        /// <summary>
        /// 看视频领取
        /// </summary>
        RecForVideo = 3,
    }
}
