/*
 * Payload-free request typed with ChipHandleMessage.PhoneSign. Its reply is routed to
 * ChipHandleMessage.HandleMessage.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 手机每日签到（消息类型 PHONE_SIGN）
    /// </summary>
    public class CGPhoneSign : NewerRedCoinCGBase
    {
        public CGPhoneSign() : base(ChipHandleMessage.PhoneSign)
        {
            this.replyHandler = ChipHandleMessage.HandleMessage;
        }
    }
}
