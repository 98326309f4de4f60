/*
 * Request that reports red coins gained. It carries the amount as a long and a free-text reason
 * string alongside the base message type, and both are set once in the constructor.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 获得红包币（按途径记录：分享、观看广告等）（消息类型 RED_PACK_COIN）
    /// </summary>
    public class CGGetRedCoinWay : NewerRedCoinCGBase
    {
        /// <summary>
        /// 获得的红包币
        /// </summary>
        public long coin;

        /// <summary>
        /// 获得途径
        /// </summary>
        public string reason;

        public CGGetRedCoinWay(long _coin, string _reason) : base(NewerRedCoinMessageType.GetRedCoinWay)
        {
            this.coin = _coin;
            this.reason = _reason;
        }
    }
}
