/*
 * Request with no payload fields; the base message type alone identifies it.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 使用福利道具（消息类型 USE_WELFARE）
    /// </summary>
    public class CGUseBomb : NewerRedCoinCGBase
    {
        public CGUseBomb() : base(NewerRedCoinMessageType.Use_Bomb)
        {
        }
    }
}
