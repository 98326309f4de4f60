/*
 * Request with no fields; only the base message type set in the constructor identifies it.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 自动升级（消息类型 UPGRADE）
    /// </summary>
    public class CGLevelUp : NewerRedCoinCGBase
    {
        public CGLevelUp() : base(NewerRedCoinMessageType.LevelUp)
        {
        }
    }
}
