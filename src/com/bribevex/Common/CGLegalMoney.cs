/*
 * Payload-free request; its only content is the base message type set in the constructor.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 获取零花钱（打开带零花钱的界面时发送）（消息类型 LEGAL_MONEY）
    /// </summary>
    public class CGLegalMoney : NewerRedCoinCGBase
    {
        public CGLegalMoney() : base(NewerRedCoinMessageType.LegalMoney)
        {
        }
    }
}
