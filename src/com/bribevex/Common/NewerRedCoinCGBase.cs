/*
 * Base for requests to the red-coin server. The constructor records the player id and app
 * identifier. SendMessage stamps the time, signs it, serializes the object to JSON and posts it to
 * the server URL plus the message path, passing replyHandler along.
 */
using System;
using System.Text;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 发往红包币服务器的消息的基类：消息体带玩家ID、包名、时间戳和签名，
    /// 以 POST 发往 红包服务器地址 + 消息类型，回复以消息类型缓存，由 NewerRedCoinMessage.DispatchMessage 处理
    /// </summary>
    public abstract class NewerRedCoinCGBase : CGBase
    {
        protected string Md5Key = "YOUR_SIGN_KEY";

        /// <summary>
        /// 消息类型（NewerRedCoinMessageType），也是请求路径
        /// </summary>
        protected string path;

        /// <summary>
        /// 处理回复的回调：为空时回复进 NetworkManager 的缓存，由游戏循环交给 NewerRedCoinMessage.DispatchMessage
        /// </summary>
        protected Action<Message> replyHandler;

        public string playerId;
        public string gamePackage;
        public long timestamp;
        public string sign;

        protected NewerRedCoinCGBase(string path)
        {
            this.path = path;
            this.playerId = Singleton<NewerRedCoinModel>.Instance.GetPlayerID();
            this.gamePackage = Application.identifier;
        }

        /// <summary>
        /// Declared with new, so this runs only when called through a NewerRedCoinCGBase-typed
        /// reference; a call through a CGBase reference runs only the base version.
        /// </summary>
        public new void SendMessage(int timeout = 5000)
        {
            base.SendMessage(timeout);
            this.timestamp = NewerRedCoinMessage.GetTimeStamp();
            // The timestamp must be set before this line, since the sign and the JSON body both
            // use it.
            this.sign = NewerRedCoinMessage.GetMd5Sign(this.gamePackage + this.playerId + this.timestamp + Md5Key);
            NetworkManager.SendMessage(NewerRedCoinMessage.Instance.Url + this.path, this.path, Encoding.UTF8.GetBytes(JsonUtility.ToJson(this)), timeout, replyHandler);
        }
    }
}
