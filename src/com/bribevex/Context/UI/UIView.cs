/*
 * Base view for UI screens, sharing state through the UIModel singleton. After injection,
 * StartView buckets child tween groups by type and runs the init hooks. Show activates the canvas,
 * may lift a popup onto a higher sorting-layer canvas, reruns the hooks, plays show tweens and can
 * schedule an auto-close. Hide runs OnHide, hands the hide tweens to a delayed task that later
 * deactivates the canvas, and at once caches the view in UIModel. Auto-close and hide completion
 * share one task group per UIName, which both Show and Hide stop before scheduling.
 */
namespace com.bribevex.Context.UI
{
    using Common;
    using SDK;
    using SDK.UI;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Game;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    public class UIView : UIViewBase, IAutoInjectUI
    {
        public UILoadState UILoadState { get; set; }

        public UIConfig.UIData UIData { get; set; }

        public UIDefine.Name UIName { get; set; }

        public bool IsActive { get; set; }

        public SortingLayerType SortingLayerType { get; set; }

        public Transform Transform { get { return transform; } }

        private            Canvas _canvas;
        /// <summary>
        /// The setter needs a non-null canvas: it reparents this view under the canvas without
        /// keeping world position, so destroying that canvas also destroys the view.
        /// </summary>
        public Canvas Canvas
        {
            get { return _canvas; }
            set
            {
                _canvas = value;
                TransformHelper.SetParentSilent(transform, _canvas.transform, false);
            }
        }

        public bool IsBlocksRaycasts { get { return gameObject.TouchComponent<CanvasGroup>().blocksRaycasts; } set { gameObject.TouchComponent<CanvasGroup>().blocksRaycasts = value; } }

        /// <summary>
        /// Hides by CanvasGroup alpha only (1 or 0); the GameObject stays active and raycast
        /// blocking is left as it was.
        /// </summary>
        public bool IsVisible { set { gameObject.TouchComponent<CanvasGroup>().alpha = value ? 1 : 0; } }

        private RInstancePrefabLoader _currencyTiaoLoader;

        private RectTransform _rectTransform;

        public RectTransform RectTransform
        {
            // Fetched once and cached on first read.
            get { return _rectTransform ?? (_rectTransform = GetComponent<RectTransform>()); }
        }

        /// <summary>
        /// Both tween arrays are gathered on the first Show or Hide, inactive children included,
        /// and reused afterwards, so tweens added later are not seen.
        /// </summary>
        [NonSerialized] private UIShowTween[] _uiShowTweens;

        [NonSerialized] private UIHideTween[] _uiHideTweens;

        /// <summary>
        /// Indexed by UIActorGroupType; RefreshUIActorGroup creates three slots, each null until a
        /// group of that type is found.
        /// </summary>
        [NonSerialized] public List<UIActorGroupList> UIActorGroups;

        /// <summary>
        /// Set by StartView; until then Show skips the init hooks, since StartView runs them
        /// itself.
        /// </summary>
        private bool _isViewStartedEver;

        protected IActorController ActorController;

        /// <summary>
        /// Holds the object array passed to Show, read by index; a null array becomes an empty
        /// list.
        /// </summary>
        public class ShowParam
        {
            readonly List<object> _params;

            public ShowParam(object[] param)
            {
                if (param == null)
                {
                    _params = new List<object>();
                    return;
                }

                _params = param.ToList();
            }

            /// <summary>
            /// No bounds check here, so an index outside the list throws
            /// ArgumentOutOfRangeException.
            /// </summary>
            public bool IsTargetType<T>(int index)
            {
                return _params[index] is T;
            }

            /// <summary>
            /// An out-of-range index gives defaultValue, but an in-range item of another type
            /// throws on the cast; with params {5}, GetParam&lt;int&gt;(1, -1) is -1 and
            /// GetParam&lt;string&gt;(0) throws.
            /// </summary>
            public T GetParam<T>(int index = 0, T defaultValue = default(T))
            {
                if (index >= 0 && index < _params.Count)
                    return (T)_params[index];

                return defaultValue;
            }

            /// <summary>
            /// A negative index is ignored; inside the list the slot is overwritten; past the end
            /// the list grows to index + 1 items through Resize, whose factory yields value.
            /// </summary>
            public void SetParam<T>(int index, T value)
            {
                if(index<0)
                    return;
                if (index < _params.Count)
                {
                    _params[index] = value;
                }
                else
                {
                    _params.Resize(index + 1, () => value);
                }
            }
        }

        public ShowParam ShowParams
        {
            get;
            private set;
        }

        public bool IsBackOpen
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Ignores uiName and accepts every name.
        /// </summary>
        public static bool CanBackOpenTo(UIDefine.Name uiName)
        {
            return true;
        }

        /// <summary>
        /// Read from UIModel by UIName on each access rather than stored on the view.
        /// </summary>
        public ShowParam StateKeepParam
        {
            get
            {
                return Singleton<UIModel>.Instance.GetStateKeepParam(UIName);
            }
        }

        public IUIDynamicEffectController BeginnerGuideView { get; set; }

        [System.Serializable]
        public class UIActorGroupList
        {
            public List<TweenGroup> UIActorGroups = new List<TweenGroup>();

            public void Clear()
            {
                UIActorGroups.Clear();
            }
        }
        
        /// <summary>
        /// The base version returns null, so unless a subclass overrides it InitUIActor and
        /// HideActor do nothing and ShowUI3DActorAsync logs and stops; it logs an error when an
        /// actor other than a SceneTankActorController is set.
        /// </summary>
        protected virtual RawImage GetActorShow()
        {
            if (null != ActorController && !(ActorController is SceneTankActorController))
            {
                LogManager.LogError("需要重写RawImage GetActorShow()");
            }
            return null;
        }

        public virtual string GetLightPath()
        {
            return PathUtils.UI3DLightResourcePath;
        }

        /// <summary>
        /// Looked up on every read from the camera UIModel holds for this UIName; null when none is
        /// registered.
        /// </summary>
        public RenderTexture UI3DRenderTexture
        {
            get
            {
                Camera uiActorCamera = Singleton<UIModel>.Instance.GetUI3DActorCamera(UIName);
                return null == uiActorCamera
                    ? null
                    : uiActorCamera.targetTexture;
            }
        }

        public readonly ClickSignal OnClickSignal = new ClickSignal();

        /// <summary>
        /// InitAfterShow resets this signal's listeners to UpdateView and Hide removes them, so
        /// UpdateView is registered only while shown.
        /// </summary>
        public readonly TickSignal OnTickSignal = new TickSignal();

        /// <summary>
        /// Read in StartView and Show; in Show it only gates a timing log line.
        /// </summary>
        protected virtual bool IsShowCurrencyItems
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Runs once injection is done: buckets tween groups, marks the view started, then runs
        /// both init hooks under a UI stopwatch; a throw from a hook is logged, not rethrown.
        /// </summary>
        [PostConstruct]
        public virtual void StartView()
        {
            RefreshUIActorGroup();

            _isViewStartedEver = true;

            try
            {
                Singleton<LogManager>.Instance.StartWatch(LogManager.StopWatchType.UI);

                InitAfterShow();
                AfterInitAfterShow();
                Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "InitAfterShow:" + UIName);
                var isShowCurrencyItems = IsShowCurrencyItems;
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }

        /// <summary>
        /// Zeroes the extra cache time, releases both loaders and destroys the canvas at once,
        /// which takes this view with it because the Canvas setter parented it there.
        /// </summary>
        public void DestroyUI()
        {
            UIData.ExtraCacheTime = 0;

            AbstractResourceLoader.Release(ref _currencyTiaoLoader);

            AbstractResourceLoader.Release(ref UILoadState.UIResourceLoader);

            if (null != _canvas)
            {
                _canvas.gameObject.DestroyImmediate();
                _canvas = null;
            }
        }

        /// <summary>
        /// Puts this view into UIModel's cache with a destroy deadline. SceneLoading is never
        /// cached, and a name already cached is logged and skipped, since Dictionary.Add would
        /// throw on the duplicate key.
        /// </summary>
        public void RecycleUIView()
        {
            if (UIDefine.Name.SceneLoading == UIName)
            {
                return;
            }

            if (Singleton<UIModel>.Instance.CachedUIViewDict.ContainsKey(UIName))
            {
                LogManager.LogError("不能回收已经缓存的UI", UIName);
                return;
            }

            // Deadline = run time in seconds + (int)CacheType * 60 + ExtraCacheTime; at 1000 s
            // with a CacheType worth 2 and ExtraCacheTime 30 that is 1000 + 120 + 30 = 1150.
            var cachedUIView = new UIModel.CachedUIView
            {
                UILoadState = UILoadState,
                DestroyTimeInSeconds = ManagerMediator.SystemTimeManager.GetCurrentRunTimeBySeconds() + (int)UIData.CacheType * 60 + UIData.ExtraCacheTime
            };

            Singleton<UIModel>.Instance.CachedUIViewDict.Add(UIName, cachedUIView);

            // Cache0 views are also queued, once per name, for the next destroyed-cache check.
            if (UIData.CacheType == UIConfig.CacheType.Cache0)
            {
                if (!Singleton<UIModel>.Instance.NextCheckDestroyedCachedUIViews.Contains(UIName))
                {
                    Singleton<UIModel>.Instance.NextCheckDestroyedCachedUIViews.Add(UIName);
                }
            }
        }

        /// <summary>
        /// Moves a popup to one layer above the latest earlier active view whose layer is defined,
        /// below DynamicUI1 and has a defined next value. Non-popups, a current layer outside that
        /// range, or a lone active view keep the current canvas untouched. An earlier view on layer
        /// value 2 moves this view to 3, even from 5; if it is already on 3, only AutoReset runs.
        /// </summary>
        private void RefreshSortingLayerType()
        {
            var type = StringUtils.ToEnum(Canvas.sortingLayerName, TypeUtils.GetEnumInvalid<SortingLayerType>());
            var newType = type;
            if (UIDefine.OpenType.PopUp != UIData.Type)
            {
                return;
            }

            if (newType < 0 || newType >= SortingLayerType.DynamicUI1)
            {
                return;
            }

            if (Singleton<UIModel>.Instance.ActiveUIViews.Count <= 1)
            {
                return;
            }

            // Starts at Count - 2, so the newest active entry is not considered.
            for (int i = Singleton<UIModel>.Instance.ActiveUIViews.Count - 2; i >= 0; i--)
            {
                UILoadState uiLoadState = Singleton<UIModel>.Instance.ActiveUIViews[i];
                if (null == uiLoadState)
                {
                    continue;
                }
                if (null == uiLoadState.UIView)
                {
                    continue;
                }
                if (null == uiLoadState.UIView.Canvas)
                {
                    continue;
                }

                var enumParse = StringUtils.ToEnum(uiLoadState.UIView.Canvas.sortingLayerName, TypeUtils.GetEnumInvalid<SortingLayerType>());
                if (!TypeUtils.IsEnumDefined(enumParse))
                    continue;

                var newTypeTemp = enumParse + 1;
                if (!TypeUtils.IsEnumDefined(newTypeTemp))
                    continue;

                if (enumParse < 0 || enumParse >= SortingLayerType.DynamicUI1)
                    continue;

                newType = newTypeTemp;
                break;
            }

            if (newType == type)
            {
                gameObject.TouchComponent<AutoSetSortingLayerComponent>().AutoReset();
                return;
            }

            var canvas = Singleton<UIModel>.Instance.GetCanvas(newType);

            if (null == canvas)
            {
                LogManager.LogError("找不到UI对应的Canvas");
                return;
            }

            // The template copy is created under the old canvas's parent, so it takes the old
            // canvas's place as a sibling.
            GameObject newCanvasGo = canvas.gameObject.Instantiate(Canvas.transform.parent);

            if (null == newCanvasGo)
            {
                LogManager.LogError(UIName, "无法得到Canvas:", newType);
                return;
            }

            // Reparent before destroying the old canvas, otherwise this view would be destroyed
            // along with it.
            TransformHelper.SetParentSilent(transform, newCanvasGo.transform, false);
            Canvas.gameObject.Destroy();
            Canvas = newCanvasGo.GetComponent<Canvas>();
            gameObject.TouchComponent<AutoSetSortingLayerComponent>().AutoReset();
        }

        /// <summary>
        /// Each call replaces ShowParams and IsBackOpen; the init hooks rerun here only once
        /// StartView has run, and exceptions from them are logged.
        /// </summary>
        public void Show(bool isPlayTween = true, object[] showParams = null, bool isBackOpen = false)
        {
            Singleton<LogManager>.Instance.StartWatch(LogManager.StopWatchType.UI);
            // The sorting layer is settled first, so the canvas activated next is the one the view
            // ends up under.
            RefreshSortingLayerType();
            Canvas.gameObject.SetActiveSilent(true);
            transform.gameObject.SetActiveSilent(true);
            IsBlocksRaycasts = true;
            IsActive = true;
            ShowParams = new ShowParam(showParams);
            IsBackOpen = isBackOpen;
            if (_isViewStartedEver)
            {
                try
                {
                    InitAfterShow();
                    Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "UIView InitAfterShow " + UIName);
                    AfterInitAfterShow();
                    Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "UIView AfterInitAfterShow:" + UIName);
                    if (IsShowCurrencyItems)
                    {
                        Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "UIView ShowCurrencyItems " + UIName);
                    }
                }
                catch (Exception e)
                {
                    LogManager.LogException(e);
                }
            }

            if (isPlayTween)
            {
                _uiShowTweens = _uiShowTweens ?? transform.GetComponentsInChildren<UIShowTween>(true);
                if (null != _uiShowTweens)
                {
                    foreach (var uiShowTween in _uiShowTweens)
                    {
                        // Clears any stop callback left from an earlier run before replaying the
                        // tween.
                        uiShowTween.OnStop = null;
                        uiShowTween.PerformActing();
                    }
                }
            }

            // Stops the task group shared by the auto-close and Hide's delayed completion before a
            // new auto-close may be scheduled.
            ManagerMediator.TaskQueueManager.StopGroup(StringUtils.LinkText(UIName.ToString(), "DelayClose"));
            
            if (UIData.AutoHideTime > 0)
            {
                ManagerMediator.TaskQueueManager.DelayAction(() => Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName), UIData.AutoHideTime, StringUtils.LinkText(UIName.ToString(), "DelayClose"));
            }

            InitUIActor();
            
            Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "show" + UIName);

            Singleton<Game.GuangBo.GuangBoModel>.Instance.PlayGuangBo();
            // Grows by 30 per Show and adds to the cache lifetime in RecycleUIView until DestroyUI
            // zeroes it; three shows give 90.
            UIData.ExtraCacheTime += 30;
            // Clears UIModel's open-start time and server-wait flag now that the view is shown.
            Singleton<UIModel>.Instance.OpenUIStartTime = -1;
            Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
        }

        /// <summary>
        /// Overrides should call base, or UpdateView will no longer be registered for ticks.
        /// </summary>
        protected virtual void InitAfterShow()
        {
            OnTickSignal.RemoveAllListeners();
            OnTickSignal.AddListener(UpdateView);
        }

        protected virtual void AfterInitAfterShow()
        {

        }

        protected virtual void UpdateView(float deltaTimeInSecond)
        {
            //空实现即可
        }

        /// <summary>
        /// Tick listeners go first, then OnHide, and tween groups stop. DelayAction gets the
        /// reverse tween start, a completion that deactivates the canvas, runs completeAction and
        /// clears IsActive, and a delay equal to the first hide tween's TotalTime (at least 0), or
        /// 0 when tweens are off or absent.
        /// </summary>
        public void Hide(bool isPlayTween = true, UnityAction completeAction = null)
        {
            OnTickSignal.RemoveAllListeners();
            OnHide();
            StopPerformUIActorGroup();
            IsBlocksRaycasts = false;
            _uiHideTweens = _uiHideTweens ?? transform.GetComponentsInChildren<UIHideTween>(true);
            // Replaces any pending auto-close or earlier Hide in the same group.
            ManagerMediator.TaskQueueManager.StopGroup(StringUtils.LinkText(UIName.ToString(), "DelayClose"));
            ManagerMediator.TaskQueueManager.DelayAction(
                () =>
                {
                    if (!isPlayTween || null == _uiHideTweens || 0 == _uiHideTweens.Length)
                    {
                        return;
                    }

                    for (int i = 0; i < _uiHideTweens.Length; i++)
                    {
                        _uiHideTweens[i].PerformReverseActing();
                    }
                },
                () =>
                {
                    Canvas.gameObject.SetActiveSilent(false);
                    completeAction?.Invoke();
                    IsActive = false;
                },
                isPlayTween && null != _uiHideTweens && _uiHideTweens.Length > 0 ? System.Math.Max(0, _uiHideTweens[0].TotalTime) : 0,
                StringUtils.LinkText(UIName.ToString(), "DelayClose"));

            IsActive = false;

            // Cached right away, before the hide tweens finish.
            RecycleUIView();
        }

        /// <summary>
        /// Destroys the actor, drops this view's UI camera and destroys an active guide effect;
        /// overrides should call base to keep this cleanup.
        /// </summary>
        protected virtual void OnHide()
        {
            HideActor();
            Singleton<UIModel>.Instance.RemoveUI3DActorCamera(UIName);
            if (null != BeginnerGuideView && BeginnerGuideView.Active)
            {
                ManagerMediator.UIDynamicEffectManager.Destroy(BeginnerGuideView);
            }
            BeginnerGuideView = null;
        }

        /// <summary>
        /// Rebuilds the tween group buckets. With newGroup, every list is cleared and only newGroup
        /// is added, so earlier groups are dropped. Without it, all child TweenGroups, inactive
        /// ones included, are bucketed by type: types 0, 0 and 2 give two in slot 0, none in slot 1
        /// and one in slot 2; a type outside 0..2 is logged and skipped.
        /// </summary>
        public void RefreshUIActorGroup(TweenGroup newGroup = null)
        {
            if (null == UIActorGroups)
            {
                UIActorGroups = new List<UIActorGroupList>();
                // Three slots, one per type index 0 to 2, each left null until a group needs it.
                for (int i = 0; i < 3; i++)
                {
                    UIActorGroups.Add(null);
                }
            }

            foreach (var uiActorGroupList in UIActorGroups)
            {
                uiActorGroupList?.Clear();
            }

            if (null != newGroup)
            {
                if ((int)newGroup.UiActorGroupType < 0 || (int)newGroup.UiActorGroupType >= UIActorGroups.Count)
                {
                    LogManager.LogError("The ui dynamic effect type is ", newGroup.UiActorGroupType, ", gameObject is ", newGroup.name);
                    return;
                }

                if (null == UIActorGroups[(int)newGroup.UiActorGroupType])
                {
                    UIActorGroups[(int)newGroup.UiActorGroupType] = new UIActorGroupList();
                }

                UIActorGroups[(int)newGroup.UiActorGroupType].UIActorGroups.Add(newGroup);
                return;
            }

            foreach (var uiActorGroupList in UIActorGroups)
            {
                uiActorGroupList?.Clear();
            }

            TweenGroup[] groups = GetComponentsInChildren<TweenGroup>(true);
            if (null == groups)
            {
                return;
            }

            foreach (TweenGroup tweenGroup in groups)
            {
                if (null == tweenGroup)
                {
                    continue;
                }

                if ((int)tweenGroup.UiActorGroupType < 0 || (int)tweenGroup.UiActorGroupType >= UIActorGroups.Count)
                {
                    LogManager.LogError("The ui dynamic effect type is ", tweenGroup.UiActorGroupType, ", gameObject is ", tweenGroup.name);
                    continue;
                }

                if (null == UIActorGroups[(int)tweenGroup.UiActorGroupType])
                {
                    UIActorGroups[(int)tweenGroup.UiActorGroupType] = new UIActorGroupList();
                }

                UIActorGroups[(int)tweenGroup.UiActorGroupType].UIActorGroups.Add(tweenGroup);
            }
        }

        /// <summary>
        /// Plays each enabled group of the type; an invalid type or an empty slot returns without
        /// effect.
        /// </summary>
        public void PerformUIActorGroup(UIActorGroupType uiActorGroupType = UIActorGroupType.Default, bool isReverse = false)
        {
            if (null == UIActorGroups
                || (int)uiActorGroupType < 0
                || (int)uiActorGroupType >= UIActorGroups.Count
                || null == UIActorGroups[(int)uiActorGroupType]
                || null == UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                return;
            }

            foreach (TweenGroup tweenGroup in UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                if (null == tweenGroup)
                {
                    continue;
                }

                if (!tweenGroup.enabled)
                {
                    continue;
                }

                tweenGroup.Play(isReverse);
            }
        }

        /// <summary>
        /// Same lookup as PerformUIActorGroup; stops the enabled groups of that type.
        /// </summary>
        public void StopPerformUIActorGroup(UIActorGroupType uiActorGroupType = UIActorGroupType.Default)
        {
            if (null == UIActorGroups
                || (int)uiActorGroupType < 0
                || (int)uiActorGroupType >= UIActorGroups.Count
                || null == UIActorGroups[(int)uiActorGroupType]
                || null == UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                return;
            }

            foreach (TweenGroup tweenGroup in UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                if (null == tweenGroup)
                {
                    continue;
                }

                if (!tweenGroup.enabled)
                {
                    continue;
                }

                tweenGroup.StopPlay();
            }
        }

        /// <summary>
        /// Longest TimeInSeconds in the slot, disabled groups included; 0.5 and 1.2 give 1.2, and a
        /// missing slot gives 0.
        /// </summary>
        public float GetUIActorGroupTime(UIActorGroupType uiActorGroupType = UIActorGroupType.Default)
        {
            if (null == UIActorGroups
                || (int)uiActorGroupType < 0
                || (int)uiActorGroupType >= UIActorGroups.Count
                || null == UIActorGroups[(int)uiActorGroupType]
                || null == UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                return 0;
            }

            float time = 0;
            foreach (TweenGroup tweenGroup in UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                if (null == tweenGroup)
                {
                    continue;
                }

                time = Math.Max(time, tweenGroup.TimeInSeconds);
            }

            return time;
        }

        /// <summary>
        /// Forwards the EventTriggerListener found on the clicked object; that is null when go has
        /// none.
        /// </summary>
        public void OnClick(GameObject go, PointerEventData eventData)
        {
            OnClickSignal.Dispatch(go.GetComponent<EventTriggerListener>());
        }

        protected virtual bool NeedShowCurrencyTiaoInUIView()
        {
            return true;
        }

        /// <summary>
        /// Shows the RawImage with the camera's texture; the texture is null when no UI camera is
        /// registered for this UIName.
        /// </summary>
        public void InitUIActor()
        {
            RawImage rawImage = GetActorShow();
            if (null == rawImage)
            {
                return;
            }
            rawImage.gameObject.SetActiveSilent(true);
            rawImage.texture = UI3DRenderTexture;
        }

        /// <summary>
        /// The camera is removed here only when a RawImage exists; OnHide removes it regardless.
        /// </summary>
        public void HideActor()
        {
            if (ActorController != null)
            {
                ManagerMediator.ActorObjectManager.DestroyObjectImmediately(ActorController);
                ActorController = null;
            }

            RawImage actorShow = GetActorShow();
            if (null == actorShow)
            {
                return;
            }
            actorShow.texture = null;
            actorShow.gameObject.SetActiveSilent(false);
            Singleton<UIModel>.Instance.RemoveUI3DActorCamera(UIName);
        }

        /// <summary>
        /// Destroys any previous actor first, even when no RawImage is found. The new actor uses
        /// this view's UI camera and is instantiated asynchronously at high priority; the RawImage
        /// gets the camera texture only once that finishes.
        /// </summary>
        public IEnumerator ShowUI3DActorAsync(Transform transformData, int modelId)
        {
            if (ActorController != null)
            {
                ManagerMediator.ActorObjectManager.DestroyObjectImmediately(ActorController);
                ActorController = null; 
            }

            RawImage actorShow = GetActorShow();
            if (null == actorShow)
            {
                LogManager.LogError("没有找到RawImage");
                yield break;
            }

            ActorController = ManagerMediator.ActorObjectManager.CreateUI3DActor(modelId, Singleton<UIModel>.Instance.GetUI3DActorCamera(UIName), new TransformHelper.TransformData(transformData));
            yield return ActorController.InstantiateAsync(true, ManagerMediator.UIModelPreloadedPrefabPoolManager, PrefabPoolManager.PrefabPriority.High);
            actorShow.texture = UI3DRenderTexture;
            actorShow.gameObject.SetActiveSilent(true);
        }

        /// <summary>
        /// Same steps as the model-id overload, creating the actor from a prefab resource path.
        /// </summary>
        public IEnumerator ShowUI3DActorAsync(Transform transformData, string prefabResourcePath)
        {
            if (ActorController != null)
            {
                ManagerMediator.ActorObjectManager.DestroyObjectImmediately(ActorController);
                ActorController = null;
            }

            RawImage actorShow = GetActorShow();
            if (null == actorShow)
            {
                LogManager.LogError("没有找到RawImage");
                yield break;
            }

            ActorController = ManagerMediator.ActorObjectManager.CreateUI3DActor(prefabResourcePath, Singleton<UIModel>.Instance.GetUI3DActorCamera(UIName), new TransformHelper.TransformData(transformData));
            yield return ActorController.InstantiateAsync(true, ManagerMediator.UIModelPreloadedPrefabPoolManager, PrefabPoolManager.PrefabPriority.High);
            actorShow.texture = UI3DRenderTexture;
            actorShow.gameObject.SetActiveSilent(true);
        }
    }
}
