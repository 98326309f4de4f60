/*
 * Closes a UI the user opened. Scene loading is handled apart from the other UIs through its
 * cached load state. Other UIs are removed from the active list and hidden. A full-screen UI is
 * dropped from history along with its popup list, and the back-open signal is dispatched. A popup
 * gives raycasts back to the screen now on top and is removed from the popup list of the newest
 * full-screen entry.
 */
using System;
using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
	/// <summary>
	/// CLose user interface which be openned by user's operation.
	/// </summary>
	public class CloseUICommand : UIBaseCommand {
		[Inject] public UIDefine.Name UIName { get; set; }

		public override void Execute() {
			if (UIDefine.Name.SceneLoading== UIName) {
				CloseSceneLoadingUI ();
				return;
			}
				
			UILoadState uiLoadState = 
				UIModel.GetActiveUILoadState (UIName);
			if (uiLoadState == null) {
				return;
			}

			// Removing before the type checks means GetTopActiveUI below no longer sees the UI
			// being closed.
			UIModel.ActiveUIViews.Remove (uiLoadState);
			if (null != uiLoadState.UIView) {
				uiLoadState.UIView.Hide(true);
			}

			UIDefine.OpenType uiType = 
				uiLoadState.UIData.Type;
			if (uiType == UIDefine.OpenType.FullScreen) {
				UIModel.FullScreenUINames.Remove (UIName);

				UIModel.PopupUINames.Remove (UIName);
				// Its popups are not closed one by one here; only their recorded list is
				// discarded.
				UISignalManager.BackOpenFormerUIsSignal.Dispatch (TypeUtils.GetEnumInvalid<UIDefine.Name> ());

			} else if (uiType == UIDefine.OpenType.PopUp) {

				UIView topActiveUI = UIModel.GetTopActiveUI ();
				if (topActiveUI) {
					// Undoes the raycast blocking that the open commands apply to the screen under
					// a new popup.
					topActiveUI.IsBlocksRaycasts = true;
				}
				if (UIModel.FullScreenUINames.Count > 0) {
					// Assumes the popup belongs to the newest full-screen entry; the indexer
					// throws if that entry has no popup list.
					UIModel.PopupUINames [UIModel.FullScreenUINames [UIModel.FullScreenUINames.Count - 1]].Remove (UIName);
				}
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
