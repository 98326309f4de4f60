/*
 * Holds asset-loading switches read as JSON: bundle loading in builds and in the editor, and load
 * logging.
 */
using System;


namespace com.bribevex.Common
{
	[Serializable]
	public class ClientResourceConfig : JsonData
	{
		//是否开启AssetBundle（旧版，已弃用）
		public bool IsLoadAssetBundle;
		
		//是否在编辑器下开启AssetBundle
		public bool IsEditorLoadAssetBundle;
		
		//是否显示加载资源的日志打印
		public bool IsShowLog;
	}
}
