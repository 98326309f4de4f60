/*
 * Payload-free request; the base message type set in the constructor is its only content.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 钱包界面的免费领取钞票（消息类型 PAPER_MONEY_FREE）
    /// </summary>
    public class CGWalletFreeReward : NewerRedCoinCGBase
    {
        public CGWalletFreeReward() : base(NewerRedCoinMessageType.WalletFreeReward)
        {
        }
    }
}
