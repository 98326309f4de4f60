/*
 * Starts the UI layer: records the context view as the UI root, sets up the canvases from the UI
 * canvas object, then initializes tweening. Canvas setup registers first-level canvases by name
 * and picks out named canvases and cameras. It applies the screen device's camera rects and scaler
 * matching and finds children of the UITop canvas. It also starts prefab loads whose callbacks
 * fill further UIModel fields later.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// UI系统启动命令
    /// </summary>
    public class UIStartCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { get; set; }

        [Inject]
        public UIModel UIModel { get; set; }

        public override void Execute()
        {
            UIModel.RootTransform = ContextView.transform;
            // InitCanvas catches its own exceptions, so InitDoTween below runs even when canvas
            // setup stops partway.
            InitCanvas(Singleton<UIModel>.Instance.UICanvasGo);
            TweenBase.InitDoTween();
        }

        private void InitCanvas(GameObject uiCanvases)
        {
            try
            {
                if (null == uiCanvases)
                {
                    LogManager.LogError("UICanvasGo错误");
                    return;
                }

                // 初始化所有画布
                Canvas[] canvases = uiCanvases.GetComponentsInChildren<Canvas>(true);
                foreach (Canvas one in canvases)
                {
                    // 记录第一级画布
                    if (one.transform.parent != uiCanvases.transform)
                    {
                        continue;
                    }
                    UIModel.Canvases.Add(one.name, one);
                }
                UIModel.SceneCanvas = TransformHelper.GetComponentByName<Canvas>(uiCanvases.transform, "SceneCanvas");
                UIModel.BattleCanvas = TransformHelper.GetComponentByName<Canvas>(uiCanvases.transform, "BattleCanvas");
                UIModel.SceneBackgroundElementView = Singleton<UIModel>.Instance.SceneCanvas.GetComponentInChildren<SceneBackgroundElementView>(true);
                UIModel.UI2DCamera = TransformHelper.GetComponentByName<Camera>(uiCanvases.transform, "UI2DCamera");
                UIModel.UI2DCamera.rect = ManagerMediator.ScreenDevice.CameraRect;
                UIModel.UI2DHighlightCamera = TransformHelper.GetComponentByName<Camera>(uiCanvases.transform, "UI2DHighlightCamera");
                UIModel.UI2DHighlightCamera.rect = ManagerMediator.ScreenDevice.CameraRect;
                UIModel.UI3DCamera = TransformHelper.GetComponentByName<Camera>(uiCanvases.transform, "UI3DCamera");
                UIModel.UI3DCamera.rect = ManagerMediator.ScreenDevice.CameraRect;
                GameObjectHelper.SetActiveSilent(UIModel.UI3DCamera.gameObject, false);

                // Only canvases that carry a CanvasScaler get the device's width/height match; the
                // others are left unchanged.
                foreach (Canvas uiCanvase in UIModel.Canvases.Values)
                {
                    CanvasScaler canvasScaler = uiCanvase.GetComponent<CanvasScaler>();
                    if (canvasScaler == null)
                    {
                        continue;
                    }
                    canvasScaler.matchWidthOrHeight = ManagerMediator.ScreenDevice.MatchWidthOrHeight;
                }
                
                // 初始化UIModel
                UIModel.UIMask = TransformHelper.GetComponentByName<Transform>(UIModel.Canvases[SortingLayerType.UITop.ToString()].transform, "UIMask").gameObject;
                UIModel.UIBlockRaycast = TransformHelper.GetComponentByName<Transform>(UIModel.Canvases[SortingLayerType.UITop.ToString()].transform, "UIBlockRaycast").gameObject;
                UIModel.WaitServerResponse = TransformHelper.GetComponentByName<Transform>(UIModel.Canvases[SortingLayerType.UITop.ToString()].transform, "WaitServerResponse").gameObject;
                UIModel.UIPrefabRoot = TransformHelper.GetComponentByName<Transform>(uiCanvases.transform, "UIPrefabRoot");
                // These two callbacks ignore ok and assign from go through an as cast, so
                // GuangBoColumn is null whenever go is not a GameObject.
                RInstancePrefabLoader.Load(PathUtils.CombinePath(PathUtils.PrefabsUIsResourcePath, "Chat/GuangBoColumn"), true, UIModel.Canvases[SortingLayerType.UITop.ToString()].transform, (ok, go) => UIModel.GuangBoColumn = go as GameObject);
                RInstancePrefabLoader.Load(PathUtils.TopNoticeResourcePath, true, UIModel.Canvases[SortingLayerType.UITop.ToString()].transform, (ok, go) => UIModel.TopNotice = AutoInjectUI.TouchAutoInjectUI<TopNoticeElementView>(go as GameObject));

                RInstancePrefabLoader.Load(PathUtils.IdiomRedEnvelopeElementViewResourcePath,
                    true, 
                    UIModel.Canvases[SortingLayerType.UITop.ToString()].transform, (ok, go) =>
                    {
                        // BallModel and NewerRedCoinModel are initialized only after this prefab
                        // loads successfully; on failure neither init runs.
                        if (!ok)
                        {
                            return;
                        }
                        Singleton<BallModel>.Instance.RedPckageInit();
                        Singleton<NewerRedCoinModel>.Instance.MessageInit();
                    });
            }
            catch (System.Exception e)
            {
                // Any exception ends InitCanvas at that step; assignments made before it stay in
                // place.
                LogManager.LogException(e);
            }
        }
    }
}
