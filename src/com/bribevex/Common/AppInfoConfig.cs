/*
 * Maps bundle IDs to per-app settings loaded as JSON and answers questions about the running app.
 * Init builds a dictionary from the serialized _appMap list. Each lookup getter then asks the
 * native layer for the package name, trims it and looks it up through GetAppByBundleID. It returns
 * a fallback when there is no entry, or otherwise converts one string field of the entry to a
 * string, int or bool. Every AppInfo field is text, so each getter sets its own rule: exact "1",
 * anything but "0", or parse to int. Init must run before any lookup, since ExistBundleID reads
 * the dictionary directly.
 */
using System;
using System.Collections.Generic;
using com.bribevex.nativecode;
using UnityEngine;

namespace com.bribevex.Common
{
	[Serializable]
	public class AppInfoConfig : JsonData
	{
		/// <summary>
		/// bundle名称
		/// </summary>
		[SerializeField]
		private List<AppInfo> _appMap;

		/// <summary>
		/// Built by TouchDict and keyed by BundleID. It stays null until Init runs with a non-null
		/// _appMap.
		/// </summary>
		private IDictionary<string, AppInfo> _bundleIDInfoDict;
		/// <summary>
		/// ab cdn 地址
		/// </summary>
		public string CDNServerBaseURL;

		/// <summary>
		/// 下载地址
		/// </summary>
		public string DownloadServerBaseURL;
		public string DownloadServerTrueURL;
		/// <summary>
		/// 更新日志地址
		/// </summary>
		public string ServerBaseURL;


		public void Init()
		{
			TouchDict();
		}

		private void TouchDict()
		{
			// Returns early when the dictionary already exists, so repeated Init calls keep the
			// first build. It also returns when no list was deserialized.
			if (_bundleIDInfoDict != null || _appMap == null)
			{
				return;
			}
			_bundleIDInfoDict = new Dictionary<string, AppInfo>(_appMap.Count);
			foreach (AppInfo appInfo in _appMap)
			{
				// When two entries share a BundleID the first one in the list wins and later ones
				// are skipped, so Dictionary.Add never sees a duplicate key.
				if (!ExistBundleID(appInfo.BundleID))
				{
					_bundleIDInfoDict.Add(appInfo.BundleID, appInfo);
				}
			}
		}

		#region app api

		/// <summary>
		/// 判断对应的bundleID是否存在
		/// </summary>
		/// <param name="bundleID"></param>
		/// <returns></returns>
		public bool ExistBundleID(string bundleID)
		{
			return _bundleIDInfoDict.ContainsKey(bundleID);
		}

		/// <summary>
		/// 获得对应的app信息
		/// </summary>
		/// <param name="bundleID"></param>
		/// <returns></returns>
		public AppInfo GetAppByBundleID(string bundleID)
		{
			if (!ExistBundleID(bundleID))
			{
				// A miss is logged as an error and returned as null. Every getter below turns that
				// null into its own fallback value.
				LogManager.LogError("bundleID is not found, ",bundleID);
				return null;
			}
			return _bundleIDInfoDict[bundleID];
		}

		public string GetAppFValue()
		{
			// The package name is trimmed before lookup but stored BundleIDs are used as written,
			// so keys only match if they carry no surrounding whitespace.
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			AppInfo appInfo = GetAppByBundleID(packageName.Trim());
			if (appInfo == null)
				return string.Empty;
			return appInfo.FValue.Trim();
		}

		public int GetAppVersion()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			AppInfo appInfo = GetAppByBundleID(packageName.Trim());
			if (appInfo == null)
			{
				// With no entry, the number comes from Version.GetVersionNum given null, so the
				// fallback is whatever that method yields for a missing string.
				return Version.GetVersionNum(null);
			}
			return Version.GetVersionNum(appInfo.Version);
		}

		public string GetAppDownloadUrl()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			AppInfo appInfo = GetAppByBundleID(packageName.Trim());
			if (appInfo == null)
				return string.Empty;
			return appInfo.DownloadUrl;
		}

		public string GetAppDownloadInfo()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			AppInfo appInfo = GetAppByBundleID(packageName.Trim());
			if (appInfo == null)
				return string.Empty;
			return appInfo.DownloadInfo;
		}

		public string GetAppServerList(){
			// Returns a fixed key and does not consult the per-app entries.
			return "serverlist";
		}

        public int GetAppAdRate()
        {
            string packageName = NativeCodeGlobalInterface.GetPackageName();
            Debug.Log("GetAppAdRate:packageName:"+packageName);
            AppInfo appInfo=GetAppByBundleID(packageName.Trim());
            Debug.Log(appInfo);
            if (appInfo == null)
                return 0;
            Debug.Log(appInfo.ShowRate);
            // ShowRate is stored as text and converted by StringUtils.ToInt. When the app has no
            // entry the rate is 0.
            return StringUtils.ToInt(appInfo.ShowRate);
        }

        public int GetAppTiliTime()
        {
            string packageName = NativeCodeGlobalInterface.GetPackageName();
            Debug.Log("GetAppAdRate:packageName:" + packageName);
            AppInfo appInfo = GetAppByBundleID(packageName.Trim());
            Debug.Log(appInfo);
            if (appInfo == null)
                return 0;
            Debug.Log(appInfo.TiliTime);
            // Same lookup-and-convert pattern as GetAppAdRate, reading TiliTime. The result is 0
            // when there is no entry.
            return StringUtils.ToInt(appInfo.TiliTime);
        }

        public int GetAppMaxTiliCount()
        {
	        string packageName = NativeCodeGlobalInterface.GetPackageName();
	        Debug.Log("GetAppAdRate:packageName:" + packageName);
	        AppInfo appInfo = GetAppByBundleID(packageName.Trim());
	        Debug.Log(appInfo);
	        if (appInfo == null)
	            return 0;
	        Debug.Log(appInfo.MaxTiLiCount);
	        return StringUtils.ToInt(appInfo.MaxTiLiCount);
        }

        public int GetAppRedTime()
        {
	        string packageName = NativeCodeGlobalInterface.GetPackageName();
	        Debug.Log("GetAppAdRate:packageName:" + packageName);
	        AppInfo appInfo = GetAppByBundleID(packageName.Trim());
	        Debug.Log(appInfo);
	        if (appInfo == null)
	            return 0;
	        Debug.Log(appInfo.RedTime);
	        return StringUtils.ToInt(appInfo.RedTime);
        }


        public string GetAppDebugVersion()
		{
            string packageName = NativeCodeGlobalInterface.GetPackageName();
            Debug.Log("GetAppDebugVersion:packageName:" + packageName);
            AppInfo appInfo = GetAppByBundleID(packageName.Trim());
            if (appInfo == null)
                return string.Empty;
            return appInfo.DebugVersion.Trim();
		}
		public string GetAppNextVersion()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			AppInfo appInfo = GetAppByBundleID(packageName.Trim());
			if (appInfo == null)
				return string.Empty;
			return appInfo.NextVersion.Trim();
		}
		public string GetAppNextVersions()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			AppInfo appInfo = GetAppByBundleID(packageName.Trim());
			if (appInfo == null)
				return string.Empty;
			return appInfo.NextVersions.Trim();
		}

		public bool GetAppIsTurn()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			AppInfo appInfo = GetAppByBundleID(packageName.Trim());
			if (appInfo == null)
				return false;
			// Only the exact text "1" after trimming counts as on; "0", "true" or an empty string
			// all give false.
			return appInfo.Turn.Trim() == "1";
		}

		public bool GetAppIsIOSScore ()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			AppInfo appInfo = GetAppByBundleID(packageName.Trim());
			if (appInfo == null)
				return false;
			return appInfo.IOSScore.Trim() == "1";
		}

        public bool GetAppIsQuick()
        {
            string packageName = NativeCodeGlobalInterface.GetPackageName();
            AppInfo appInfo = GetAppByBundleID(packageName.Trim());
            if (appInfo == null)
                return false;
            return appInfo.IsQuick.Trim() == "1";
        }
        public bool IsForceUpdate()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			AppInfo appinfo= GetAppByBundleID(packageName.Trim());
			if (appinfo == null)
				return false;

			// Uses the opposite rule from GetAppIsTurn: any trimmed value other than "0",
			// including an empty string, means a forced update.
			return appinfo.ForceUpdate.Trim() != "0";
		}

		public int GetOpenRedCoinTime()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			AppInfo appinfo= GetAppByBundleID(packageName.Trim());
			if (appinfo == null)
				return 15;

			return int.Parse(appinfo.OpenRedCoinViewTime.Trim());
		}
		public int GetOpenADByRedViewCount()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			AppInfo appinfo= GetAppByBundleID(packageName.Trim());
			if (appinfo == null)
				return 1;
			
			return int.Parse(appinfo.OpenAdByRedViewCount.Trim());
		}

		public bool GetIsShowLingHua(){
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			AppInfo appinfo= GetAppByBundleID(packageName.Trim());
			if (appinfo == null)
				return false;

			// Uses the anything-but-"0" rule, so an empty ShowActive value shows the activity
			// entry. A package with no entry at all hides it.
			return appinfo.ShowActive.Trim() != "0";
		}

		public bool IsNextVersion(){
			string appVersion = Version.GetAndroidAppVersion() ;

			// Reads through the shared ConfigManager.AppInfoConfig rather than this instance, so
			// the answer depends on whichever config that manager holds.
			string nextVersion = ConfigManager.AppInfoConfig.GetAppNextVersion();
			string nextVersions =ConfigManager.AppInfoConfig.GetAppNextVersions();
			bool isNext = false;
			// Example: app version "1.0.3" with NextVersion "1.0.2" fails the exact test. It then
			// passes if NextVersions is "1.0.2,1.0.3", because the second test is a plain
			// substring search of the whole string.
			if (appVersion.Equals(nextVersion))
			{
				isNext = true;
			}
			else if (nextVersions.Contains(appVersion))
			{
				isNext = true;
			}
			LogManager.LogWarning("next version : "+nextVersion+", nexts : "+nextVersions+", f : "+isNext);
			return isNext;
		}

		public bool IsAndroidNextVersion()
		{
			return IsNextVersion();
		}

		/// <summary>
		/// 是否是联运渠道包
		/// </summary>
		/// <returns></returns>
		public static bool isLBWan(){
			// Unlike the instance getters, this compares the untrimmed package name,
			// case-sensitively, against three fixed names. Being static, it needs no loaded
			// config.
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			if ("com.garnerix.youcheng".Equals(packageName) || "com.garnerix.xuanzang".Equals(packageName) || "com.garnerix.lbw".Equals(packageName)){
				return true;
			}
			return false;
		}

		/// <summary>
		/// 更新是否用浏览器显示
		/// </summary>
		/// <returns></returns>
		public bool IsUpdateByBrowser(){
			// True when the package is one of those fixed names, or when its entry sets IsQuick to
			// exactly "1". The static test runs first and skips the lookup when it succeeds.
			return isLBWan() || GetAppIsQuick();
		}
		#endregion


		/// <summary>
		/// One serialized entry of _appMap. Every field is text, and the getters above decide how
		/// each one is read.
		/// </summary>
		[Serializable]
		public class AppInfo
		{
			public string BundleID;
			public string FValue;

			/// <summary>
			/// 强制跟新
			/// </summary>
			public string ForceUpdate;
			public string ID;
			/// <summary>
			/// 版本
			/// </summary>
			public string Version;
            /// <summary>
            /// 本地测试版本
            /// </summary>
            public string DebugVersion;
            /// <summary>
            /// 表示下一个版本是什么，审核那边的参数
            /// </summary>
            public string NextVersion;

			public string NextVersions;

			/// <summary>
			/// 下载地址
			/// </summary>
            public string DownloadUrl;

			/// <summary>
			/// 渠道得简略信息
			/// </summary>
			public string DownloadInfo;
            /// <summary>
            /// 是否直接网页更新
            /// </summary>
            public string IsQuick;
			/// <summary>
			/// 包安装地址,如果 bundlepassword为空则为fvalue, 如果bundlepassword不为空则为 root_url,多个地址使用 , 分割
			/// </summary>
			public string List;

			public string ShowRate;

			public string TiliTime;

			public string RedTime;

			public string MaxTiLiCount;

			/// <summary>
			/// 审核期间使用、用于触发TurnByDefaultAccount的App的参数标识。值为"1"表示触发TurnByDefaultAccount，其他表示不触发。
			/// </summary>
			public string Turn;
			public string IOSScore;

			/// <summary>
			/// 活动入口开关参数，值为0表示不显示活动入口，其他表示显示活动入口
			/// </summary>
			public string ShowActive;

			/// <summary>
			/// 主界面ad顶部红包广播显示时间
			/// </summary>
			public string OpenRedCoinViewTime;

			/// <summary>
			/// 领红包几次之后打开激励视频广告
			/// </summary>
			public string OpenAdByRedViewCount;

			/// <summary>
			/// Fills an entry with built-in values. NextVersions, MaxTiLiCount, Turn and IOSScore
			/// are not assigned here.
			/// </summary>
			public void initDefaultData()
			{
				BundleID = "cn.word.idiom";
				FValue = "1";
				ForceUpdate = "0";
				ID = "5692";
				Version = "1.0.0";
                DebugVersion = "1.0.0";
                NextVersion = "1.0.1";
				DownloadUrl = "";
				DownloadInfo = "";
                IsQuick = "0";
				List = "";
				ShowRate = "3";
				TiliTime = "120";
				RedTime = "60";
				ShowActive = "1";
				OpenRedCoinViewTime = "15";
				OpenAdByRedViewCount = "1";
			}
		}
	}
}
