using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 微信授权登录回复（消息类型 juniorWeixinLogin）
    /// </summary>
    [Serializable]
    public class GCWeixinLogin : NewerRedCoinGCBase
    {
        /// <summary>
        /// 微信授权是否成功
        /// </summary>
        public bool success;

        /// <summary>
        /// 微信用户信息是否获取成功
        /// </summary>
        public bool userInfoReqSuccess;

        /// <summary>
        /// 微信 openid
        /// </summary>
        public string openid;

        /// <summary>
        /// 微信 access_token
        /// </summary>
        public string access_token;

        /// <summary>
        /// 头像地址
        /// </summary>
        public string avatar;

        /// <summary>
        /// 昵称
        /// </summary>
        public string nickName;

        /// <summary>
        /// 玩家ID
        /// </summary>
        public string playerId;
    }
}
