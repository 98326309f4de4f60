/*
 * Plain serializable data holders for a player's red-coin state, with no logic of their own. The
 * partial class is split in two: the first part holds the top-level fields and the second declares
 * the nested types those fields use. Values are grouped by type: ints, int lists, longs,
 * timestamps, and a Data wrapper that nests ClientData. StringData and IntKeyValueListData have no
 * fields.
 */
using System;
using System.Collections.Generic;
using DataPacker;
using UnityEngine;

namespace com.bribevex.Context.Game.NewerRedCoin
{ 
	#region PlayerInfo

	public partial class BallPlayerInfo
	{
		public long createTime;
		public long serverTime;
		public List<Work> taskList;
		public IntData intData;
		public IntListData intListData;
		public LongData longData;
		public StringData stringData;
		public TimeData timeData;
		public IntKeyValueListData intKeyValueListData;
		public Data data;
	}

	public partial class BallPlayerInfo
	{
		[Serializable]
		public class IntData
		{
			public int redPackCoinSignDays;
			public int cashSignDays;
			public int redPackCoinSignStatus;
			public int cashSignStatus;
			public int loginDays;
			public int grade;
			public int paperMoneyLevel;
			public int paperMoneyFreeCount;
			public int paperMoneyVideoCount;
			public int videoCount;
			public int clockInCount;
			public int videoButtonCount;
			public int clockInStatus;
		}
		[Serializable]
		public class IntListData
		{
			public List<int> paymentList;
			public List<int> redPackCoinSignReward;
		}
		[Serializable]
		public class LongData
		{
			public long redPackCoin;
			public long paperMoney;
			public long paperMoneyFree;
		}
		[Serializable]
		public class StringData
		{
		}
		[Serializable]
		public class TimeData
		{
			public long loginLatest;
			public long redPackCoinSignTime;
			public long cashSignTime;
			public long paperMoneyFreeTime;
		}
		[Serializable]
		public class IntKeyValueListData
		{
		}
		[Serializable]
		public class Data
		{
			/// <summary>
			/// Client-side values sit two levels deep, reached as data.clientData, so both objects
			/// must be present before they are read.
			/// </summary>
			public ClientData clientData;
		}
		
		[Serializable]
		public class RedCoinRecord
		{
			public long coin;
			public string time;
			public string reason;
		}

		/// <summary>
		/// Work and RedCoinRecord keep their time as a string, while the values in TimeData are
		/// longs.
		/// </summary>
		[Serializable]
		public class Work
		{
			public int id;
			public int count;
			public int status;
			public string time;
		}

		[Serializable]
		public class ClientData
		{
			public long lastRecFreeRedTime;
			public int videoRedCoinNum;
			public int freeRedCoinNum;
		}
	}

	#endregion
}
