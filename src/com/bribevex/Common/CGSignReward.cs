/*
 * Request to claim one sign-in reward. Its only payload is the reward id passed to the
 * constructor, and it is sent under the base message type.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 领取签到奖励（消息类型 SIGN_REWARD）
    /// </summary>
    public class CGSignReward : NewerRedCoinCGBase
    {
        /// <summary>
        /// 奖励ID（签到的天数）
        /// </summary>
        public int rewardId;

        public CGSignReward(int _rewardId) : base(NewerRedCoinMessageType.SignReward)
        {
            this.rewardId = _rewardId;
        }
    }
}
