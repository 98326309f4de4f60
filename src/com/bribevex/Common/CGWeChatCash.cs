/*
 * Cash-out request for one gear id. The recipient openid is copied from NewerRedCoinModel during
 * construction, so the request carries whatever openid was stored at that moment.
 */
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{
    /// <summary>
    /// 微信提现请求（消息类型 juniorWeixinCash）
    /// </summary>
    public class CGWeChatCash : NewerRedCoinCGBase
    {
        /// <summary>
        /// 提现档位ID
        /// </summary>
        public int chargeId;

        /// <summary>
        /// 收款的微信 openid
        /// </summary>
        public string openId;

        public CGWeChatCash(int _chargeId) : base(NewerRedCoinMessageType.WeChatCash)
        {
            this.chargeId = _chargeId;
            this.openId = Singleton<NewerRedCoinModel>.Instance.GetOpenId();
        }
    }
}
