/*
 * Holds the deserialized server and group lists and decides which of them the current build may
 * show. Init sorts the servers and builds the Index, Id and group-Id lookups, so it must run
 * before the Exist and Get methods. Server visibility comes from IsShowServerInfo and group
 * visibility from IsShowGroupInfo. Both switch on the package name, the app's next-version flag
 * and the SDK debug flag. AllShowInfos and AllGroupServerDic rebuild their results on every read
 * into one cached list or dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.bribevex.ChannelSDK;
using com.bribevex.nativecode;

namespace com.bribevex.Common
{
	[Serializable]
	public class ServerListConfig : JsonData {
		[Serializable]
		public class ServerInfo {
			/// <summary>
			/// Key of the index lookup; it also breaks Weight ties in ascending order, and when
			/// servers share a value the first one in sorted order wins.
			/// </summary>
			public int Index;
			public string Name;
			public int Id;
			public int ToId;
			public string IP;
			public int Port;
			public int Zone;
			public int Weight;

			/// <summary>
			/// Only matters in a next-version build, where a server is visible only if this equals
			/// NextState.
			/// </summary>
			public int State;
			/// <summary>
			/// A value of 0 also puts the server in the TuiJianIndex list built by
			/// AllGroupServerDic.
			/// </summary>
			public int Hot;
			/// <summary>
			/// In a normal non-debug build only the value 1 makes the server visible.
			/// </summary>
			public int IsShow;

			public string  AfficheName;
			//区id
			public int Group;
		}

		[Serializable]
		public class GroupInfo
		{
			//分区id
			public int Id;
			//分区名称
			public string Name;
		}

		[SerializeField]
		private List<ServerInfo> _infos;

		[SerializeField]
		private List<GroupInfo> _groups;

		private IDictionary<int, ServerInfo> _indexInfoDict;

		private IDictionary<int, ServerInfo> _idInfoDict;

		//所有分区的服务器列表
		private Dictionary<int, List<ServerInfo>> _groupServerDic;

		private IDictionary<int, GroupInfo> _idGroupDict;

		/// <summary>
		/// State value that a server must have to be shown in a next-version build.
		/// </summary>
		public static int NextState = 2;
		/// <summary>
		/// The only group shown in a next-version build; normal builds hide it along with CsIndex.
		/// </summary>
		public static int NextGroupIndex = 1001;
		public static int CsIndex = 1000;

		//推荐的分区index
		public static int TuiJianIndex = 2001;
		//最近登陆的分区index
		public static int ZuiJinIndex = 2000;

		//当前列表中所有可显示的服务器
		public List<ServerInfo> AllShowInfos
		{
			// The same cached list is cleared and refilled on every read, so a list obtained
			// earlier changes as well; order follows _infos as sorted by Init.
			get
			{
				if (_allShowInfos != null)
				{
					_allShowInfos.Clear();
				}
				else
				{
					_allShowInfos = new List<ServerInfo>();
				}
				foreach (ServerInfo info in _infos)
				{
					if (IsShowServerInfo(info))
					{
						_allShowInfos.Add(info);
					}
				}
				return _allShowInfos;
			}
		}
		private List<ServerInfo> _allShowInfos;


		public bool IsShowServerInfo(ServerInfo serverInfo)
		{
			if (serverInfo == null)
			{
				return false;
			}
			bool isNextVersion = ConfigManager.AppInfoConfig.IsNextVersion();
			bool showResult = false;
			bool isDebug = false;
			isDebug = AllSDKManager.IsDebug;
			// For the fixed package name every server is shown; otherwise the next-version flag
			// takes precedence over the debug flag, e.g. State 2 with IsShow 0 is shown in a
			// next-version build but hidden in a normal release build.
			if (!"cn.word.idiom".Equals(NativeCodeGlobalInterface.GetPackageName()))
			{
				if (isNextVersion)
				{
					showResult = isNextVersion && serverInfo.State == NextState;
				}
				else if (isDebug)
				{
					showResult = true;
				}
				else
				{
					showResult = serverInfo.IsShow == 1;
				}
			}
			else
			{
				showResult = true;
			}
			return showResult;
		}

		public ServerInfo GetServerById(int id)
		{
			// A hidden server counts as absent, so an existing but invisible id also gives null.
			if (!ExistId(id))
			{
				LogManager.LogWarning("GetServerById _idInfoDict  not id , " , id);
				return null;
			}

			return _idInfoDict[id];
		}

		public ServerInfo GetFirstServer()
		{
			List<ServerInfo> serverInfos = this.AllShowInfos;
			if (serverInfos == null || serverInfos.Count <= 0)
			{
				return null;
			}
			return serverInfos[0];
		}

		public ServerInfo GetShowServerInfo(int serverId)
		{
			ServerInfo serverInfo = GetServerById(serverId);
			if (serverInfo == null)
			{
				// Falls back to the first visible server when the id is unknown or hidden; the
				// result is still null if no server is visible.
				serverInfo = GetFirstServer();
			}
			return serverInfo;
		}


		public bool ExistIndex (int index)
		{
			// The lookups are null until Init runs, so calling this earlier throws.
			return _indexInfoDict.ContainsKey(index) && IsShowServerInfo(_indexInfoDict[index]);
		}

		public bool ExistId(int id)
		{
			return _idInfoDict.ContainsKey(id) && IsShowServerInfo(_idInfoDict[id]);
		}

		public void Init()
		{
			TouchDict();
		}
		private void TouchDict ()
		{
			// Builds at most once, because later calls find the lookups already created; with no
			// server list nothing is built and the lookups stay null.
			if (_indexInfoDict != null || _infos == null)
			{
				return;
			}
			// Sorts by descending Weight, then ascending Index; weights 5, 5, 3 with Index 2, 1, 0
			// sort as (5,1), (5,2), (3,0).
			_infos.Sort((ServerInfo a, ServerInfo b) =>
			{
				if (a.Weight != b.Weight)
				{
					return b.Weight.CompareTo(a.Weight);
				}
				else
				{
					return a.Index.CompareTo(b.Index);
				}

			});
			_indexInfoDict = new Dictionary<int, ServerInfo>();
			_idInfoDict = new Dictionary<int, ServerInfo>();
			foreach (ServerInfo info in _infos)
			{
				// With duplicate keys the first server in sorted order is kept and later ones are
				// ignored.
				if (!_indexInfoDict.ContainsKey (info.Index))
				{
					_indexInfoDict.Add (info.Index, info);
				}

				if (!_idInfoDict.ContainsKey (info.Id))
				{
					_idInfoDict.Add (info.Id, info);
				}
			}
			// Group lookups exist only when a group list was deserialized, and GetGroupInfoById
			// reads them.
			if (_groups != null)
			{
				_groupServerDic = new Dictionary<int, List<ServerInfo>>();
				_idGroupDict = new Dictionary<int, GroupInfo>();
				foreach (GroupInfo info in _groups)
				{
					if (!_groupServerDic.ContainsKey(info.Id))
					{
						_groupServerDic.Add(info.Id, new List<ServerInfo>());
					}
					if (!_idGroupDict.ContainsKey(info.Id))
					{ 
						_idGroupDict.Add(info.Id, info);
					}
				}
			}
		}

		public GroupInfo GetGroupInfoById(int id) {
			if (!_idGroupDict.ContainsKey(id))
			{
				LogManager.LogWarning("GetGroupInfoByIndex _idGroupDict  not id , " , id);
				return null;
			}

			return _idGroupDict[id];
		}

		public Dictionary<int, List<ServerInfo>> AllGroupServerDic
		{
			get
			{
				// One public dictionary is reused and cleared on each read, so earlier results
				// change as well.
				if (AllGroupServerInfoDic != null)
				{
					AllGroupServerInfoDic.Clear();
				}
				else
				{
					AllGroupServerInfoDic = new Dictionary<int, List<ServerInfo>>();
				}

				for (int i = 0; i < _groups.Count ; i++)
				{
					GroupInfo labelInfo = _groups[i];
					// The first two groups in list order are always included, whatever
					// IsShowGroupInfo returns.
					if (i < 2)
					{
						AllGroupServerInfoDic.Add(labelInfo.Id, new List<ServerInfo>());
					}
					else if (IsShowGroupInfo(labelInfo.Id))
					{
						AllGroupServerInfoDic.Add(labelInfo.Id, new List<ServerInfo>());
					}
				}

				foreach (ServerInfo serverInfo in _infos)
				{
					if (IsShowServerInfo(serverInfo))
					{
						if (AllGroupServerInfoDic.ContainsKey(serverInfo.Group))
						{

							AllGroupServerInfoDic[serverInfo.Group].Add(serverInfo);

						}
						else
						{
							LogManager.LogWarning("_allGroupServerDic not have : " + serverInfo.Group);
							AllGroupServerInfoDic.Add(serverInfo.Group, new List<ServerInfo>());
						}

						// A visible server with Hot equal to 0 is also added under TuiJianIndex
						// (2001), and that entry is created on first need.
						if (serverInfo.Hot == 0)
						{
							if (!AllGroupServerInfoDic.ContainsKey(TuiJianIndex))
							{
								AllGroupServerInfoDic.Add(TuiJianIndex, new List<ServerInfo>());
							}
							AllGroupServerInfoDic[TuiJianIndex].Add(serverInfo);
						}

					}
				}

				return AllGroupServerInfoDic;
			}
		}

		public bool IsShowGroupInfo(int index)
		{
			// -1 is never shown. For the fixed package name all groups show. A next-version build
			// shows only 1001, a debug build shows all, and otherwise every group except 1001 and
			// 1000 shows.
			if (index == -1)
			{
				return false;
			}
			bool isNextVersion = ConfigManager.AppInfoConfig.IsNextVersion();
			bool showResult = false;
			bool isDebug = false;
			isDebug = AllSDKManager.IsDebug;
			if (!"cn.word.idiom".Equals(NativeCodeGlobalInterface.GetPackageName()))
			{
				if (isNextVersion)
				{
					showResult = isNextVersion && index == NextGroupIndex;
				}
				else if (isDebug)
				{
					showResult = true;
				}
				else
				{
					showResult = index != NextGroupIndex && index != CsIndex;
				}
			}
			else
			{
				showResult = true;
			}
			return showResult;
		}

		public Dictionary<int, List<ServerInfo>> AllGroupServerInfoDic;
	}
}
