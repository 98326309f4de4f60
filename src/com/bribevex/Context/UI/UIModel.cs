/*
 * Holds shared UI state and does the work of building, caching and ticking UI views. CreateUIView
 * is a coroutine: it reuses a cached view when one exists, or clones the canvas for the UI's
 * sorting layer, loads the configured prefab into the clone, attaches the UIView type registered
 * for the name, and passes the resulting UILoadState to a callback. Tick forwards frame time to
 * the scene-loading view and each active view, then runs TickCached. TickCached disposes cached
 * views that have expired or were marked for removal. The model also creates per-UI cameras for 3D
 * actors, keeps per-UI show parameters across openings, and shows or hides the mask, raycast
 * blocker and wait overlay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using Wintellect.PowerCollections;

namespace com.bribevex.Context.UI
{
	public class UIModel: Singleton<UIModel>
	{
		/// <summary>
		/// Entry for a closed view kept for reuse. It is a struct, so a value read from
		/// CachedUIViewDict is a copy, and changing it does not change the dictionary entry.
		/// </summary>
		public struct CachedUIView
		{
			/// <summary>
			/// UI删除时间 单位：秒
			/// </summary>
			public float DestroyTimeInSeconds;

			/// <summary>
			/// DestroyTimeInSeconds is compared against the current run time in TickCached, so it
			/// acts as an absolute deadline and not a duration.
			/// </summary>
			public UILoadState UILoadState;
		}

		/// <summary>
		/// Vertical spacing in world units between the cameras that GetUI3DActorCamera creates, one
		/// step per UI name value.
		/// </summary>
		public const float UI3DActorCameraDistance = 20f;
		public const float ShowWaitTime = 0.1f;

        /// <summary>
        /// Run time of the last expiry scan. It starts at 0, so the first scan happens once the run
        /// time reaches the 10-second interval.
        /// </summary>
        private float _lastCheckCachedUIViewTimeInSeconds;
		private const float _checkCachedUIViewIntervalInSeconds = 10f;

        /// <summary>
        /// 计时器
        /// </summary>
        public long OpenUIStartTime;

		/// <summary>
		/// A value of -1 means no timer is running. Otherwise the elapsed server time is compared
		/// with ShowWaitTime * 1000 = 100. For example, a start at 5000 and a server time of 5150
		/// give 150 &gt;= 100, so the result is true.
		/// </summary>
		public bool IsShowWait {
			get {
                if(OpenUIStartTime == -1) {
                    return false;
                } else {
                    bool waittime =  ManagerMediator.SystemTimeManager.ServerTime - OpenUIStartTime >= ShowWaitTime * 1000;
                    LogManager.LogError(ManagerMediator.SystemTimeManager.ServerTime - OpenUIStartTime);
                    return waittime;
                }
			}
		}
        /// <summary>
        /// Kept in order, and GetTopActiveUI treats the last entry as the top view.
        /// </summary>
        public readonly List<UILoadState> ActiveUIViews = new List<UILoadState>();
		public readonly List<UIDefine.Name> FullScreenUINames = new List<UIDefine.Name>();
		public readonly Dictionary<UIDefine.Name, List<UIDefine.Name>> PopupUINames = new Dictionary<UIDefine.Name, List<UIDefine.Name>>();
		/// <summary>
		/// name-camera
		/// </summary>
        public readonly Dictionary<UIDefine.Name, Camera> UI3DActorCameras = new Dictionary<UIDefine.Name, Camera>();
		/// <summary>
		/// Created on demand by GetStateKeepParam and never removed, Clear included, so the stored
		/// parameters outlive individual openings of a UI.
		/// </summary>
		private readonly Dictionary<UIDefine.Name, UIView.ShowParam> _stateKeepParams = new Dictionary<UIDefine.Name, UIView.ShowParam>();

		public readonly Dictionary<UIDefine.Name, CachedUIView> CachedUIViewDict = new Dictionary<UIDefine.Name, CachedUIView>();
		/// <summary>
		/// Names waiting to be disposed. DestroyAllCachedUIViews and the periodic scan add to it,
		/// and TickCached empties it.
		/// </summary>
		public Set<UIDefine.Name> NextCheckDestroyedCachedUIViews = new Set<UIDefine.Name>();

        public UILoadState SceneLoadingUILoadState { get; set; }

		public GameObject UICanvasGo { get; set; }

		public Camera UI2DCamera { get; set; }

		public Camera UI2DHighlightCamera { get; set; }

		public Camera UI3DCamera { get; set; }

		public Canvas SceneCanvas { get; set; }

		public Canvas BattleCanvas { get; set; }

		public SceneBackgroundElementView SceneBackgroundElementView { get; set; }

		public readonly Dictionary<string, Canvas> Canvases = new Dictionary<string, Canvas>();

		/// <summary>
		/// Only the setter is public, so outside code reads the state through IsUIMaskShow.
		/// </summary>
		public GameObject UIMask { private get; set; }

		public GameObject UIBlockRaycast { private get; set; }

		public GameObject WaitServerResponse { private get; set; }

		public GameObject GuangBoColumn { get; set; }
        public SceneTankActorController SceneTankActorController;

		/// <summary>
		/// 全局提示
		/// </summary>
		public TopNoticeElementView TopNotice { get; set; }

        
        public UnityEngine.Transform RootTransform;
        public UnityEngine.Transform UIPrefabRoot { get; set; }

		/// <summary>
		/// The getter uses activeInHierarchy, so it reports false when an inactive parent hides the
		/// mask. The setter does nothing until UIMask has been assigned.
		/// </summary>
		public bool IsUIMaskShow {
			get { return null != UIMask && UIMask.activeInHierarchy; }
			set {
				if(null == UIMask) {
					return;
				}
				UIMask.SetActiveSilent(value);
			}
		}

		public bool UIBlockRaycastShow {
			get { return null != UIBlockRaycast && UIBlockRaycast.activeInHierarchy; }
			set {
				if(null == UIBlockRaycast) {
					return;
				}
				UIBlockRaycast.SetActiveSilent(value);
			}
		}

		public bool IsShowWaitServerResponse {
			get { return null != WaitServerResponse && WaitServerResponse.activeInHierarchy; }
			set {
				if(null == WaitServerResponse) {
					return;
				}
				WaitServerResponse.SetActiveSilent(value);
			}
		}

		/// <summary>
		/// Disposes every cached view and the scene-loading view, and empties the view lists.
		/// UI3DActorCameras, the state-keep parameters and NextCheckDestroyedCachedUIViews are left
		/// untouched.
		/// </summary>
		public void Clear()
		{
			foreach (var uiLoadState in CachedUIViewDict.Values) {
				if (uiLoadState.UILoadState != null) {
					uiLoadState.UILoadState.DoDispose();
				}
			}
			if (SceneLoadingUILoadState != null) {
				SceneLoadingUILoadState.DoDispose();
			}
			SceneLoadingUILoadState = null;
			CachedUIViewDict.Clear();
			ActiveUIViews.Clear();
			PopupUINames.Clear();
			FullScreenUINames.Clear();
		}

		/// <summary>
		/// Canvases are keyed by the enum's name string. A value outside the enum returns null with
		/// no log, while a defined value with no registered canvas logs an error and returns null.
		/// </summary>
		public Canvas GetCanvas(SortingLayerType sortingLayerType) {
			if (!TypeUtils.IsEnumDefined<SortingLayerType>(sortingLayerType)) {
				return null;
			}
			string sortingLayerTypeAsString = sortingLayerType.ToString();

			if (!Canvases.ContainsKey(sortingLayerTypeAsString)) {
				LogManager.LogError("Can't find canvas of ", sortingLayerTypeAsString);
				return null;
			}
			return Canvases[sortingLayerTypeAsString];
		}

		public bool IsUIActive(UIDefine.Name id) {
			return null != GetActiveUI(id);
		}

        public UILoadState GetActiveUILoadState(UIDefine.Name id) {
            return ActiveUIViews.Find((tempUILoadState) => {
				return (tempUILoadState.UIName == id);
			});
        }

		public UIView GetActiveUI(UIDefine.Name id) {
            UILoadState uiLoadState = GetActiveUILoadState(id);
			if (uiLoadState == null) {
				return null;
			}
			return uiLoadState.UIView;
		}

		/// <summary>
		/// Returns the view of the last entry in ActiveUIViews, or null when the list is empty.
		/// </summary>
		public UIView GetTopActiveUI() {
            UILoadState uiLoadState = null;
			int i = ActiveUIViews.Count - 1;
			while (i >= 0) {
				uiLoadState = ActiveUIViews[i];
				break;
			}
            if (uiLoadState == null) {
				return null;
			}
            return uiLoadState.UIView;
		}

		/// <summary>
		/// A name with no config entry is treated as a full-screen UI.
		/// </summary>
		public UIDefine.OpenType GetUIType(UIDefine.Name id) {
			UIConfig.UIData uiData = ManagerMediator.ConfigManager.UIConfig.Find(id);
			if (uiData == null) {
				return UIDefine.OpenType.FullScreen;
			} else {
				return uiData.Type;
			}
		}

		public void Tick(float deltaTimeInSecond) {
			if (null != SceneLoadingUILoadState && null != SceneLoadingUILoadState.UIView) {
				SceneLoadingUILoadState.UIView.OnTickSignal.Dispatch(deltaTimeInSecond);
			}

            foreach(UILoadState tempUiLoadState in ActiveUIViews) {
                if(tempUiLoadState == null || null == tempUiLoadState.UIView) {
					return;
				}
                tempUiLoadState.UIView.OnTickSignal.Dispatch(deltaTimeInSecond);
			}

			// Expiry and disposal of cached views is driven from the frame tick.
			TickCached();
		}

        
		/// <summary>
		/// create ui View 
		/// </summary>
		public IEnumerator CreateUIView(UIDefine.Name uiName, Action<UILoadState> action) {
            Singleton<LogManager>.Instance.StartWatch(LogManager.StopWatchType.UI);
            Singleton<LogManager>.Instance.ResetWatch(LogManager.StopWatchType.Monitoring);
            CachedUIView cachedUIView;
			if (CachedUIViewDict.TryGetValue(uiName, out cachedUIView)) {
				CachedUIViewDict.Remove(uiName);
				action(cachedUIView.UILoadState);
				yield break;
			}

			UIConfig.UIData uiData = ManagerMediator.DataManager.ConfigManager.UIConfig.Find(uiName);
			if (uiData == null) {
				LogManager.LogError("没有配置", uiName);
				yield break;
			}

			KeyValuePair<Type, GameObject> uiViewTypePair;
			if (!UIDefine.NameDefineDict.TryGetValue(uiName, out uiViewTypePair)) {
                LogManager.LogError(uiName, "没有定义类型");
				yield break;
			}
			Canvas canvas = GetCanvas(uiData.SortingLayerType);
			if (null == canvas) {
				LogManager.LogError("找不到UI对应的Canvas");
				yield break;
			}
            

            // Each view gets its own copy of the layer's canvas under the same parent, and the
            // copy is stored on the view as uiView.Canvas.
            GameObject newCanvasGO = GameObjectHelper.Instantiate(canvas.gameObject, canvas.transform.parent, null);
			if (null == newCanvasGO) {
				LogManager.LogError(uiName, "无法得到Canvas");
				yield break;
			}

			//删掉Prefab上其他的代码，以保证背景图能填充背景
			var needDestroyList = new List<Transform>();
			foreach (Transform transform in newCanvasGO.transform) {
				needDestroyList.Add(transform);
			}
			for (int i = 0; i < needDestroyList.Count; i++) {
				GameObjectHelper.DestroyImmediate(needDestroyList[i].gameObject);
			}


            RInstancePrefabLoader assetLoader = RInstancePrefabLoader.Load(uiData.PrefabPath, false, newCanvasGO.transform);
			if (assetLoader == null) {
				LogManager.LogError("Can not load ui ", uiName, " of ", uiData.PrefabPath);
				yield break;
			}

			var uiLoadState = new UILoadState {
				UIName = uiName,
				UIData = uiData,
				UIResourceLoader = assetLoader,
			};

			// Suspends the coroutine until the prefab loader finishes.
			yield return AbstractResourceLoader.WaitForCompleteAsync(assetLoader);

			if (!assetLoader.IsSuccess) {
				LogManager.LogError("无法加载预设", uiData.PrefabPath);
				yield break;
			}
            //增加隐藏
            assetLoader.InstanceAsset.SetActive(false);

			assetLoader.InstanceAsset.SetLayer(newCanvasGO.layer, true);

			// The component type comes from the Key of the NameDefineDict entry; the GameObject in
			// the pair is not used here.
			var uiView = assetLoader.InstanceAsset.AddComponent(uiViewTypePair.Key) as UIView;
			if (null == uiView) {
				LogManager.LogError("Can not get uiView of ui ", uiName, " of ", uiData.PrefabPath);
				yield break;
			}
           
            uiLoadState.UIView = uiView;
			uiView.UILoadState = uiLoadState;
			uiView.UIData = uiData;
			uiView.SortingLayerType = uiData.SortingLayerType;
			uiView.UIName = uiName;
			uiView.Canvas = newCanvasGO.GetComponent<Canvas>();

			var quitButonTran = uiView.RectTransform.transform.Find("Quit");
			// Notch insets apply when the view has no "Quit" child or its "Quit" child has a
			// Button, and only to views whose anchorMin and anchorMax both differ from the centre.
			// With a distance of 40 in landscape, offsetMin becomes (40,0) and offsetMax becomes
			// (-40,0), pulling both side edges in by 40.
			if (null == quitButonTran || null != quitButonTran.GetComponent<UnityEngine.UI.Button>()) { //适配刘海屏
				if (ManagerMediator.ScreenDevice.IsNotchInScreen && uiView.RectTransform.anchorMax != 0.5f * Vector2.one && uiView.RectTransform.anchorMin != 0.5f * Vector2.one) {
					var distance = ManagerMediator.ConfigManager.ClientConfig.LiuHaiScreenEdgeDistance;
					if (ManagerMediator.ScreenDevice.IsLandscape) {
						uiView.RectTransform.offsetMax = new Vector2(-distance, 0);
						uiView.RectTransform.offsetMin = new Vector2(distance, 0);
					} else {
						uiView.RectTransform.offsetMax = new Vector2(0, -distance);
						uiView.RectTransform.offsetMin = new Vector2(0, distance);
					}
				}
			}
            Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "instantiate:" + uiName);
            Singleton<LogManager>.Instance.StartWatch(LogManager.StopWatchType.Monitoring);

            Singleton<AutoUIInjectFactory>.Instance.GetUIInject(uiView);
            Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.Monitoring, "GetUIInject:" + uiName);
            Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "CreateUIView:"+ uiName);

            Singleton<LogManager>.Instance.AddatlasObjList(assetLoader.InstanceAsset,uiName);
            action(uiLoadState);
		}

        
        /// <summary>
        /// Returns the existing camera for the name if there is one. Otherwise it clones UI3DCamera
        /// and raises it by (int)id * 20 units, so the name with value 3 sits 60 units above the
        /// template. The field of view is cast to int, so 45.7 becomes 45.
        /// </summary>
        public Camera GetUI3DActorCamera(UIDefine.Name id) {
			UIConfig.UIData uiData = ManagerMediator.DataManager.ConfigManager.UIConfig.Find(id);
			if (uiData == null) {
				LogManager.LogError("没有配置", id);
				return null;
			}
			Camera wCameraToReturn;
			if (UI3DActorCameras.TryGetValue(id, out wCameraToReturn)) {
				return wCameraToReturn;
			}
			wCameraToReturn = GameObjectHelper.Instantiate(UI3DCamera.gameObject, null, UI3DCamera.transform.position + Vector3.up * (int)id * UI3DActorCameraDistance, UI3DCamera.transform.rotation).GetComponent<Camera>();
			if (null == wCameraToReturn) {
				LogManager.LogError("不能创建UI3DActor的摄像机", id);
				return null;
			}
			wCameraToReturn.name += id.ToString();
			// The render texture is copied per camera, so each camera owns its own target, which
			// RemoveUI3DActorCamera destroys. The light prefab is loaded only if the UI is active
			// when the texture arrives.
			RSimpleResourceLoader<RRenderTextureLoader, RenderTexture>.Load(PathUtils.UI3DActorRenderTextureResourcePath, (isOk, renderTexture) =>
			{
				if (!isOk || null == renderTexture) {
					LogManager.LogError("无法加载", PathUtils.UI3DActorRenderTextureResourcePath);
					return;
				}
                
                wCameraToReturn.targetTexture = UnityEngine.Object.Instantiate(renderTexture);

				var ui = GetActiveUI(id);
                if (ui == null)
                {
                    LogManager.LogError(id," don`t actiove!");
                    return;
                }

                RInstancePrefabLoader.Load(ui.GetLightPath(), true, wCameraToReturn.transform);//加载对应的灯光
			});
			// The camera is registered right after the load is started, so later calls for the
			// same name return this camera without cloning again.
			UI3DActorCameras.Add(id, wCameraToReturn);
			wCameraToReturn.fieldOfView = (int)uiData.UI3DCameraFieldOfView;
			wCameraToReturn.gameObject.SetActiveSilent(true);
			return wCameraToReturn;
		}

		public void RemoveUI3DActorCamera(UIDefine.Name id) {
			Camera tCamera;
			if (!UI3DActorCameras.TryGetValue(id, out tCamera)) {
				return;
			}
			// The target texture is detached before it is destroyed, so the camera never points at
			// a destroyed texture.
			var tRenderTexture = tCamera.targetTexture;
			tCamera.targetTexture = null;
			if (null != tRenderTexture) {
				UnityEngine.Object.DestroyImmediate(tRenderTexture);
			}
			tCamera.gameObject.Destroy();
			UI3DActorCameras.Remove(id);
		}
        
        
        /// <summary>
        /// Creates a parameter with a null argument the first time a name is asked for. Later calls
        /// return the same instance, so changes a caller makes to it are kept.
        /// </summary>
        public UIView.ShowParam GetStateKeepParam(UIDefine.Name id) {
            UIView.ShowParam tStateKeepParam;
			if (_stateKeepParams.TryGetValue(id, out tStateKeepParam)) {
				return tStateKeepParam;
			}
            tStateKeepParam = new UIView.ShowParam(null);
			_stateKeepParams.Add(id, tStateKeepParam);
			return tStateKeepParam;
		}

		/// <summary>
		/// Marks for disposal only the entries with no load state, no view, or a UI flagged for
		/// recycling on scene change. Other cached views stay until they expire.
		/// </summary>
		public void DestroyAllCachedUIViews()
		{
			NextCheckDestroyedCachedUIViews.Clear();
			foreach (var c in CachedUIViewDict)
			{
				if(null == c.Value.UILoadState
					|| null == c.Value.UILoadState.UIView 
					|| c.Value.UILoadState.UIView.UIData.IsRecyleImmediatelyOnChangeScene) {
					NextCheckDestroyedCachedUIViews.Add(c.Key);
				}
			}
			TickCached();
		}

		private void TickCached() {
			float currentTimeInSeconds = ManagerMediator.SystemTimeManager.GetCurrentRunTimeBySeconds();
			// Expired entries are found only every 10 seconds. With the last scan at 100, a call
			// at 108 skips the scan and a call at 110 runs it, so an entry whose deadline is 105
			// is disposed at 110.
			if (currentTimeInSeconds - _lastCheckCachedUIViewTimeInSeconds >= _checkCachedUIViewIntervalInSeconds) {
				foreach (var c in CachedUIViewDict)
				{
					if(null == c.Value.UILoadState || c.Value.DestroyTimeInSeconds <= currentTimeInSeconds) {
						NextCheckDestroyedCachedUIViews.Add(c.Key);
					}
				}
				_lastCheckCachedUIViewTimeInSeconds = currentTimeInSeconds;
			}

			int tempCount = NextCheckDestroyedCachedUIViews.Count;
			// Marked names run through on every call, not only on scan ticks, so a name added by
			// DestroyAllCachedUIViews is disposed right away.
			foreach (UIDefine.Name name in NextCheckDestroyedCachedUIViews) {
				CachedUIView cachedUIView;
				if (CachedUIViewDict.TryGetValue(name, out cachedUIView)) {
					if(null != cachedUIView.UILoadState) {
                        cachedUIView.UILoadState.DoDispose();
					}
					CachedUIViewDict.Remove(name);
				}
			}
			// The count is taken before the loop. An empty set returns early, and otherwise the
			// set is emptied once all its names are handled.
			if (tempCount <= 0) {
				return;
			}
			NextCheckDestroyedCachedUIViews.Clear();
		}

        public static void ReleaseUIResource(Transform transform) {
            RSpriteLoader.ReleaseAllSprites(transform);
            RFontLoader.ReleaseAllFonts(transform);
        }
        //ugui
        public T InitUIView<T>(string path, Transform parentTransform) where T : class
        {
            RInstancePrefabLoader prefabLoader = RInstancePrefabLoader.Load(path, true, parentTransform);
            T t = AutoInjectUI.TouchAutoInjectUI(prefabLoader.InstanceAsset, typeof(T)) as T;
            if (t == null) LogManager.LogError(typeof(T), " == null  path: ", path);

            return t;

        }

    }
}
