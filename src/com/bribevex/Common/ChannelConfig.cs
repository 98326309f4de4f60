using System;

namespace com.bribevex.Common
{
	/// <summary>
	/// Per-channel parameters for the third-party registration SDK: a text key and F value
	/// alongside numeric game and server IDs.
	/// </summary>
	[Serializable]
	public class ChannelConfig : JsonData
	{
        /// <summary>
        /// 渠道的负斗参数
        /// </summary>
        public int ChannelID;
		
        /// <summary>
        ///  负斗sdk注册的相关参数
        /// </summary>
        public string FeiDouThirdRegF;
        public int FeiDouThirdRegGameId;
        public int FeiDouThirdRegServerId;
		/// <summary>
		/// feidou 游戏KEY
		/// </summary>
        public string FeiDouThirdRegKey;
		
	}
}
