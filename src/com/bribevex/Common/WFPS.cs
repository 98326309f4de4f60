/*
 * Shows a debug frame-rate label. Update counts frames and unscaled time, and once half a second
 * has built up it stores frames divided by elapsed time in FPS and restarts the count. OnGUI draws
 * the stored value on every GUI pass.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 调试用的帧率显示：每隔UpdateInterval秒算一次这段时间的平均帧率，显示在屏幕左上角
    /// </summary>
    public class WFPS : MonoBehaviour
    {
        /// <summary>
        /// 帧率的统计间隔（秒）
        /// </summary>
        private const float UpdateInterval = 0.5f;

        /// <summary>
        /// 最近一次统计的帧率
        /// </summary>
        public float FPS { get; private set; }

        private int _frames;
        private float _elapsedTime;

        private void Update()
        {
            ++_frames;
            // Unscaled time keeps the reading right when Time.timeScale is slowed or zero; for
            // example 31 frames over 0.51 s gives about 60.8.
            _elapsedTime += Time.unscaledDeltaTime;
            if (_elapsedTime < UpdateInterval)
            {
                return;
            }

            FPS = _frames / _elapsedTime;
            _frames = 0;
            _elapsedTime = 0;
        }

        private void OnGUI()
        {
            GUILayout.Label("FPS: " + FPS.ToString("F1"), GUILayout.Width(ShowLog.ButtonWidth), GUILayout.Height(ShowLog.ButtonHeight));
        }
    }
}
