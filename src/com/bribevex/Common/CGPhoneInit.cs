/*
 * Request carrying the player's level. Its type comes from ChipHandleMessage.PhoneInit, and its
 * reply goes to ChipHandleMessage.HandleMessage, which copies the result into ActivityModel.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 手机碎片活动初始化：带上玩家的关卡，取回签到、碎片和抽奖次数（消息类型 PHONE_INIT）
    /// </summary>
    public class CGPhoneInit : NewerRedCoinCGBase
    {
        /// <summary>
        /// 玩家的关卡
        /// </summary>
        public int level;

        public CGPhoneInit(int _level) : base(ChipHandleMessage.PhoneInit)
        {
            this.level = _level;
            this.replyHandler = ChipHandleMessage.HandleMessage;
        }
    }
}
