/*
 * Keeps a tree of red-point flags keyed by int id, where LastId is the parent and NodeIdList holds
 * the children. InitRedPoint builds the tree. Showing a point marks it and each registered
 * ancestor as shown. Hiding a point recomputes each ancestor from its descendants, so a parent
 * stays shown while any leaf under it is still shown.
 */
using System.Collections.Generic;
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
	public class UIRedPointManager: Singleton<UIRedPointManager>
	{
		class RedPoint
		{
			/// <summary>
			/// Parent id. Values of 0 or below mark a root, where upward propagation stops.
			/// </summary>
			public int LastId;
			public int SelfId;
			public bool IsShow;
			public List<int> NodeIdList;
		}
        private readonly Dictionary<int, RedPoint> RedPointsDictionary = new Dictionary<int, RedPoint>();


		public void SetRedPoint(RedPointNameDefine.RedPointNameType id, bool show) {
			SetRedPoint((int) id, show);
		}

		/// <summary>
		/// 设置红点显示
		/// </summary>
		public void SetRedPoint(int id, bool show) {

			RedPoint point;
			RedPointsDictionary.TryGetValue(id, out point);
			if (point != null) {
				if (point.IsShow == show) {
					return;
				}

				// Showing walks up from the point itself, while hiding starts at its parent,
				// because the point's own flag was just set above.
				point.IsShow = show;

				if (show) {
					SetRedPointShow(point.SelfId);
				} else {
					SetRedPointFalse(point.LastId);
				}
			} else {
				LogManager.LogError("找不到红点Id = " + id);
                return;
            }
		}

		/// <summary>
		/// 重置下面的红点
		/// </summary>
		public void SetAllRedPointFalseFromSelfId(int id) {

			RedPoint point;
			RedPointsDictionary.TryGetValue(id, out point);
			if (point != null) {
				if(point.IsShow==false){
					return;
				}
				point.IsShow = false;
				for (int i = 0; i < point.NodeIdList.Count; i++)
				{
					SetAllRedPointFalseFromSelfId(point.NodeIdList[i]);
				}
			}

		}

		/// <summary>
		/// 初始化红点
		/// </summary>
		public void InitRedPoint(int id, int nodeId, int lastNode) {
			RedPoint point;
			RedPointsDictionary.TryGetValue(id, out point);
			if (point != null) {
				if (nodeId > 0 && !point.NodeIdList.Contains(nodeId)) {
					point.NodeIdList.Add(nodeId);
				}
				return;
			}
			var r = new RedPoint {LastId = lastNode, SelfId = id, IsShow = false, NodeIdList = new List<int>()};
            if (nodeId > 0) {
				r.NodeIdList.Add(nodeId);
			}
			RedPointsDictionary.Add(id, r);
		}

		/// <summary>
		/// 清除红点
		/// </summary>
		public void Clear() {
			foreach (var kv in RedPointsDictionary) {
				kv.Value.IsShow = false;
			}
		}

		/// <summary>
		/// 设置红点是true
		/// </summary>
		private void SetRedPointShow(int selfId) {
			RedPoint point;
			RedPointsDictionary.TryGetValue(selfId, out point);
			if (point!=null) {
				point.IsShow = true;
				if (point.LastId > 0) {
					SetRedPointShow(point.LastId);
				}
            } else {
				LogManager.LogError("找不到红点Id = " + selfId);
               return;
            }
		}

		/// <summary>
		/// 设置红点是false
		/// </summary>
		private void SetRedPointFalse(int selfId) {
			RedPoint point;
			RedPointsDictionary.TryGetValue(selfId, out point);
			if (point != null) {
				// A parent with children 2 and 3 that are both shown stays shown when 2 is hidden,
				// because 3 is still shown. It becomes hidden only when 3 is hidden too.
				point.IsShow = GetRedPointStateById(point.SelfId);
				if (point.LastId > 0) {
					SetRedPointFalse(point.LastId);
				}
            }
		}

		/// <summary>
		/// 获取当前红点状态
		/// </summary>
		private bool GetRedPointStateById(int id) {
			RedPoint point;
			RedPointsDictionary.TryGetValue(id, out point);
			if (point != null) {
				// A leaf reports its own flag, and any other point is shown if any descendant leaf
				// is shown.
				if (point.NodeIdList.Count <= 0) {
					return point.IsShow;
				} else {
					for (var i = 0; i < point.NodeIdList.Count; i++) {
						if (GetRedPointStateById(point.NodeIdList[i])) {
							return true;
						}
					}
				}
			}
			return false;
		}

		public bool GetShowOrHideRedPointByRedId(RedPointNameDefine.RedPointNameType selfId) {
			return GetShowOrHideRedPointByRedId((int) selfId);
		}

		/// <summary>
		/// 获取点击当前红点的状态
		/// </summary>
		/// <param name="selfId">id</param>
		public bool GetShowOrHideRedPointByRedId(int selfId) {
			RedPoint point;
			RedPointsDictionary.TryGetValue(selfId, out point);
			if (point == null) {
				LogManager.LogError("找不到红点Id = " + selfId);
				return false;
			}
			return point.IsShow;
		}

		/// <summary>
		/// 检查当前红点是不是TRUE过
		/// </summary>
		public void CheckRedPointIsTrueId(int selfId) {
			RedPoint point;
			RedPointsDictionary.TryGetValue(selfId, out point);
			if (point == null) {
				LogManager.LogError("找不到红点Id = " + selfId);
				return;
			}
			if (point.IsShow) {
				LogManager.LogError("显示true的Id = " + selfId);
			}

			for (var i = 0; i < point.NodeIdList.Count; i++) {
				CheckRedPointIsTrueId(point.NodeIdList[i]);
			}
		}
	}
}
