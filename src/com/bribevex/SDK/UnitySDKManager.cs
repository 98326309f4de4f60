/*
 * A persistent manager that prepares the save records and devices once, then is driven by its
 * caller's loop. Tick advances audio, and FixedTick re-measures the screen. The record properties
 * only forward to ManagerMediator, so both paths reach the same objects. Init loads the records'
 * system settings and makes the first screen measurement; later calls return at once.
 */
using com.bribevex.Common;
using com.bribevex.SDK.Audio;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// SDK管理器：常驻对象，初始化存档与各设备，并每帧驱动音频与屏幕设备
    /// </summary>
    public class UnitySDKManager : UnitySingletonPersistent<UnitySDKManager>
    {
        private static Camera s_SceneCamera;

        private bool _isInited = false;

        /// <summary>
        /// 场景相机：切换场景后由调用方修正，未设置时取主相机
        /// </summary>
        public static Camera SceneCamera
        {
            get
            {
                // Falls back to Camera.main on first use. A destroyed camera compares as null
                // under Unity's equality, so after a scene change the getter picks up the new main
                // camera.
                if (null == s_SceneCamera)
                {
                    s_SceneCamera = Camera.main;
                }
                return s_SceneCamera;
            }
            set
            {
                s_SceneCamera = value;
            }
        }

        /// <summary>
        /// 成语/台球玩法的存档（与ManagerMediator.GameRecord是同一个实例）
        /// </summary>
        public GameRecord GameRecord
        {
            get { return ManagerMediator.GameRecord; }
        }

        /// <summary>
        /// 方块玩法的存档（与ManagerMediator.BrickGameRecord是同一个实例）
        /// </summary>
        public BrickGameRecord BrickGameRecord
        {
            get { return ManagerMediator.BrickGameRecord; }
        }

        /// <summary>
        /// 合成玩法的存档（与ManagerMediator.BattleGameRecord是同一个实例）
        /// </summary>
        public BattleGameRecord BattleGameRecord
        {
            get { return ManagerMediator.BattleGameRecord; }
        }

        public void Init()
        {
            if (_isInited)
            {
                return;
            }
            _isInited = true;

            // 1. 从PlayerPrefs重新读取各存档的系统设定（此时存档目录已就绪）
            GameRecord.LoadSystem();
            BrickGameRecord.LoadSystem();
            BattleGameRecord.LoadSystem();

            // 2. 创建常驻的输入、平台设备
            var inputDevice = UnitySingletonPersistent<InputDevice>.Instance;
            var platformDevice = UnitySingletonPersistent<PlatformDevice>.Instance;

            // 3. 按当前屏幕计算适配参数
            ManagerMediator.ScreenDevice.Refresh();

            // Logged after the refresh, so the resolution, orientation and notch values are
            // current.
            LogManager.Log("UnitySDKManager Init: ", platformDevice.OperatingSystem, " ", ManagerMediator.ScreenDevice.CurrentResolution,
                " landscape:", ManagerMediator.ScreenDevice.IsLandscape, " notch:", ManagerMediator.ScreenDevice.IsNotchInScreen);
        }

        public void Tick(float deltaTime)
        {
            // Audio advances by the time the caller passes in, not by reading Time.deltaTime.
            ManagerMediator.AudioManager.Tick(deltaTime);
        }

        public void FixedTick(float fixedDeltaTime)
        {
            // 屏幕尺寸改变（旋转、分屏）时重新计算适配参数
            ManagerMediator.ScreenDevice.Refresh();
        }
    }
}
