/*
 * A Unity debug overlay that collects console log entries from LogManager through a delegate and
 * shows them with IMGUI. Awake registers AddLog and OnDestroy clears it, so entries arrive only
 * while the component exists. Entries go into a bounded queue guarded by a lock, and OnGUI draws a
 * toggle button at the top right. While the window is open, ShowWindow copies the queue under the
 * lock and lists the entries newest first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 调试用的日志窗口：接收LogManager输出到控制台的日志（最多保留MaxLogCount条），在屏幕右上角的按钮打开后逐条显示
    /// </summary>
    public class ShowLog : MonoBehaviour
    {
        /// <summary>
        /// 调试界面的字号
        /// </summary>
        public const int FontSize = 24;

        /// <summary>
        /// 调试界面按钮的宽
        /// </summary>
        public const int ButtonWidth = 160;

        /// <summary>
        /// 调试界面按钮的高
        /// </summary>
        public const int ButtonHeight = 60;

        /// <summary>
        /// 最多保留的日志条数
        /// </summary>
        private const int MaxLogCount = 200;

        /// <summary>
        /// Guards _logs: AddLog, Clear, LogCount and ShowWindow each take it before touching the
        /// queue, so the delegate can add entries while OnGUI is reading.
        /// </summary>
        private readonly object _logLock = new object();
        private readonly Queue<LogManager.ConsoleLogData> _logs = new Queue<LogManager.ConsoleLogData>();
        private bool _isShowWindow;
        private Vector2 _scroll = Vector2.zero;

        /// <summary>
        /// 保留着的日志条数
        /// </summary>
        public int LogCount
        {
            get
            {
                lock (_logLock)
                {
                    return _logs.Count;
                }
            }
        }

        private void Awake()
        {
            // Entries are collected from here on whether or not the window is open, so opening it
            // later shows earlier logs.
            Singleton<LogManager>.Instance.SetAddLogInConsoleDelegate(AddLog);
        }

        private void OnDestroy()
        {
            // Clearing the delegate stops LogManager from calling AddLog on a component that has
            // been destroyed.
            Singleton<LogManager>.Instance.SetAddLogInConsoleDelegate(null);
        }

        /// <summary>
        /// 收到一条日志（禁用时也收，打开窗口时能看到之前的日志）
        /// </summary>
        private void AddLog(LogManager.ConsoleLogData logData)
        {
            lock (_logLock)
            {
                _logs.Enqueue(logData);
                // Drops the oldest entries first: with 200 kept, the 201st entry pushes out the
                // first one received.
                while (_logs.Count > MaxLogCount)
                {
                    _logs.Dequeue();
                }
            }
        }

        public void Clear()
        {
            lock (_logLock)
            {
                _logs.Clear();
            }
        }

        private void OnGUI()
        {
            var screenWidth = (int)ManagerMediator.ScreenDevice.CurrentResolution.x;
            GUILayout.BeginHorizontal();
            // Fills the row with space up to one button width from the right edge, so the button
            // sits at the top right.
            GUILayout.Space(screenWidth - ButtonWidth);
            if (GUILayout.Button(_isShowWindow ? "CloseLog" : "OpenLog", GUILayout.Width(ButtonWidth), GUILayout.Height(ButtonHeight)))
            {
                _isShowWindow = !_isShowWindow;
            }
            GUILayout.EndHorizontal();

            if (!_isShowWindow)
            {
                return;
            }

            // The window starts below the toggle button and is ButtonHeight * 2 shorter than the
            // screen.
            GUILayout.Window(2, new Rect(0, ButtonHeight, screenWidth, Screen.height - ButtonHeight * 2), ShowWindow, "Log");
        }

        private void ShowWindow(int windowId)
        {
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Clear", GUILayout.Width(ButtonWidth), GUILayout.Height(ButtonHeight)))
            {
                Clear();
            }
            GUILayout.EndHorizontal();

            LogManager.ConsoleLogData[] logs;
            lock (_logLock)
            {
                // Takes a snapshot so the labels are drawn outside the lock and AddLog is not
                // blocked while drawing.
                logs = _logs.ToArray();
            }

            _scroll = GUILayout.BeginScrollView(_scroll);
            // Walks backwards so the newest entry is shown at the top.
            for (int i = logs.Length - 1; i >= 0; --i)
            {
                GUILayout.Label(StringUtils.LinkText("[", logs[i].Type, "] ", logs[i].ConsoleLog));
            }
            GUILayout.EndScrollView();
        }
    }
}
