/*
 * Keeps the GuangBo broadcast lists and plays their items one at a time in a column. PlayGuangBo
 * checks the scene and the channel of the top UI, then schedules QueuePlayGuangBo after a delay.
 * QueuePlayGuangBo picks an item (world first, then single-channel, then the rotating default
 * list), dispatches its text on GuangBoColumnSignal, and starts a countdown sized from the text's
 * measured width. When the countdown ends it clears the current item and picks again, so playback
 * chains itself until StopGuangBo resets it. Init must run before Clear, because Clear empties the
 * queue that Init creates.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.pool.api;
using strange.extensions.pool.impl;
using System;
using com.bribevex.SDK;
using com.bribevex.Common;
using com.bribevex.Context.Game.Scene;
using com.bribevex.Context.UI;
using System.Linq;
using com.bribevex.Context.Game.Login;

namespace com.bribevex.Context.Game.GuangBo
{
	public class GuangBoModel : Singleton< GuangBoModel >, IModelSingleton
	{
		#region 定义
		/// <summary>
		/// Scales the move length into countdown time in GuangBoCDTime.
		/// </summary>
		private const float _speed = 0.01f;
		private const int MaxInfosCount = 100;
		private const float FirstGuangBoDelayTime = 5f;
		private const float GuangBoIntervalTime = 3F;
        #endregion

        #region 公告集合
        /// <summary>
        /// Default items are read by index and never removed during playback, while world and
        /// single-channel items are taken from the front and removed.
        /// </summary>
        public readonly List<GuangBoInfo> DefaultChannelGuangBoInfos = new List<GuangBoInfo>();
		List<GuangBoInfo> SingleChannelGuangBoInfos = new List<GuangBoInfo> ();
		List<GuangBoInfo> WorldChannelGuangBoInfos = new List<GuangBoInfo> ();
        #endregion

        #region 当前播放的公告信息
        /// <summary>
        /// Position of the next default item. It can equal Count, and QueuePlayGuangBo wraps it
        /// back to 0.
        /// </summary>
        private int _defaultGuangBoInfoIndex = 0;
		private GuangBoInfo _currentPlayingGuangBoInfo = null;
		#endregion

		public int GuangBoCDTime (int length)
		{
			// Rounds the scaled length up. For example, a width of 200 moves 938, and 938 × 0.01 =
			// 9.38 becomes 10.
			return Mathf.CeilToInt (GetMoveLength(length) * _speed);
		}

		public int GetMoveLength (int length)
		{
			// Adds the fixed offsets 688 and 50 to the measured text width.
			return length + 688 + 50;
		}

        public Queue<TopNoticeObject> _topNoticeObject;

        public void Init()
		{
			_topNoticeObject = new Queue<TopNoticeObject>();
		}

		public void Clear ()
		{
			DefaultChannelGuangBoInfos.Clear ();
			SingleChannelGuangBoInfos.Clear ();
			WorldChannelGuangBoInfos.Clear ();
			_topNoticeObject.Clear();
			TableTemplateClientGuangbo.ClearData ();
		}

		public void OnLoadData ()
		{
			TableTemplateClientGuangbo.InitData ();
		}

		public void OnHumanLoginBefore ()
		{
			TableTemplateClientGuangbo.InitData ();
		}

		public void OnHumanLogin ()
		{

		}

		public void OnHumanLoginAfter ()
		{

		}

		public void AfterEnterHallScene ()
		{
		}

		public void Tick (float deltaTimeInSecond)
		{
		}

		private bool IsCanGuangBoScene ()
		{
			// Broadcasts are allowed in every scene except Login.
			return Singleton<SceneModel>.Instance.CurrentSceneType != SceneType.Login;
		}

		public void RefreshChannelGuangBoInfos (GuangBoInfo info)
		{
        }

		private void InsterGuangBoInfo (ref List < GuangBoInfo > infos, GuangBoInfo newInfo)
		{
		}

		/// <summary>
		/// Finds the channel whose UI name list contains the topmost active UI. If no UI is active
		/// or no list matches, the result is the All channel.
		/// </summary>
		private GuangBoDefine.GuangBoChannelType CurrentGuangBoType ()
		{
			var nTopUI = Singleton<UIModel>.Instance.GetTopActiveUI ();
			if (nTopUI == null)
				return GuangBoDefine.GuangBoChannelType.All;
			foreach (var nKeyValuePair in GuangBoDefine.sGuangBoUIDic) {
				if (nKeyValuePair.Value.Contains (nTopUI.UIName))
					return nKeyValuePair.Key;
			}
			return GuangBoDefine.GuangBoChannelType.All;
		}

		private bool _isPlayingGuangBo {
			get {
				return _currentPlayingGuangBoInfo != null; 
			}
		}

		private void QueuePlayGuangBo ()
		{
			// Only one item plays at a time, so a call made while an item is current does nothing.
			if (_isPlayingGuangBo)
				return;
            GameObjectHelper.SetActiveSilent(Singleton<UIModel>.Instance.GuangBoColumn, false);
			var nCurrentGuangBoType = CurrentGuangBoType ();

			string nStrContent = string.Empty;

			// World items come before every other channel and play in the order they were added.
			if (WorldChannelGuangBoInfos.Count > 0) {
				_currentPlayingGuangBoInfo = WorldChannelGuangBoInfos.First ();
				nStrContent = _currentPlayingGuangBoInfo.Content;
                Singleton<GuangBoSignalManager>.Instance.CommandSignalManager.GuangBoColumnSignal.Dispatch( nStrContent);
				WorldChannelGuangBoInfos.RemoveAt (0);
			} else if (nCurrentGuangBoType != GuangBoDefine.GuangBoChannelType.All && SingleChannelGuangBoInfos.Count > 0) {
				_currentPlayingGuangBoInfo = SingleChannelGuangBoInfos.First ();
				nStrContent = _currentPlayingGuangBoInfo.Content;
				Singleton<GuangBoSignalManager>.Instance.CommandSignalManager.GuangBoColumnSignal.Dispatch (nStrContent);
				SingleChannelGuangBoInfos.RemoveAt (0);
			} else if (nCurrentGuangBoType == GuangBoDefine.GuangBoChannelType.All && SingleChannelGuangBoInfos.Count == 0 && DefaultChannelGuangBoInfos.Count != 0) {
				if (DefaultChannelGuangBoInfos.Count == _defaultGuangBoInfoIndex)
					_defaultGuangBoInfoIndex = 0;
				_currentPlayingGuangBoInfo = DefaultChannelGuangBoInfos [_defaultGuangBoInfoIndex];
				int nStartIndex = _defaultGuangBoInfoIndex;
				// When broadcasts are turned off, controllable client items are skipped. A full
				// lap back to the start index means every item was skipped, so nothing plays; for
				// example, with 3 items starting at 1, the loop checks 2 and 0, then reaches 1 and
				// stops.
				while (!Singleton<LoginModel>.Instance.IsGuangBoShow && _currentPlayingGuangBoInfo.IsClientGuangBo && _currentPlayingGuangBoInfo.IsCanControl) {
					_defaultGuangBoInfoIndex++;
					if (DefaultChannelGuangBoInfos.Count == _defaultGuangBoInfoIndex)
						_defaultGuangBoInfoIndex = 0;
					if (_defaultGuangBoInfoIndex == nStartIndex) { _currentPlayingGuangBoInfo = null; return; } //全部被关闭
					_currentPlayingGuangBoInfo = DefaultChannelGuangBoInfos [_defaultGuangBoInfoIndex];
				}
				nStrContent = _currentPlayingGuangBoInfo.Content;
				Singleton<GuangBoSignalManager>.Instance.CommandSignalManager.GuangBoColumnSignal.Dispatch (nStrContent);
				// Moves past the played item so the next pick goes on from there.
				_defaultGuangBoInfoIndex++;
			} else if (WorldChannelGuangBoInfos.Count == 0 
				&& SingleChannelGuangBoInfos.Count == 0 && nCurrentGuangBoType != GuangBoDefine.GuangBoChannelType.All) {
				_currentPlayingGuangBoInfo = null;
				Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc (ToString ());
				return;
			}

			{
				//计算宽度
				StringUtils.GetStrWight (nStrContent, "UI/Fonts/SimHei/SimHei", 20, (int length) => {
					//倒计时
					Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc (ToString (), GuangBoCDTime (length) + GuangBoIntervalTime, (int pTime) => {
						// At zero the item is finished, so it is cleared and the next one is
						// picked, which keeps the chain going.
						if(pTime <= 0)
						{
							_currentPlayingGuangBoInfo = null;
							QueuePlayGuangBo ();
						}
						// pTime is an int, so this matches only at 3. For a width of 200 the
						// countdown is 10 + 3 = 13: the column hides at 3, and the next item
						// starts at 0.
						if(Math.Abs( pTime - GuangBoIntervalTime) < 0.1f)
							GameObjectHelper.SetActiveSilent(Singleton<UIModel>.Instance.GuangBoColumn, false);
					});
				});
			}
		}

		public void PlayGuangBo ()
		{
			
			// Outside the allowed scenes everything is reset, including any waiting single-channel
			// items.
			if (!IsCanGuangBoScene ()) {
				StopGuangBo ();
				return;
			}
			// An All-channel item that is already playing is left to finish.
			if (_isPlayingGuangBo && _currentPlayingGuangBoInfo.GuangBoChannelType == GuangBoDefine.GuangBoChannelType.All)
				return;
			//播放中 有公告类型不同的继续播放 需要终止公告
			var nCurrentGuangBoType = CurrentGuangBoType ();
			// An item from a channel other than the top UI's is stopped, and that call schedules
			// nothing new.
			if (_isPlayingGuangBo && _currentPlayingGuangBoInfo.GuangBoChannelType != nCurrentGuangBoType) {
				StopGuangBo ();
				return;
			}
			{
				// ToString() is the key for both this task group and the countdown. Stopping the
				// group first keeps repeated calls to a single pending delayed start.
				ManagerMediator.TaskQueueManager.StopGroup( ToString());
				ManagerMediator.TaskQueueManager.DelayAction( QueuePlayGuangBo, FirstGuangBoDelayTime, ToString());
			}
		}

		public void StopGuangBo ()
		{
			// Moves the rotation back to the first default item and drops single-channel items;
			// the world and default lists are kept.
			_defaultGuangBoInfoIndex = 0;
			_currentPlayingGuangBoInfo = null;
			SingleChannelGuangBoInfos.Clear ();
			Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc (ToString());
			GameObjectHelper.SetActiveSilent(Singleton<UIModel>.Instance.GuangBoColumn, false);
		}
	}
}
