/*
 * Closes the named UI. SceneLoading is a special case: it only hides the cached scene-loading view
 * and leaves every list untouched. For other UIs, a popup is just removed from the active list and
 * hidden. A full-screen UI is also removed from history, its recorded popups are closed through
 * the close signal, its popup list is dropped, and the back-open signal is dispatched with the
 * enum's invalid value.
 */
using System;
using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
	public class CloseUIAndPromptCommand : UIBaseCommand {
		[Inject] public UIDefine.Name UIName { get; set; }

		public override void Execute() {
			if (UIDefine.Name.SceneLoading == UIName) {
				CloseSceneLoadingUI ();
				return;
			}

			UILoadState uiLoadState = 
				UIModel.GetActiveUILoadState (UIName);
			// A name that is not active is ignored; this also covers a second close of the same
			// UI.
			if (uiLoadState == null) {
				return;
			}
			UIModel.ActiveUIViews.Remove (uiLoadState);
			if (null != uiLoadState.UIView) {
				uiLoadState.UIView.Hide(true);
			}

			if (uiLoadState.UIData.Type == UIDefine.OpenType.PopUp) {
				return;
			}

			if (uiLoadState.UIData.Type == UIDefine.OpenType.FullScreen) 
			{
				UIModel.FullScreenUINames.Remove (UIName);
				// The indexer needs an entry for UIName in PopupUINames; without one it throws
				// KeyNotFoundException.
				foreach(UIDefine.Name popName in UIModel.PopupUINames[UIName])
				{
					UISignalManager.CloseUISignal.Dispatch (popName);
				}
				UIModel.PopupUINames.Remove (UIName);
				// Passing the invalid enum value means no fallback UI is named for the case where
				// no earlier screen can be restored.
				UISignalManager.BackOpenFormerUIsSignal.Dispatch (TypeUtils.GetEnumInvalid<UIDefine.Name> ());
			}
		}

		private void CloseSceneLoadingUI()
		{
			if (UIModel.SceneLoadingUILoadState == null || null == UIModel.SceneLoadingUILoadState.UIView) {
				return;
			}
			UIModel.SceneLoadingUILoadState.UIView.Hide(true);
		}
	}
}
