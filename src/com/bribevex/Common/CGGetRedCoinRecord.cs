/*
 * Request with no fields of its own. It is identified only by the message type given to the base
 * constructor.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 获取红包币记录列表（消息类型 RED_PACK_COIN_RECORD）
    /// </summary>
    public class CGGetRedCoinRecord : NewerRedCoinCGBase
    {
        public CGGetRedCoinRecord() : base(NewerRedCoinMessageType.GetRedCoinRecord)
        {
        }
    }
}
