namespace com.bribevex.Common
{
    /// <summary>
    /// 微信授权登录：把微信给的授权 code 发给服务器换取玩家信息（消息类型 juniorWeixinLogin）
    /// </summary>
    public class CGWeixinLogin : NewerRedCoinCGBase
    {
        /// <summary>
        /// 微信授权 code
        /// </summary>
        public string code;

        public CGWeixinLogin(string _code) : base(NewerRedCoinMessageType.WeiXinLogin)
        {
            this.code = _code;
        }
    }
}
