/*
 * Bootstraps and drives the game. On Awake, GameRoot registers itself as instance and entrance
 * root, survives scene loads, targets 30 frames per second, keeps the screen awake and starts
 * InitAsync. Unity's Update, FixedUpdate, LateUpdate and OnDestroy callbacks are re-raised as
 * events, and InitAsync subscribes the CommonManager and UnitySDKManager ticks to them. On mobile,
 * two flags pair pause and focus callbacks to raise WhenAppActive and WhenAppInactive.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Context.Game
{
    public class GameRoot : ContextRoot<GameRoot, GameContext>
    {
        /// <summary>
        /// Set on the first OnApplicationQuit and never cleared.
        /// </summary>
        public static bool IsApplicationQuited { get { return _isApplicationQuited; } }
        private static bool _isApplicationQuited = false;

        public event Action<float> UpdateEvent;
        public event Action<float> FixedUpdateEvent;
        public event Action<float> LateUpdateEvent;
        public event Action DestroyEvent;

        public event Action WhenAppActive;
        public event Action WhenAppInactive;

        /// <summary>
        /// These two flags pair the mobile pause and focus callbacks. OnEnable clears both, and a
        /// focus callback that finds both set clears them again.
        /// </summary>
        private bool _isPause = false;
        private bool _isFocus = false;

        void Awake()
        {
            // Set before Init because InitAsync builds the GameContext through
            // GameRoot.s_Instance.
            s_Instance = this;
            ContextEntranceUtils.Entrance = Common.Entrance.Game;
            ContextEntranceUtils.EntranceRoot = this;

            GameObject.DontDestroyOnLoad(this.gameObject);

            Application.targetFrameRate = 30;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Init();
        }

        /// <summary>
        /// Each frame callback forwards Unity's delta time to subscribers; with no subscriber
        /// nothing runs.
        /// </summary>
        void Update()
        {
            if(UpdateEvent != null)
                UpdateEvent(Time.deltaTime);
        }

        void FixedUpdate()
        {
            if(FixedUpdateEvent != null)
                FixedUpdateEvent(Time.fixedDeltaTime);
        }

        void LateUpdate()
        {
            if(LateUpdateEvent != null)
                LateUpdateEvent(Time.deltaTime);
        }

        protected override void OnDestroy()
        {
            if(DestroyEvent != null)
                DestroyEvent();
            System.GC.Collect();
        }

        void OnEnable()
        {
            _isPause = false;
            _isFocus = false;
        }

        /// <summary>
        /// Ignores the pause argument and runs only on mobile. Trace starting with both flags
        /// false: a pause callback raises WhenAppActive and sets _isPause. The next focus callback
        /// sets _isFocus. The focus callback after that raises WhenAppInactive and clears both
        /// flags.
        /// </summary>
        void OnApplicationPause()
        {
            if (!Application.isMobilePlatform)
                return;
            Common.LogManager.Log("OnApplicationPause isPause " + _isPause + " isFocus " + _isFocus);
            if(!_isPause)
            {
                if (WhenAppActive != null)
                    WhenAppActive();
            }
            else
                _isFocus = true;
            _isPause = true;
        }

        void OnApplicationFocus(bool focus)
        {
            // Runs on every platform, before the mobile check, whenever focus is lost.
            if (!focus)
            {
                Common.Singleton<Game.NewerRedCoin.NewerRedCoinModel>.Instance.SetIsNeedInit(0);
            }
            if (!Application.isMobilePlatform)
                return;
            Common.LogManager.Log("OnApplicationPause isPause " + _isPause + " isFocus " + _isFocus);
            if (_isFocus == true && _isPause == true)
            {
                if (WhenAppInactive != null)
                    WhenAppInactive();
                _isPause = false;
                _isFocus = false;
            }
            if (_isPause)
                _isFocus = true;
            // On mobile, every focus callback resets notifications and re-runs anti-addiction
            // init, whether focus was gained or lost.
            ChannelSDK.IOSNotificationManager.ResetNotification();
            Singleton<SDK.AntiAddictionManager>.Instance.Init();

        }
        void OnClickEscape()
        {
            Common.LogManager.LogWarning("OnClickEscape");
            UnitySingletonPersistent<PlatformDevice>.Instance.QuitApp();
        }
        void OnApplicationQuit()
        {
            // The log is written only on the first quit callback.
            if (!_isApplicationQuited)
            {
                Common.LogManager.LogInfo("OnApplicationQuit!");
            }
            _isApplicationQuited = true;
            Common.Singleton<Game.NewerRedCoin.NewerRedCoinModel>.Instance.SetIsNeedInit(0);
        }

        private void Init()
        {
            ContextEntranceUtils.StaticStartCoroutine(InitAsync());

        }

        /// <summary>
        /// Order matters: hotfix injection first, then the UI canvas lookup, CommonManager init,
        /// SDK init and tick hooks, and the GameContext last, with a frame yielded between stages.
        /// Without a UIRoot-tagged object it logs an error and stops, so no ticks are hooked and no
        /// context is created.
        /// </summary>
        IEnumerator InitAsync()
        {
            Common.Singleton<IFix.InjectFix>.Instance.Inject();
            Common.Singleton<Context.UI.UIModel>.Instance.UICanvasGo = GameObject.FindWithTag(Common.Tag.UIRoot.ToString());
            if (null == Common.Singleton<Context.UI.UIModel>.Instance.UICanvasGo)
            {
                Common.LogManager.LogError("无法找到UICanvasGo");
                yield break;
            }

            Common.Singleton<Common.LogManager>.Instance.StartWatch();
            var dateTime = System.DateTime.Now;
            dateTime = dateTime.ToUniversalTime();
            // Seeds Unity's random generator from the current UTC time's binary form cast to int.
            UnityEngine.Random.InitState((int)dateTime.ToBinary());

            Common.Singleton<Common.LogManager>.Instance.PrintWatch("GameRoot:Init");
            yield return Common.Singleton<Common.CommonManager>.Instance.InitAsync();
            Common.Singleton<Common.LogManager>.Instance.PrintWatch("CommonManager.Instance.Init");
            yield return null;


            UnitySingletonPersistent<UnitySDKManager>.Instance.Init();
            // The ticks are subscribed only after their managers' init calls, so no tick runs
            // before them.
            UpdateEvent += Common.Singleton<Common.CommonManager>.Instance.Tick;

            UpdateEvent += UnitySingletonPersistent<UnitySDKManager>.Instance.Tick;
            FixedUpdateEvent += UnitySingletonPersistent<UnitySDKManager>.Instance.FixedTick;
            UnitySingletonPersistent<InputDevice>.Instance.OnEscapeSignal.AddListener(OnClickEscape);
            yield return null;
            this.gameObject.TouchComponent<Common.ClientDebug>();
            GameRoot.s_Instance.Context = new GameContext(this);
            yield return null;
        }
    }
}
