/*
 * Opens a UI by name using the shared state in UIModel. That state is the ordered ActiveUIViews
 * list (last is top), the FullScreenUINames history, and PopupUINames, which maps each full-screen
 * name to the popups opened over it. SceneLoading is kept outside these lists in a single cached
 * load state. Names missing from the full-screen history go through ShowNewUI; names already in it
 * go through ShowOpenedUI, which unwinds the history back to that screen. Loading runs in a
 * coroutine, and the state changes happen in its callback once the view exists.
 */
using System;
using UnityEngine;
using com.bribevex.Common;


namespace com.bribevex.Context.UI
{
    public class OpenUICommand : UIBaseCommand
    {
        public class CommandParam
        {
            /// <summary>
            /// 要打开的UI界面名
            /// </summary>
            /// <value>
            /// The name of the user interface.
            /// </value>
            public UIDefine.Name UIName { get; set; }
            /// <summary>
            /// 展示界面的参数
            /// </summary>
            /// <value>
            /// The show parameter.
            /// </value>
            public object[] ShowParams { get; set; }
            /// <summary>
            /// 界面打开后执行回调
            /// </summary>
            public Action<UILoadState> FinishCallback{get;set;}
        }

        /// <summary>
        /// 打开用户界面
        /// </summary>
        [Inject]
        public CommandParam Param { get; set; }

        public override void Execute()
        {
            if (UIDefine.Name.SceneLoading == Param.UIName)
            {
                ShowSceneLoadingUI();
                return;
            }
            // Only full-screen names are recorded in this history, so a popup always takes the
            // ShowNewUI path.
            if(!UIModel.FullScreenUINames.Contains(Param.UIName))
            {
                ShowNewUI();
            }
            else
            {
                ShowOpenedUI();
            }
        }

        /// <summary>
        /// 展示过场界面
        /// </summary>
        private void ShowSceneLoadingUI()
        {
            // The scene-loading view is created once and reused; it is never added to
            // ActiveUIViews, which is why the close commands handle it separately.
            if (UIModel.SceneLoadingUILoadState != null)
            {
                UIView uiView = UIModel.SceneLoadingUILoadState.UIView;
                if (null == uiView)
                {
                    LogManager.LogError("Can not instantiate ui " , Param.UIName);
                    return;
                }

                uiView.Show(isPlayTween: false, showParams: Param.ShowParams);

                if (null != Param.FinishCallback)
                {
                    Param.FinishCallback(UIModel.SceneLoadingUILoadState);
                }
            }
            else
            {
                ContextEntranceUtils.StaticStartCoroutine(
                    UIModel.CreateUIView(Param.UIName, uiLoadState =>
                    {
                        // Cached here so later calls reuse this load state instead of loading
                        // another view.
                        UIModel.SceneLoadingUILoadState = uiLoadState;
                        UIView uiView = uiLoadState.UIView;
                        if (null == uiView)
                        {
                            LogManager.LogError("Can not instantiate ui " , Param.UIName);
                            return;
                        }

                        uiView.Show(isPlayTween: false, showParams: Param.ShowParams);

                        if (null != Param.FinishCallback)
                        {
                            Param.FinishCallback(uiLoadState);
                        }
                    }));
            }
        }

        /// <summary>
        /// 展示一个没打开的界面
        /// </summary>
        private void ShowNewUI()
        {
            UILoadState uiLoadState =
                UIModel.GetActiveUILoadState(Param.UIName);
            // A UI that is already active is moved to the end of the list so it becomes the top,
            // then shown again with the new parameters.
            if (uiLoadState != null)
            {
                UIModel.ActiveUIViews.Remove(uiLoadState);
                UIModel.ActiveUIViews.Add(uiLoadState);
                if (null == uiLoadState.UIView)
                {
                    // Still loading: the state has been moved to the top, but no show is run and
                    // FinishCallback is not called.
                    LogManager.LogError(Param.UIName, "还没有加载完");
                    return;
                }
                uiLoadState.UIView.Show(isPlayTween: false, showParams: Param.ShowParams);
                if (null != Param.FinishCallback)
                {
                    Param.FinishCallback(uiLoadState);
                }
                return;
            }

            if (UIModel.GetUIType(Param.UIName) == UIDefine.OpenType.FullScreen)
            {
                // Raised before the asynchronous load starts. On failure it is cleared below; on
                // success this method leaves it set.
                Singleton<UIModel>.Instance.IsShowWaitServerResponse = true;
            }

            ContextEntranceUtils.StaticStartCoroutine(
                UIModel.CreateUIView(Param.UIName, uiLoadState =>
                    {
                        UIView uiView = uiLoadState.UIView;
                        if (null == uiView)
                        {
                            Singleton<UIModel>.Instance.OpenUIStartTime = -1;
                            Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
                            LogManager.LogError("Can not instantiate ui " , Param.UIName);
                            return;
                        }

                        UIDefine.OpenType uiType = UIModel.GetUIType(Param.UIName);
                        //要执行2帧，关闭前一层级才能看到本层加载出来的界面
                        if (uiType == UIDefine.OpenType.FullScreen)
                        {
                            // Previous views are hidden only once the new one has loaded, so the
                            // old screen stays visible while loading.
                            foreach (var uiLoadState1 in UIModel.ActiveUIViews)
                            {
                                if (uiLoadState1 != null && null != uiLoadState1.UIView)
                                {
                                    uiLoadState1.UIView.Hide(true);
                                }
                            }
                            UIModel.ActiveUIViews.Clear();
                            UIModel.FullScreenUINames.Add(uiView.UIName);
                            // Removing first avoids the ArgumentException Dictionary.Add throws on
                            // a duplicate key. Reopening a screen therefore starts it with an
                            // empty popup list.
                            if (UIModel.PopupUINames.ContainsKey(uiView.UIName))
                                UIModel.PopupUINames.Remove(uiView.UIName);
                            UIModel.PopupUINames.Add(uiView.UIName, new System.Collections.Generic.List<UIDefine.Name>());
                        }
                        else if (uiType == UIDefine.OpenType.PopUp)
                        {
                            UIView topActiveUI = UIModel.GetTopActiveUI();
                            if (topActiveUI)
                            {
                                // Stops the screen below from taking raycasts; CloseUICommand
                                // turns this back on.
                                topActiveUI.IsBlocksRaycasts = false;
                            }
                            if (UIModel.FullScreenUINames.Count > 0)
                            {
                                // With an empty history the popup is shown but recorded under no
                                // screen.
                                UIModel.PopupUINames[UIModel.FullScreenUINames[UIModel.FullScreenUINames.Count - 1]].Add(uiView.UIName);
                            }
                        }

                        UIModel.ActiveUIViews.Add(uiLoadState);
                        uiView.Show(isPlayTween: false, showParams: Param.ShowParams);
                        if (null != Param.FinishCallback)
                        {
                            Param.FinishCallback(uiLoadState);

                        }
                    }));
        }

        /// <summary>
        /// 展示一个已经打开的界面
        /// </summary>
        private void ShowOpenedUI()
        {
            UILoadState uiLoadState =
                   UIModel.GetActiveUILoadState(Param.UIName);
            if (uiLoadState != null)
            {
                // Walking backwards lets RemoveAt remove popups without skipping entries. Only
                // popups are closed; the target and any other full-screen views stay active.
                for (int i = UIModel.ActiveUIViews.Count - 1; i >= 0; i--)
                {
                    if (UIModel.ActiveUIViews[i] != null && null != UIModel.ActiveUIViews[i].UIView
                        && UIModel.GetUIType(UIModel.ActiveUIViews[i].UIView.UIName) == UIDefine.OpenType.PopUp)
                    {
                        UIModel.ActiveUIViews[i].UIView.Hide(true);
                        UIModel.ActiveUIViews.RemoveAt(i);
                    }
                }
                uiLoadState.UIView.Show(isPlayTween: false, showParams: Param.ShowParams);

                if (null != Param.FinishCallback)
                {
                    Param.FinishCallback(uiLoadState);
                }
                return;
            }

            // The target is in history but not active: every active view is hidden and the list is
            // cleared before reloading.
            for (int i = UIModel.ActiveUIViews.Count - 1; i >= 0; i--)
            {
                if (null != UIModel.ActiveUIViews[i].UIView)
                {
                    UIModel.ActiveUIViews[i].UIView.Hide(true);
                }
            }
            UIModel.ActiveUIViews.Clear();
            // Pops history entries newer than the target along with their popup lists; the target
            // itself stays. For example, with history [A, B, C] and target A, C and then B are
            // removed, leaving [A].
            for (int i = UIModel.FullScreenUINames.Count - 1; i >= 0; i--)
            {
                if (Param.UIName == UIModel.FullScreenUINames[i])
                {
                    break;
                }
                UIModel.PopupUINames.Remove(UIModel.FullScreenUINames[i]);
                UIModel.FullScreenUINames.RemoveAt(i);
            }
            UIView topUI = UIModel.GetTopActiveUI();
            // Compares against whatever GetTopActiveUI reports after the clear; a match logs an
            // error and stops without loading.
            if (null != topUI && topUI.UIData.Id == Param.UIName)
            {
                LogManager.LogError("重新打开相同界面", Param.UIName);
                return;
            }

            ContextEntranceUtils.StaticStartCoroutine(
                UIModel.CreateUIView(Param.UIName, uiLoadState =>
                    {
                        UIView uiView = uiLoadState.UIView;
                        if (null == uiView)
                        {
                            LogManager.LogError("Can not instantiate ui ",  Param.UIName);
                            return;
                        }

                        UIDefine.OpenType uiType = UIModel.GetUIType(Param.UIName);
                        // The target is already the newest history entry, so it is not pushed
                        // again. Its recorded popup list is kept, but none of those popups are
                        // reopened here.
                        if (uiType == UIDefine.OpenType.FullScreen)
                        {
                            //隐藏之前的界面 不会加载
                        }
                        else if (uiType == UIDefine.OpenType.PopUp)
                        {
                            // topUI was captured before the load started, so it is that view whose
                            // raycasts are turned off, not the current top.
                            if (null != topUI)
                            {
                                topUI.IsBlocksRaycasts = false;
                            }
                        }

                        UIModel.ActiveUIViews.Add(uiLoadState);
                        uiView.Show(isPlayTween: false, showParams: Param.ShowParams);
                        if (null != Param.FinishCallback)
                        {
                            Param.FinishCallback(uiLoadState);

                        }
                    }));
        }
    }
}
