/*
 * Runs scene changes for a StrangeIoC signal context; the root builds the context, and the context
 * binds the model, the signal hub, the loading view and the scene commands. A change starts when
 * ChangeSceneSignal runs ChangeSceneCommand. That command waits for any running change to end,
 * shows the loading view, tears down the old scene and saves a snapshot of its open UIs, then
 * dispatches LoadSceneSignal. LoadSceneCommand fires PreloadSceneSignal and waits until both
 * coroutines of PreloadSceneCommand have set their flags, then raises the finish signals, hides
 * the loading view and clears IsChangeScene. SceneModel is the state all of them share: the
 * current scene and its template, a stack of saved scene snapshots, the preload flags and the
 * loading close delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.sequencer.api;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.Audio;

namespace com.bribevex.Context.Game.Scene
{
    #region Root
    /// <summary>
    /// Unity component whose Awake builds the scene context, passing itself as the context's view.
    /// </summary>
    public class SceneRoot : ContextRoot<SceneRoot, SceneContext>
    {
        private void Awake()
        {
            Context = new SceneContext(this);
        }
    }
    #endregion

    #region Context
    public class SceneContext : SignalMVCSContext<SceneStartSignal>
    {
        #region Class Lifecycle
        public SceneContext(MonoBehaviour view) : base(view)
        {
            
        }

        /// <summary>
        /// Calls the base start first, then resolves SceneStartSignal from the injection binder and
        /// dispatches it once; returns itself so calls can chain.
        /// </summary>
        public override IContext Start()
        {
            base.Start();

            var startSignal = InjectionBinder.GetInstance<SceneStartSignal>();
            startSignal.Dispatch();

            return this;
        }
        #endregion

        /// <summary>
        /// Registers the shared singletons and the loading view with its mediator, then maps four
        /// signals to commands. A dispatch then runs the bound command with the payload injected:
        /// the CommandParam goes into ChangeSceneCommand.Param and the bool into IsShow. The finish
        /// and camera signals are not bound here; commands add plain listeners to them.
        /// </summary>
        protected override void MapBindings()
        {
            MapBindings<SceneSignalManager, SceneModel, SceneStartCommand>(SceneSignalManager.Instance, SceneModel.Instance);

            ////UI
            BindUIView<SceneLoadingUIView, SceneLoadingUIMediator>();

            ////Command
            CommandBinder.Bind(SceneSignalManager.Instance.CommandSignalManager.ChangeSceneSignal).To<ChangeSceneCommand>();
            CommandBinder.Bind(SceneSignalManager.Instance.CommandSignalManager.LoadSceneSignal).To<LoadSceneCommand>();
            CommandBinder.Bind(SceneSignalManager.Instance.CommandSignalManager.PreloadSceneSignal).To<PreloadSceneCommand>();
            CommandBinder.Bind(SceneSignalManager.Instance.CommandSignalManager.ShowOrHideSceneLoadingSignal).To<ShowOrHideSceneLoadingCommand>();
        }
    }
    #endregion

    #region Signal
    /// <summary>
    /// Parameterless signal that the context dispatches once, from Start.
    /// </summary>
    public class SceneStartSignal : Signal
    {

    }
    #endregion

    #region Model
    /// <summary>
    /// Singleton that holds the scene-change state for every scene command and mediator; the
    /// commands pass results to each other by writing and reading it, not by return values.
    /// </summary>
    public class SceneModel : Singleton<SceneModel>, IModelSingleton
    {
        /// <summary>
        /// Snapshot of one scene's open UIs, taken before leaving the scene, so that a later return
        /// can restore the same full-screen and popup UIs.
        /// </summary>
        public class OpenedSceneData
        {
            /// <summary>
            /// Starts as the SceneId invalid value until SetValue assigns a scene.
            /// </summary>
            public SceneId SceneId = TypeUtils.GetEnumInvalid<SceneId>();
            /// <summary>
            /// Maps a UI name to its popup names; the field is readonly, so SetValue fills this one
            /// dictionary instead of replacing it.
            /// </summary>
            public readonly Dictionary<UIDefine.Name, List<UIDefine.Name>> PopupUINames = new Dictionary<UIDefine.Name, List<UIDefine.Name>>();
            public List<UIDefine.Name> FullScreenUINames;

            /// <summary>
            /// Stores the scene id and passes each UI list through ContainerUtils.ToList, then
            /// returns the same snapshot; a null snapshot returns null. Popups are added with
            /// Dictionary.Add, so a second call on one instance with an overlapping key throws;
            /// UnloadOldScene always passes a new instance.
            /// </summary>
            public static OpenedSceneData SetValue(OpenedSceneData openedSceneData, SceneId sceneId, List<UIDefine.Name> fullScreenUINames, Dictionary<UIDefine.Name, List<UIDefine.Name>> popupUINames)
            {
                if (null == openedSceneData)
                {
                    return null;
                }

                openedSceneData.SceneId = sceneId;
                openedSceneData.FullScreenUINames = ContainerUtils.ToList(fullScreenUINames);
                foreach (KeyValuePair<UIDefine.Name, List<UIDefine.Name>> keyValue in popupUINames)
                {
                    openedSceneData.PopupUINames.Add(keyValue.Key, ContainerUtils.ToList(keyValue.Value));
                }
                return openedSceneData;
            }

            /// <summary>
            /// Appends the snapshot into the caller's collections without clearing them first; a
            /// popup key already in popupUINames makes Dictionary.Add throw. FullScreenUINames is
            /// null on a fresh instance, so SetValue must have run first.
            /// </summary>
            public void GetValue(List<UIDefine.Name> fullScreenUINames, Dictionary<UIDefine.Name, List<UIDefine.Name>> popupUINames)
            {
                foreach (var item in FullScreenUINames)
                {
                    fullScreenUINames.Add(item);
                }

                foreach (KeyValuePair<UIDefine.Name, List<UIDefine.Name>> keyValue in PopupUINames)
                {
                    popupUINames.Add(keyValue.Key, ContainerUtils.ToList(keyValue.Value));
                }
            }
        }

        /// <summary>
        /// Stack of snapshots with the newest last; a forward change pushes one, and a return trims
        /// the stack back to the target scene.
        /// </summary>
        public readonly List<OpenedSceneData> OpenedScenes = new List<OpenedSceneData>();
        /// <summary>
        /// True from the moment a queued change starts until AfterSceneLoad ends;
        /// ChangeSceneCommand waits for it to be false, so changes run one at a time.
        /// </summary>
        public bool IsChangeScene { get; set; }

        /// <summary>
        /// Seconds ShowOrHideSceneLoadingCommand waits before closing the loading view; zero closes
        /// it at once, and the delayed close sets this back to zero. PlayBgmAudio also checks it.
        /// </summary>
        public float NextLoadingCloseDelayTime;
        /// <summary>
        /// ShowOrHideSceneLoadingCommand resets this to false each time the loading view is shown.
        /// </summary>
        public bool NextIsNotResetScrollValue;
        /// <summary>
        /// Maps a pool name to whether the current preload used that pool; PreloadSceneCommand sets
        /// every pool to false, and for combat scenes deletes the pools still false.
        /// </summary>
        public readonly Dictionary<string, bool> PreloadedPrefabPools = new Dictionary<string, bool>();

        private SceneId _currentSceneId;
        /// <summary>
        /// Setting the id also looks up the scene template by the id's integer value, so Template
        /// follows the last assigned scene. Init writes the field directly and leaves Template as
        /// it was.
        /// </summary>
        public SceneId CurrentSceneId
        {
            get
            {
                return _currentSceneId;
            }
            set
            {
                _currentSceneId = value;
                Template = ManagerMediator.DataManager.GetTableData<TableTemplateScene>((int)_currentSceneId);
            }
        }
        /// <summary>
        /// Returns the SceneType invalid value while no template is loaded; otherwise returns the
        /// template's type.
        /// </summary>
        public SceneType CurrentSceneType
        {
            get
            {
                if (null == Template)
                {
                    return TypeUtils.GetEnumInvalid<SceneType>();
                }
                else
                {
                    return Template.SceneType;
                }
            }
        }

        public TableTemplateScene Template { get; private set; }

        /// <summary>
        /// Set while the queue of LoadSceneCommand runs, and set back to null in AfterSceneLoad.
        /// </summary>
        public TaskQueue LoadSceneTaskQueue { get; set; }
        public bool IsPreloadSceneComplete { get; set; }
        public bool IsPreloadOtherComplete { get; set; }
        /// <summary>
        /// True only when both preload coroutines have finished; the queue of LoadSceneCommand
        /// waits on this.
        /// </summary>
        public bool IsPreloadComplete { get { return IsPreloadSceneComplete && IsPreloadOtherComplete; } }

        /// <summary>
        /// True when a change starts with no valid current scene; in that case
        /// ShowOrHideSceneLoadingCommand does not open the loading UI.
        /// </summary>
        public bool IsFirstEnterScene { get; set; }

        /// <summary>
        /// Marks the current scene invalid, which is what makes the first ChangeSceneCommand set
        /// IsFirstEnterScene.
        /// </summary>
        public void Init()
        {
            _currentSceneId = TypeUtils.GetEnumInvalid<SceneId>();
        }

        public void Clear()
        {

        }

        public void OnLoadData()
        {

        }

        public void OnHumanLoginBefore()
        { 

        }

        public void OnHumanLogin()
        {

        }

        public void OnHumanLoginAfter()
        {

        }

        //切换场景后的回调
        public void AfterEnterHallScene()
        {

        }

        public void Tick(float deltaTimeInSecond)
        {

        }

        /// <summary>
        /// Marks a pool as used, adding it when absent, so the combat cleanup in PreloadOtherAsync
        /// keeps it.
        /// </summary>
        public void UsePreloadedPrefabPool(string prefabPoolName)
        {
            if (PreloadedPrefabPools.ContainsKey(prefabPoolName))
            {
                PreloadedPrefabPools[prefabPoolName] = true;
            }
            else
            {
                PreloadedPrefabPools.Add(prefabPoolName, true);
            }
        }
    }
    #endregion

    #region SignalManager
    /// <summary>
    /// Singleton hub for the context's signals; the command group holds both the signals bound to
    /// commands in MapBindings and plain notification signals that commands add listeners to.
    /// </summary>
    public class SceneSignalManager : Singleton<SceneSignalManager>
    {
        public class CommandManager
        {
            public readonly Signal<ChangeSceneCommand.CommandParam> ChangeSceneSignal = new Signal<ChangeSceneCommand.CommandParam>();
            public readonly Signal LoadSceneSignal = new Signal();
            public readonly Signal PreloadSceneSignal = new Signal();
            /// <summary>
            /// AfterSceneLoad raises Step1 before it may hide the loading view and Step2 after
            /// that; during a change, the caller's EndAction is the only listener on Step2.
            /// </summary>
            public readonly Signal OnLoadSceneFinishStep1Signal = new Signal();
            public readonly Signal OnLoadSceneFinishStep2Signal = new Signal();
            /// <summary>
            /// During a change, the caller's AfterShowCameraAction is its only listener; earlier
            /// listeners are removed first.
            /// </summary>
            public readonly Signal OnAfterShowCameraSignal = new Signal();
            public readonly Signal<bool> ShowOrHideSceneLoadingSignal = new Signal<bool>();
        }

        public class ViewManager
        {

        }

        public class ServiceManager
        {

        }

        public readonly CommandManager CommandSignalManager = new CommandManager();
        public readonly ViewManager ViewSignalManager = new ViewManager();
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();
    }
    #endregion

    #region Command
    /// <summary>
    /// Base class for the scene commands; it gives each command the injected shared model and
    /// signal manager.
    /// </summary>
    public abstract class SceneBaseCommand : CommandBase
    {
        [Inject]
        public SceneModel Model { get; set; }

        [Inject]
        public SceneSignalManager SignalManager { get; set; }
    }

    /// <summary>
    /// Adds an injected MessageContent object to the scene command base.
    /// </summary>
    public abstract class SceneBaseMessageHandleCommand : SceneBaseCommand, IMessageHandleCommand
    {
        [Inject]
        public object MessageContent { get; set; }
    }

    /// <summary>
    /// Runs a scene change in stages. Execute queues the start behind any running change.
    /// UnloadOldScene tears the old scene down over several frames. StartToLoadSceneAsync sets the
    /// new scene and hands off to LoadSceneCommand.
    /// </summary>
    public class ChangeSceneCommand : SceneBaseCommand
    {
        /// <summary>
        /// A change request: the target scene, an optional UI to open, whether the change returns
        /// to a saved scene, and callbacks for the end of loading and for after the camera shows.
        /// </summary>
        public class CommandParam : ICloneable
        {
            public SceneId SceneId = TypeUtils.GetEnumInvalid<SceneId>();
            public Action EndAction;
            public UIDefine.Name UIName = TypeUtils.GetEnumInvalid<UIDefine.Name>();
            public bool IsReturnToOldScene;
            public Action AfterShowCameraAction;

            /// <summary>
            /// MemberwiseClone makes a shallow copy, so the clone shares the callback delegates
            /// with the original.
            /// </summary>
            public object Clone()
            {
                return this.MemberwiseClone();
            }
        }

        public static float ChangeSceneCloseDelayTime = 0.05f;  //场景切换后会关闭加载界面，  这个值会更改这个时间

        [Inject]
        public ChangeSceneCommand.CommandParam Param { get; set; }

        public override void Execute()
        {
            //解决： 断线重连的场景，  有些需要等服务器数据的方法会卡死
            Time.timeScale = 1;

            //解决：   进场景前自动登陆的界面    和    正在处理中（就是 loading 中的界面）。   可能会存在个别无法关闭导致界面阻挡
            UIModel.Instance.IsUIMaskShow = false;

            // Before the first change, CurrentSceneId holds the invalid value set by Init, so this
            // is true only on that first entry.
            Model.IsFirstEnterScene = !TypeUtils.IsEnumDefined(Model.CurrentSceneId);

            // The action is gated by the predicate below, which holds only while no change is in
            // progress; IsChangeScene is set inside the action, so a request made meanwhile waits
            // until AfterSceneLoad clears it.
            ManagerMediator.TaskQueueManager.DelayAction(null, () =>
            {
                Model.IsChangeScene = true;
                LogManager.Instance.StartWatch();

                // Uses the static default delay, so the loading view stays up briefly after the
                // load; PlayBgmAudio plays music only when this value is at most that default.
                Model.NextLoadingCloseDelayTime = ChangeSceneCommand.ChangeSceneCloseDelayTime;
                SceneSignalManager.Instance.CommandSignalManager.ShowOrHideSceneLoadingSignal.Dispatch(true);

                // Runs as a coroutine so the staged teardown can yield across frames.
                ContextEntranceUtils.StaticStartCoroutine(UnloadOldScene());
            }, () =>
            {
                return !Model.IsChangeScene;
            });
        }

        /// <summary>
        /// Saves a snapshot of the old scene's UIs, then clears UI, audio, scene objects, actors,
        /// effects and prefab pools. It yields a frame between the heavy steps and finishes by
        /// running StartToLoadSceneAsync.
        /// </summary>
        private IEnumerator UnloadOldScene()
        {
            LogManager.Instance.PrintWatch("卸载旧场景");

            // Lets one frame pass after the loading view is requested, before anything is torn
            // down.
            yield return null;

            //保存 旧场景， ui 数据
            if (!Param.IsReturnToOldScene)
            {
                // A forward change pushes a snapshot of the current scene's full-screen and popup
                // UIs; a return skips this, because ShowUIsAfterChangeScene restores from the
                // stack instead.
                Model.OpenedScenes.Add(SceneModel.OpenedSceneData.SetValue(new SceneModel.OpenedSceneData(), Model.CurrentSceneId, ContainerUtils.ToList(UIModel.FullScreenUINames), UIModel.PopupUINames));
            }

            GameObjectHelper.SetActiveSilent(UIModel.GuangBoColumn, false);//返回时清除会打开原界面不能清除(除回大厅外)
            UISignalManager.ShowOrHideSceneBackgroundSignal.Dispatch(false, TypeUtils.GetEnumInvalid<SpriteId>());

            ////确保底层Canvas为隐藏
            GameObjectHelper.SetActiveSilent(UIModel.BattleCanvas.gameObject, false);

            UISignalManager.CloseAllUIBeforeChangeSceneSignal.Dispatch();

            UIModel.Instance.IsShowWaitServerResponse = false;

            // The dynamic effect manager can be null, so it is cleared only when present.
            if (null != ManagerMediator.UIDynamicEffectManager)
            {
                ManagerMediator.UIDynamicEffectManager.Clear();
            }

            ManagerMediator.AudioManager.UnPauseAudio(AudioManager.AudioSetType.Music);

            ManagerMediator.DynamicSceneManager.Clear();

            ManagerMediator.ActorObjectManager.Destroy();

            ManagerMediator.EffectManager.Clear();

            //销毁这个对象池
            ManagerMediator.PrefabPoolManager.DeleteAllPrefabPools();

            yield return null;

            //销毁隐藏的ui资源占用内存过高
            UIModel.DestroyAllCachedUIViews();

            yield return null;

            //开始加载场景
            yield return StartToLoadSceneAsync();
        }

        private IEnumerator StartToLoadSceneAsync()
        {
            // Both flags are cleared before LoadSceneSignal is dispatched, so the wait in
            // LoadSceneCommand cannot pass on results left from the previous scene.
            Model.IsPreloadSceneComplete = false;
            Model.IsPreloadOtherComplete = false;

            // Assigning the id also loads the template that preloading and PlayBgmAudio read.
            Model.CurrentSceneId = Param.SceneId;

            // The UI restore step gets a clone, while the original Param still supplies the
            // callbacks below.
            var param = Param.Clone() as CommandParam;

            ShowUIsAfterChangeScene(param);

            // Calls DoGarbageCollect on each pass and ends only once the loader's unused list is
            // empty.
            while (AbstractResourceLoader.UnUsesLoaders.Count > 0)
            {                
                AbstractResourceLoader.DoGarbageCollect();
            }

            // Waits for Unity to unload the assets no longer referenced, then forces a managed
            // collection.
            yield return Resources.UnloadUnusedAssets();

            GC.Collect();

            // Listeners are removed first, so a finish signal calls back only this request's
            // EndAction and not one left over from an earlier change.
            SignalManager.CommandSignalManager.OnLoadSceneFinishStep2Signal.RemoveAllListeners();
            if (null != Param.EndAction)
            {
                SignalManager.CommandSignalManager.OnLoadSceneFinishStep2Signal.AddListener(Param.EndAction);
            }

            SignalManager.CommandSignalManager.OnAfterShowCameraSignal.RemoveAllListeners();
            if (null != Param.AfterShowCameraAction)
            {
                SignalManager.CommandSignalManager.OnAfterShowCameraSignal.AddListener(Param.AfterShowCameraAction);
                // After the hand-off, Param no longer holds the callback; the signal and the clone
                // taken above still do.
                Param.AfterShowCameraAction = null;
            }

            // Hands off to LoadSceneCommand; the teardown coroutine ends here.
            SignalManager.CommandSignalManager.LoadSceneSignal.Dispatch();
        }

        /// <summary>
        /// On a return, trims the snapshot stack to the target scene and restores that scene's UIs
        /// into UIModel, then opens either the requested UI or the former UIs; on a forward change
        /// it only opens the requested UI.
        /// </summary>
        private void ShowUIsAfterChangeScene(CommandParam param)
        {
            if (param.IsReturnToOldScene)
            {
                // Searches newest first for the target scene. With snapshots [A, B, C] and a
                // return to A, i is 0 and RemoveRange(1, 2) leaves [A]. The target's own snapshot
                // stays as the top of the stack.
                for (int i = Model.OpenedScenes.Count - 1; i >= 0; --i)
                {
                    if (Model.OpenedScenes[i].SceneId == param.SceneId)
                    {
                        if (i != Model.OpenedScenes.Count - 1) //不是最后一个场景才移除，  最后一个场景一直保存
                        {
                            Model.OpenedScenes.RemoveRange(i + 1, Model.OpenedScenes.Count - i - 1);
                        }
                        break;
                    }
                }

                // If the target was not found, nothing is trimmed and the newest snapshot is
                // restored; an empty stack restores nothing.
                if (Model.OpenedScenes.Count > 0)
                {
                    Model.OpenedScenes[Model.OpenedScenes.Count - 1].GetValue(UIModel.FullScreenUINames, UIModel.PopupUINames);
                }

                // A defined UIName opens that UI and skips reopening the former UIs; without it,
                // BackOpenFormerUIsSignal is dispatched with HallMain.
                if (TypeUtils.IsEnumDefined(param.UIName))
                {
                    UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                    {
                        UIName = param.UIName
                    });
                    return;
                }

                UISignalManager.BackOpenFormerUIsSignal.Dispatch(UIDefine.Name.HallMain);
            }
            else
            {
                if (TypeUtils.IsEnumDefined(param.UIName))
                {
                    UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                    {
                        UIName = param.UIName
                    });
                }
            }
        }
    }

    /// <summary>
    /// Starts two independent coroutines, one for the scene and one for assets specific to the
    /// scene type; each sets its own model flag, so LoadSceneCommand can tell when both are done.
    /// </summary>
    public class PreloadSceneCommand : SceneBaseCommand
    {
        /// <summary>
        /// 战斗场景预加载动作
        /// </summary>
        private static readonly AnimationId[] _preloadAnimationIds = new AnimationId[]
        {
            AnimationId.Walk,
            AnimationId.Stand,
            AnimationId.Stop,
            AnimationId.Turn
        };

        /// <summary>
        /// Resets both flags and enters every pool of the scene preload manager into
        /// PreloadedPrefabPools as false; a pool later marked with UsePreloadedPrefabPool survives
        /// the combat cleanup.
        /// </summary>
        public override void Execute()
        {
            Model.IsPreloadSceneComplete = false;
            Model.IsPreloadOtherComplete = false;

            Model.PreloadedPrefabPools.Clear();
            foreach (KeyValuePair<string, PrefabPool> keyValue in ManagerMediator.ScenePreloadedPrefabPoolManager.Prefabs)
            {
                // Keys come from each pool's Name, so two pools with the same name would make
                // Dictionary.Add throw.
                Model.PreloadedPrefabPools.Add(keyValue.Value.Name, false);
            }

            // The two coroutines run at the same time, and neither waits for the other.
            ContextEntranceUtils.StaticStartCoroutine(PreloadSceneAsync());
            ContextEntranceUtils.StaticStartCoroutine(PreloadOtherAsync());
        }

        /// <summary>
        /// Sets IsPreloadSceneComplete only after the dynamic scene manager's preload coroutine has
        /// ended.
        /// </summary>
        private IEnumerator PreloadSceneAsync()
        {
            LogManager.Instance.StartSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "=====》场景预加载场景总时间");

            yield return ManagerMediator.DynamicSceneManager.PreloadSceneAsync();

            LogManager.Instance.PrintSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "=====》场景预加载场景总时间");

            Model.IsPreloadSceneComplete = true;
        }

        private IEnumerator PreloadOtherAsync()
        {
            LogManager.Instance.StartSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "=====》场景预加载其他总时间");
            
            // Chooses the preload by the type in the template that CurrentSceneId loaded; any
            // other type does no work here but still reaches the flag below.
            switch (Model.Template.SceneType)
            {
                case SceneType.Login:
                    {
                        yield return PreloadLoginAsync();
                    }
                    break;

                case SceneType.Hall:
                    {
                        yield return PreloadHallAsync();
                    }
                    break;

                case SceneType.Combat:
                    {
                        yield return PreloadCombatAsync();

                        //删除未预加载的对象池
                        foreach (KeyValuePair<string, bool> keyValue in Model.PreloadedPrefabPools)
                        {
                            // Pools still false were not used during the combat preload and are
                            // deleted; only combat scenes run this cleanup.
                            if (!keyValue.Value)
                            {
                                ManagerMediator.ScenePreloadedPrefabPoolManager.DeletePrefabPool(keyValue.Key);
                            }
                        }
                    }
                    break;
            }

            // The map is cleared after the switch, so later UsePreloadedPrefabPool calls start
            // from an empty map.
            Model.PreloadedPrefabPools.Clear();

            LogManager.Instance.PrintSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "=====》场景预加载其他总时间");

            // Set last, after the cleanup, so IsPreloadComplete cannot turn true before the pools
            // are deleted.
            Model.IsPreloadOtherComplete = true;
        }

        private IEnumerator PreloadLoginAsync()
        {
            yield break;
        }

        private IEnumerator PreloadHallAsync()
        {
            yield break;
        }

        private IEnumerator PreloadCombatAsync()
        {
            yield break;
        }
        
        /// <summary>
        /// 预加载模型
        /// </summary>
        private IEnumerator PreloadModelAsync(int modelId)
        {
            // Looks up the model template and returns early when the template is missing or its
            // pool already exists; otherwise it preloads the pool and marks it used, so the combat
            // cleanup keeps it.
            LogManager.Instance.StartSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "PreloadModelAsync");

            var modelTemplate = ManagerMediator.DataManager.GetTableData<TableTemplateModel>(modelId);
            if (null == modelTemplate)
            {
                yield break;
            }

            if (null != ManagerMediator.ScenePreloadedPrefabPoolManager.GetPrefabPool(modelTemplate.ModelResourcePath))
            {
                yield break;
            }

            yield return ManagerMediator.ScenePreloadedPrefabPoolManager.PreloadAsync(modelTemplate.ModelResourcePath);

            Model.UsePreloadedPrefabPool(modelTemplate.ModelResourcePath);

            LogManager.Instance.PrintSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "PreloadModelAsync");
        }
        
        /// <summary>
        /// Creates a pool for the model and spawns one instance. It preloads animations, effect
        /// shows and audio for each UDFAnimation in that instance, then hides the effects and
        /// returns the instance to the pool.
        /// </summary>
        private IEnumerator PreloadTankModelAsync(int modelId)
        {
            LogManager.Instance.StartSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "PreloadTankModelAsync");

            var modelTemplate = ManagerMediator.DataManager.GetTableData<TableTemplateModel>(modelId);
            if (null == modelTemplate)
            {
                yield break;
            }

            if (null != ManagerMediator.ScenePreloadedPrefabPoolManager.GetPrefabPool(modelTemplate.ModelResourcePath))
            {
                yield break;
            }

            PrefabPool prefabPool = ManagerMediator.ScenePreloadedPrefabPoolManager.NewPrefabPool(modelTemplate.ModelResourcePath);
            GameObject modelGo = null;
            // The spawned object arrives through the callback; modelGo stays null if none is
            // delivered, and the check below logs that case.
            yield return prefabPool.SpawnAsync(true, null, (GameObject go) =>
            {
                modelGo = go;
            });

            if (null == modelGo)
            {
                LogManager.LogError("Fail to spawn from prefab pool ", modelTemplate.ModelResourcePath);
                yield break;
            }

            // GetComponentsInChildren includes components on the root object itself; each
            // component preloads its battle animations, then the fixed id list as animations and
            // as effect shows.
            UDFAnimation[] udfAnimations = modelGo.GetComponentsInChildren<UDFAnimation>();
            for (int i = 0; i < udfAnimations.Length; ++i)
            {
                yield return udfAnimations[i].PreloadBattleAnimationsAsync();

                yield return udfAnimations[i].PreloadAsync(_preloadAnimationIds);
                yield return udfAnimations[i].PreloadEffectShowAsync(_preloadAnimationIds);
            }

            yield return PreloadModelAudioAsync(modelId);

            // One frame passes with the effects shown before they are hidden.
            yield return null;

            for (int i = 0; i < udfAnimations.Length; ++i)
            {
                udfAnimations[i].PreloadEffectHide();
            }

            // Returns the warmed instance to the pool so it can be reused.
            prefabPool.Despawn(modelGo);

            LogManager.Instance.PrintSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "PreloadTankModelAsync");
        }

        private IEnumerator PreloadModelAudioAsync(int modelId)
        {
            // Walks every audio type of the model's audio row and starts loading each clip that
            // has a defined id and a table entry.
            LogManager.Instance.StartSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "PreloadModelAudioAsync");

            var modelTemplate = ManagerMediator.DataManager.GetTableData<TableTemplateModel>(modelId);
            if (null == modelTemplate)
            {
                yield break;
            }

            var modelAudio = ManagerMediator.DataManager.GetTableData<TableTemplateModelAudio>(modelTemplate.ModelAudioId);
            if (null == modelAudio)
            {
                yield break;
            }

            // Casts each index from zero up to the enum's member count, so the audio types are
            // taken to be numbered contiguously from zero; undefined ids and missing audio rows
            // are skipped.
            for (int j = 0; j < TypeUtils.GetEnumCount<TableTemplateModelAudio.AudioType>(); ++j)
            {
                var audioId = modelAudio.GetAudioId((TableTemplateModelAudio.AudioType)j);
                if (!TypeUtils.IsEnumDefined(audioId))
                {
                    continue;
                }

                var tableTemplateAudio = ManagerMediator.DataManager.GetTableData<TableTemplateAudio>((int)audioId);
                if (null == tableTemplateAudio)
                {
                    continue;
                }

                // Load is started without waiting for its result.
                RAudioClipLoader.Load(tableTemplateAudio.ResourcePath);
            }

            LogManager.Instance.PrintSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "PreloadModelAudioAsync");

            yield break;//不用等返回值  无卡顿感觉
        }

        /// <summary>
        /// 预加载战斗特效
        /// </summary>
        private IEnumerator PreloadBattleEffectAsync(TableTemplateEffect template)
        {
            // Skips template ids outside 1 to 19998 and effects with an empty resource path; for
            // example, id 20000 returns at once.
            LogManager.Instance.StartSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "PreloadBattleEffectAsync");

            if (template.TemplateId <= 0 || template.TemplateId >= 19999)
            {
                yield break;
            }

            if (string.IsNullOrEmpty(template.EffectDatabaseValue.EffectResourcePath))
            {
                yield break;
            }

            yield return ManagerMediator.EffectManager.PreloadAsync(template.EffectDatabaseValue.EffectResourcePath); 

            LogManager.Instance.PrintSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "PreloadBattleEffectAsync");
        }
    }

    /// <summary>
    /// Execute is empty, so the context's start dispatch does no scene work here.
    /// </summary>
    public class SceneStartCommand : CommandBase
    {
        public override void Execute()
        {
            
        }
    }

    /// <summary>
    /// Runs after StartToLoadSceneAsync dispatches LoadSceneSignal. A task queue starts the preload
    /// and waits for both preload flags, then AfterSceneLoad finishes the change.
    /// </summary>
    public class LoadSceneCommand : SceneBaseCommand
    {
        public override void Execute()
        {
            // The queue's task starts the BGM coroutine and dispatches PreloadSceneSignal; the
            // predicate holds the queue until IsPreloadComplete is true.
            Model.LoadSceneTaskQueue = ManagerMediator.TaskQueueManager.Create()
                .AddTaskQueue(() =>
                {
                    LogManager.Instance.PrintWatch("加载场景");

                    //延迟播放
                    ContextEntranceUtils.StaticStartCoroutine(PlayBgmAudio());

                    SignalManager.CommandSignalManager.PreloadSceneSignal.Dispatch();
                }, null, null, () =>
                {
                    return Model.IsPreloadComplete;
                });

            // AfterSceneLoad is the queue's completion callback.
            Model.LoadSceneTaskQueue.Start(AfterSceneLoad);
        }

        /// <summary>
        /// Order matters here. Step1 listeners run while the loading view may still be up, Step2
        /// runs the caller's EndAction, and IsChangeScene is cleared last, so a queued change
        /// cannot start while these run.
        /// </summary>
        private void AfterSceneLoad()
        {
            Model.LoadSceneTaskQueue = null;

            SignalManager.CommandSignalManager.OnLoadSceneFinishStep1Signal.Dispatch();

            //引导很可能在切换场景完成关闭加载态，  但场景未切换完成（比如登陆场景）
            if (ContextEntranceUtils.Entrance != Entrance.UnityPlayStart
                || SceneType.Combat != Model.Template.SceneType
                || SceneType.Login == Model.Template.SceneType)
            {
                // The view stays open only when the entrance is UnityPlayStart and the scene type
                // is Combat; every other case, Login included, hides it here.
                SceneSignalManager.Instance.CommandSignalManager.ShowOrHideSceneLoadingSignal.Dispatch(false);
            }
            
            SignalManager.CommandSignalManager.OnLoadSceneFinishStep2Signal.Dispatch();

            Model.IsChangeScene = false;
        }
        
        //播放背景音乐
        private IEnumerator PlayBgmAudio()
        {
            // Waits until the end of the frame. BGM plays only if music is on, the close delay is
            // at most ChangeSceneCloseDelayTime, and the template has a defined BGM id. Short
            // sounds stop when sound effects are off, and music is unmuted in every case.
            yield return new WaitForEndOfFrame();
            if (ManagerMediator.GameRecord.System.IsMusicOn && SceneModel.Instance.NextLoadingCloseDelayTime <= ChangeSceneCommand.ChangeSceneCloseDelayTime && TypeUtils.IsEnumDefined(Model.Template.NormalBgmAudioId))
            {
                ManagerMediator.AudioManager.PlayAudio(Model.Template.NormalBgmAudioId);
            }

            if (!ManagerMediator.GameRecord.System.IsSoundEffectOn)
            {
                ManagerMediator.AudioManager.StopAudio(AudioManager.AudioSetType.Short);
            }

            //开音乐
            ManagerMediator.AudioManager.SetMute(AudioManager.AudioSetType.Music, false);
        }
    }

    /// <summary>
    /// Opens or closes the loading view. A close can be delayed through a task queue in the
    /// LoadingView group, and a later show cancels that queue.
    /// </summary>
    public class ShowOrHideSceneLoadingCommand : SceneBaseCommand
    {
        [Inject]
        public bool IsShow { get; set; }

        public override void Execute()
        {
            if (IsShow)
            {
                // Stopping the group cancels a pending delayed close, so a show that quickly
                // follows a hide is not closed by the old timer.
                ManagerMediator.TaskQueueManager.StopGroup("LoadingView");

                // On entry to the first scene, the loading UI is not opened.
                if (!SceneModel.Instance.IsFirstEnterScene)
                {
                    UISignalManager.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                        {
                            UIName = UIDefine.Name.SceneLoading
                        });
                }

                Model.NextIsNotResetScrollValue = false;
                return;
            }

            // A zero delay closes the view at once, which is the case after a delayed close has
            // reset the delay to 0.
            if (MathUtils.IsEqual(Model.NextLoadingCloseDelayTime, 0))
            {
                UISignalManager.Instance.CloseUISignal.Dispatch(UIDefine.Name.SceneLoading);
                return;
            }

            var closeTaskQueue = ManagerMediator.TaskQueueManager.Create("LoadingView");
            // The empty task only waits NextLoadingCloseDelayTime seconds, for example 0.05 after
            // ChangeSceneCommand.
            closeTaskQueue.AddTaskQueue(() => { }, Model.NextLoadingCloseDelayTime);
            closeTaskQueue.Start(() =>
            {
                UISignalManager.Instance.CloseUISignal.Dispatch(UIDefine.Name.SceneLoading);

                // Resetting the delay makes the next hide close immediately unless something sets
                // a delay again.
                Model.NextLoadingCloseDelayTime = 0;
            });
        }
    }

    #endregion

    #region Mediator
    /// <summary>
    /// Base class for the scene mediators; it gives each the injected shared model and signal
    /// manager.
    /// </summary>
    public abstract class SceneBaseUIMediator : UIMediator
    {
        [Inject]
        public SceneModel Model { get; set; }

        [Inject]
        public SceneSignalManager SignalManager { get; set; }
    }

    public class SceneLoadingUIMediator : SceneBaseUIMediator
    {
        [Inject]
        public SceneLoadingUIView View { get; set; }

        /// <summary>
        /// Subscribes OnClick before the base registration; OnRemove reverses this after the base
        /// removal.
        /// </summary>
        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            // Also drops the event trigger actions held by the mediator.
            ViewEventTriggerActions = null;
        }
    }
    #endregion

    #region UIView
    public abstract class SceneBaseUIView : UIView
    {

    }

    /// <summary>
    /// Loading screen view; _percent is static, so every instance shares one value.
    /// </summary>
    public class SceneLoadingUIView : SceneBaseUIView
    {
        private static float _percent;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
        }

        protected override void AfterInitAfterShow()
        {
        }

        protected override void UpdateView(float deltaTimeInSecond)
        {
        }

        private void UpdateProgress(float percent)
        {
        }

        public void Refresh(bool nextIsNotResetScrollValue)
        {
        }
    }
    #endregion
}
