/*
 * Hides every active view, newest first, before a scene change. It skips entries whose load state
 * is null or whose view has not finished loading. It then clears the active list, the full-screen
 * history and the popup map.
 */
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Context.UI
{
	/// <summary>
	/// 切换场景前关闭所有的界面
	/// </summary>
	public class CloseAllUIBeforeChangeSceneCommand : UIBaseCommand {
		public override void Execute() {
			for (int i = UIModel.ActiveUIViews.Count - 1; i >= 0; i--) {
				//界面加载到一半的时候切换场景
				if (UIModel.ActiveUIViews[i] == null || null == UIModel.ActiveUIViews[i].UIView)
				{
					continue;
				}
				UIModel.ActiveUIViews[i].UIView.Hide(true);
			}
			UIModel.ActiveUIViews.Clear();
			UIModel.FullScreenUINames.Clear();
			UIModel.PopupUINames.Clear();
		}
	}

}
