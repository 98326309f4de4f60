/*
 * Holds notice settings read as JSON: a flag for showing notices before login and a serialized
 * list of notices. The two getters split that list by each notice's IsBeforeLogin value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{
	[Serializable]
	public class AfficheConfig : JsonData
	{
		/// <summary>
		/// 是否在登录前显示公告界面
		/// </summary>
		public bool IsShowBeforeLogin;
		[SerializeField]
		private List<NoticeInfo> _loginNoticeinfos;

		public List<NoticeInfo> GetBeforeLoginNoticeInfos
		{
			get
			{
				List<NoticeInfo> beforeLoginNoticeInfos=new List<NoticeInfo>();
				for (int i = 0; i < _loginNoticeinfos.Count; i++)
				{
					// Only exactly 1 selects a notice here, and only exactly 0 does in the
					// after-login getter, so any other value appears in neither list. Each access
					// builds a new list in stored order.
					if (_loginNoticeinfos[i].IsBeforeLogin == 1)
					{
						beforeLoginNoticeInfos.Add(_loginNoticeinfos[i]);
					}
				}

				return beforeLoginNoticeInfos;
			}
		}

		public List<NoticeInfo> GetAferLoginNoticeInfos
		{
			get
			{
				List<NoticeInfo> beforeLoginNoticeInfos = new List<NoticeInfo>();
				for (int i = 0; i < _loginNoticeinfos.Count; i++)
				{
					if (_loginNoticeinfos[i].IsBeforeLogin == 0)
					{
						beforeLoginNoticeInfos.Add(_loginNoticeinfos[i]);
					}
				}

				return beforeLoginNoticeInfos;
			}
		}

		[Serializable]
		public class NoticeInfo
		{
			public int Index;
			public string Name;
			public string Content;
			public int IsGongHao;
			public int IsBeforeLogin;

		}
	}
}
