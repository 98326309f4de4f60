/*
 * Restores an earlier screen after the current one goes away. It walks the full-screen history
 * from newest to oldest. Entries that cannot be reopened are dropped together with their popup
 * lists. The first entry that opens is kept, and its recorded popups are reopened; those that fail
 * are pruned. If the history ends up empty and EmptyUIName is a defined enum value, an open signal
 * is dispatched for that UI.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
	/// <summary>
	/// 返回或关闭到某一层级 ，若找不到上层界面则打开指定界面
	/// </summary>
	public class BackOpenFormerUIsCommand : UIBaseCommand
	{
		/// <summary>
		/// UI opened when no earlier screen survives. A value outside the enum skips that fallback
		/// entirely.
		/// </summary>
		[Inject]
		public UIDefine.Name EmptyUIName { get; set; }

		public override void Execute ()
		{
			//此处用foreach打开一个已经打开的界面，会报enumerator删除异常
			for (int fullScreenIndex = UIModel.FullScreenUINames.Count - 1; fullScreenIndex >= 0; fullScreenIndex--) {
				//先打开最接近的界面 ，若无法打开则继续向上找，知道找到一个可打开界面
				if (!UIView.CanBackOpenTo (UIModel.FullScreenUINames [fullScreenIndex]) || !ShowUI (UIModel.FullScreenUINames [fullScreenIndex])) {
					// Drops the popup list together with the screen so the two collections stay
					// keyed by the same names.
					UIModel.PopupUINames.Remove (UIModel.FullScreenUINames [fullScreenIndex]);
					UIModel.FullScreenUINames.RemoveAt (fullScreenIndex);
				} else {
					// Failed popups are collected first and removed after the loop, because
					// removing inside the indexed loop would skip the next popup.
					List<UIDefine.Name> removePopupNameList = new List<UIDefine.Name> ();
					for (int popFullScreenIndex = 0; popFullScreenIndex < UIModel.PopupUINames [UIModel.FullScreenUINames [fullScreenIndex]].Count; popFullScreenIndex++) {
						//打开人物的pop界面
						if (!UIView.CanBackOpenTo (UIModel.PopupUINames [UIModel.FullScreenUINames [fullScreenIndex]] [popFullScreenIndex]) ||
							!ShowUI (UIModel.PopupUINames [UIModel.FullScreenUINames [fullScreenIndex]] [popFullScreenIndex])) {
							removePopupNameList.Add (UIModel.PopupUINames [UIModel.FullScreenUINames [fullScreenIndex]] [popFullScreenIndex]);
						}
					}
					for (int i = 0; i < removePopupNameList.Count; i++) {
						UIModel.PopupUINames [UIModel.FullScreenUINames [fullScreenIndex]].Remove (removePopupNameList [i]);
					}
					// Only the nearest screen that opens is restored; older history entries are
					// kept untouched.
					break;
				}
			}
			// Reached with an empty history either because every entry was dropped above or
			// because there was none to begin with.
			if (UIModel.FullScreenUINames.Count <= 0 && TypeUtils.IsEnumDefined (EmptyUIName)) {
                UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = EmptyUIName });
			}
		}

		/// <summary>
		/// 若无法打开一个界面，返回false
		/// </summary>
		/// <returns><c>true</c>, if UI was shown, <c>false</c> otherwise.</returns>
		/// <param name="uiName">界面名称.</param>
		private bool ShowUI (UIDefine.Name uiName)
		{
			// Returns false for a UI that is already active, so the caller treats it like one that
			// cannot be opened and removes it from history.
			UIView activeUIView = UIModel.GetActiveUI (uiName);
			if (activeUIView) {
				if (uiName != UIDefine.Name.None) {
					LogManager.LogError ("返回打开一个已经打开的界面了", uiName);
				}
				return false;
			}
				
			// Loading is asynchronous and the method returns true at once, before the load is
			// known to succeed. A failed load is only logged and leaves the history entry in
			// place.
			ContextEntranceUtils.StaticStartCoroutine (
				UIModel.CreateUIView (uiName, uiLoadState => {
				UIView uiView = uiLoadState.UIView;
				if (null == uiView) {
					LogManager.LogError ("Can not instantiate ui " ,uiName);
					return;
				}

				UIDefine.OpenType uiType = UIModel.GetUIType (uiName);
				if (uiType == UIDefine.OpenType.FullScreen) {
					//隐藏之前的界面 不会加载
				} else if (uiType == UIDefine.OpenType.PopUp) {
					UIView topActiveUI = UIModel.GetTopActiveUI ();
					if (topActiveUI) {
						// Makes the screen below stop taking raycasts while the popup is on top;
						// CloseUICommand turns this back on.
						topActiveUI.IsBlocksRaycasts = false;
					}
				}
				// Appended last, so the new view becomes the top of the active list.
				UIModel.ActiveUIViews.Add (uiLoadState);
				uiView.Show (isPlayTween: true);
			}));
			return true;
		}
	}
}
