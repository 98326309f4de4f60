/*
 * Static access point for the game's managers. Each field-backed property creates its manager on
 * first use, keeps it in a private static field and returns that same object afterwards, and this
 * class never clears the fields. ConfigManager and TextDict are read through DataManager, and
 * SceneCamera through UnitySDKManager on every access, so these three are not held here.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.Audio;
using com.bribevex.SDK.UI;

namespace com.bribevex
{
    /// <summary>
    /// 各管理器的唯一实例的出入口
    /// </summary>
    public static class ManagerMediator
    {
        private static DataManager s_DataManager;
        private static GameRecord s_GameRecord;
        private static BrickGameRecord s_BrickGameRecord;
        private static BattleGameRecord s_BattleGameRecord;
        private static SystemTimeManager s_SystemTimeManager;
        private static CentreServerSystemTimeManager s_CentreServerSystemTimeManager;
        private static DailyRefreshTimeManager s_DailyRefreshTimeManager;
        private static CentreServerDailyRefreshTimeManager s_CentreServerDailyRefreshTimeManager;
        private static AudioManager s_AudioManager;
        private static ScreenDevice s_ScreenDevice;
        private static TaskQueueManager s_TaskQueueManager;
        private static GuidGenerator s_GuidGenerator;
        private static UIDynamicEffectManager s_UIDynamicEffectManager;
        /// <summary>
        /// PrefabPoolManager backs three separate pools, told apart by the name each is constructed
        /// with.
        /// </summary>
        private static PrefabPoolManager s_PrefabPoolManager;
        private static PrefabPoolManager s_ScenePreloadedPrefabPoolManager;
        private static PrefabPoolManager s_UIModelPreloadedPrefabPoolManager;
        private static ActorObjectManager s_ActorObjectManager;
        private static EffectManager s_EffectManager;
        private static DynamicSceneManager s_DynamicSceneManager;

        public static DataManager DataManager
        {
            // The assignment inside ?? runs only while the field is null, so the constructor runs
            // once and later reads skip it; the same pattern serves each property backed by a
            // field above.
            get { return s_DataManager ?? (s_DataManager = new DataManager()); }
        }

        public static ConfigManager ConfigManager
        {
            // Reading ConfigManager or TextDict first creates DataManager if needed, then returns
            // the member it exposes.
            get { return DataManager.ConfigManager; }
        }

        public static TextDict TextDict
        {
            get { return DataManager.TextDict; }
        }

        public static GameRecord GameRecord
        {
            get { return s_GameRecord ?? (s_GameRecord = new GameRecord()); }
        }

        public static BrickGameRecord BrickGameRecord
        {
            get { return s_BrickGameRecord ?? (s_BrickGameRecord = new BrickGameRecord()); }
        }

        public static BattleGameRecord BattleGameRecord
        {
            get { return s_BattleGameRecord ?? (s_BattleGameRecord = new BattleGameRecord()); }
        }

        public static SystemTimeManager SystemTimeManager
        {
            // The activity views use this instance for ServerTime and IsToday checks.
            get { return s_SystemTimeManager ?? (s_SystemTimeManager = new SystemTimeManager()); }
        }

        public static CentreServerSystemTimeManager CentreServerSystemTimeManager
        {
            // Central-server time and daily-refresh managers have their own fields, separate from
            // the plain SystemTimeManager and DailyRefreshTimeManager.
            get { return s_CentreServerSystemTimeManager ?? (s_CentreServerSystemTimeManager = new CentreServerSystemTimeManager()); }
        }

        public static DailyRefreshTimeManager DailyRefreshTimeManager
        {
            get { return s_DailyRefreshTimeManager ?? (s_DailyRefreshTimeManager = new DailyRefreshTimeManager()); }
        }

        public static CentreServerDailyRefreshTimeManager CentreServerDailyRefreshTimeManager
        {
            get { return s_CentreServerDailyRefreshTimeManager ?? (s_CentreServerDailyRefreshTimeManager = new CentreServerDailyRefreshTimeManager()); }
        }

        public static AudioManager AudioManager
        {
            // The activity views call PlayAudio on this instance for button sounds.
            get { return s_AudioManager ?? (s_AudioManager = new AudioManager()); }
        }

        public static ScreenDevice ScreenDevice
        {
            get { return s_ScreenDevice ?? (s_ScreenDevice = new ScreenDevice()); }
        }

        public static TaskQueueManager TaskQueueManager
        {
            get { return s_TaskQueueManager ?? (s_TaskQueueManager = new TaskQueueManager()); }
        }

        public static UnityEngine.Camera SceneCamera
        {
            get { return UnitySDKManager.SceneCamera; }
        }

        public static GuidGenerator GuidGenerator
        {
            get { return s_GuidGenerator ?? (s_GuidGenerator = new GuidGenerator()); }
        }
   
        public static UIDynamicEffectManager UIDynamicEffectManager
        {
            get { return s_UIDynamicEffectManager ?? (s_UIDynamicEffectManager = new UIDynamicEffectManager()); }
        }

        public static PrefabPoolManager PrefabPoolManager
        {
            // The general pool is named "PrefabPool", and EffectManager is built on this same
            // instance.
            get { return s_PrefabPoolManager ?? (s_PrefabPoolManager = new PrefabPoolManager("PrefabPool")); }
        }

        public static PrefabPoolManager ScenePreloadedPrefabPoolManager
        {
            get { return s_ScenePreloadedPrefabPoolManager ?? (s_ScenePreloadedPrefabPoolManager = new PrefabPoolManager("ScenePreloadedPrefabPool")); }
        }

        public static PrefabPoolManager UIModelPreloadedPrefabPoolManager
        {
            get { return s_UIModelPreloadedPrefabPoolManager ?? (s_UIModelPreloadedPrefabPoolManager = new PrefabPoolManager("UIModelPreloadedPrefabPool")); }
        }

        public static ActorObjectManager ActorObjectManager
        {
            get { return s_ActorObjectManager ?? (s_ActorObjectManager = new ActorObjectManager()); }
        }

        public static EffectManager EffectManager
        {
            // Creating EffectManager first reads PrefabPoolManager, so the general pool exists
            // before the effect manager and is passed to its constructor.
            get { return s_EffectManager ?? (s_EffectManager = new EffectManager(PrefabPoolManager)); }
        }

        public static DynamicSceneManager DynamicSceneManager
        {
            get { return s_DynamicSceneManager ?? (s_DynamicSceneManager = new DynamicSceneManager()); }
        }
    }
}
