/*
 * Login request whose openid and access token are read from the NewerRedCoinModel singleton when
 * the object is built. Both must be stored there before construction, because later changes are
 * not picked up by an existing request.
 */
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{
    /// <summary>
    /// 账号登录：取回玩家的全部数据（消息类型 LOGIN）
    /// </summary>
    public class CGPlayerLogin : NewerRedCoinCGBase
    {
        /// <summary>
        /// 微信 openid
        /// </summary>
        public string openId;

        /// <summary>
        /// 微信 access_token
        /// </summary>
        public string accessToken;

        public CGPlayerLogin() : base(NewerRedCoinMessageType.LoginMessage)
        {
            this.openId = Singleton<NewerRedCoinModel>.Instance.GetOpenId();
            this.accessToken = Singleton<NewerRedCoinModel>.Instance.GetAccessToken();
        }
    }
}
