/*
 * Takes its type string from ChipHandleMessage and registers ChipHandleMessage.HandleMessage as
 * its reply handler.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 手机碎片转盘抽奖，抽中哪一格由服务器决定（消息类型 PHONE_DRAW）
    /// </summary>
    public class CGPhoneDraw : NewerRedCoinCGBase
    {
        public CGPhoneDraw() : base(ChipHandleMessage.PhoneDraw)
        {
            this.replyHandler = ChipHandleMessage.HandleMessage;
        }
    }
}
