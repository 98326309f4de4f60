/*
 * Holds client-wide settings loaded as JSON. These cover the channel, crash-report and chat-app
 * credentials, debug switches, and server base URLs. Also included are the reference resolution,
 * server wait and timeout times, blur settings for screen backdrops, and the input thresholds that
 * throttle sends and clicks and separate a tap from a swipe.
 */
using System;


namespace com.bribevex.Common
{
	[Serializable]
	public class ClientConfig : JsonData
	{
		//客户端渠道号
		public string Channel;

		//是否调试模式
		public bool BuglyDebugMode;
		
		//Bugly自动上报的日志级别
		public string AutoReportLogLevel;
		
		/// <summary>
		/// One crash-report app ID per platform, kept beside the shared debug flag and log level
		/// above.
		/// </summary>
		public string BuglyAppIDForAndroid;
		public string BuglyAppIDForIOS;
		
		//微信App信息
		public string Wechatappid;
		public string WechatappSecretst;
		
		//是否开启调试（对应GameDebugUtils的EnableDebug）
		public bool IsEnableDebug;
		//是否在发布版本中显示调试信息（对应GameDebugUtils的DebugLogInReleaseBuild）
		public bool DebugLogInReleaseBuild;
		
		//CDN服务器地址
		public string CDNServerBaseURL;
		//下载服务器地址
		public string DownloadServerBaseURL;
		//上传地址
		public string UploadServerBaseURL;
		
		//基础分辨率
		public UnityEngine.Vector2 DatumResolution;
		
		//屏幕底部显示等待服务器BUI的时间（进入游戏的时候）
		public float ShowWaitServerUITime;

		// 距离屏幕边缘的宽度
		public float LiuHaiScreenEdgeDistance;
		/// <summary>
		/// 登錄界面请求登入后
		/// </summary>
		public float ShowWaitServerUITimeAfterCGLogin;
		
		//等待服务器响应超时时间
		public float WaitServerResponseTimeout;
		
		//是否开启屏蔽背景模糊处理
		public bool ShowScreenBlur;
		
		//模糊屏蔽背景下采样量
		public int ScreenBlurDownSampleNum;
		
		//模糊屏蔽背景模糊度
		public float ScreenBlurSpreadSize;
		
		//模糊屏蔽背景迭代数
		public int ScreenBlurIterations;
		
		//发送消息的最小发送间隔
		public float MinSendMessageInterval;

		//连续的点击事件之间的间隔最小值
		public float MinClickInterval;
		
		//滑动与点击的区别-最小触摸时长
		public float ClickSwipeTimeSensitivity;
		
		//滑动与点击的区别-水平移动距离
		public float ClickSwipeDistanceSensitivity;
	}
}
