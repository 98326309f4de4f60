/*
 * Runs per-key one-second countdowns, driven by a hidden object that survives scene loads. Adding
 * a countdown calls its callback at once with the full count. Each Update then passes unscaled
 * frame time to Tick, which subtracts whole seconds, calls back with the remaining count and drops
 * the entry when it reaches 0. Callbacks may add, replace or remove countdowns while Tick is
 * running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 倒计时管理器
    /// 每个倒计时用一个 key 标识，加入时和之后每过一秒回调一次剩余秒数，回调到0时结束并移除
    /// 由一个切换场景不销毁的对象每帧驱动，跟随引擎时间（不受 timeScale 影响）
    /// </summary>
    public class CountDownTimeManager : Singleton<CountDownTimeManager>
    {
        /// <summary>
        /// 一个倒计时
        /// </summary>
        private class CountDownData
        {
            /// <summary>
            /// Whole seconds still to report; ElapsedTime accumulates frame time not yet counted as
            /// a full second.
            /// </summary>
            public long RemainSeconds;
            public float ElapsedTime;
            public Action<long> EveryDelegate;
        }

        /// <summary>
        /// 每帧驱动倒计时的常驻对象
        /// </summary>
        private class CountDownTimeRunner : MonoBehaviour
        {
            public CountDownTimeManager Manager;

            private void Update()
            {
                if (null != Manager)
                {
                    Manager.Tick(Time.unscaledDeltaTime);
                }
            }
        }

        private const float OneSecond = 1f;

        private readonly Dictionary<string, CountDownData> _countDowns = new Dictionary<string, CountDownData>();
        private CountDownTimeRunner _runner;

        /// <summary>
        /// 加入倒计时（秒），立即和之后每秒回调剩余秒数，到0结束；同一个 key 会替换原来的倒计时
        /// </summary>
        public void AddEveryDelegateToTimeCalc(string key, long seconds, Action<long> everyDelegate)
        {
            // A null key is stored as the empty string, so null and empty address the same
            // countdown.
            key = key ?? string.Empty;
            EnsureRunner();
            // Removing first means a reused key replaces the old countdown, and the old callback
            // is not called again.
            _countDowns.Remove(key);

            // Zero or negative seconds only report 0 once and store nothing.
            if (seconds <= 0)
            {
                everyDelegate?.Invoke(0);
                return;
            }

            _countDowns.Add(key, new CountDownData
            {
                RemainSeconds = seconds,
                ElapsedTime = 0,
                EveryDelegate = everyDelegate,
            });
            everyDelegate?.Invoke(seconds);
        }

        /// <summary>
        /// 加入倒计时（秒），每秒回调剩余秒数
        /// </summary>
        public void AddEveryDelegateToTimeCalc(string key, int seconds, Action<int> everyDelegate)
        {
            AddEveryDelegateToTimeCalc(key, (long)seconds, ToLongDelegate(everyDelegate));
        }

        /// <summary>
        /// 加入倒计时（秒，不足一秒按一秒算），每秒回调剩余秒数
        /// </summary>
        public void AddEveryDelegateToTimeCalc(string key, float seconds, Action<int> everyDelegate)
        {
            // Partial seconds round up: 2.3 becomes 3, so callbacks report 3, 2, 1 and 0.
            AddEveryDelegateToTimeCalc(key, (long)Math.Ceiling(seconds), ToLongDelegate(everyDelegate));
        }

        /// <summary>
        /// 移除倒计时，不再回调
        /// </summary>
        public void RemoveFromTimeCalc(string key)
        {
            _countDowns.Remove(key ?? string.Empty);
        }

        private static Action<long> ToLongDelegate(Action<int> everyDelegate)
        {
            if (null == everyDelegate)
            {
                return null;
            }
            // Counts above int.MaxValue are reported as int.MaxValue instead of wrapping.
            return remainSeconds => everyDelegate((int)Math.Min(int.MaxValue, remainSeconds));
        }

        private void Tick(float deltaTime)
        {
            if (0 == _countDowns.Count)
            {
                return;
            }

            // Iterates over a copy because callbacks can change the dictionary during the loop.
            var countDowns = new List<KeyValuePair<string, CountDownData>>(_countDowns);
            foreach (var pair in countDowns)
            {
                var data = pair.Value;
                data.ElapsedTime += deltaTime;
                // A long frame can cover several seconds: with 2.5 s elapsed the loop reports
                // twice and keeps 0.5 s for the next frame.
                while (data.ElapsedTime >= OneSecond)
                {
                    // 回调里可能移除或替换了这个倒计时
                    CountDownData current;
                    if (!_countDowns.TryGetValue(pair.Key, out current) || current != data)
                    {
                        break;
                    }

                    data.ElapsedTime -= OneSecond;
                    data.RemainSeconds--;
                    // The entry is removed before its final callback, so a callback that re-adds
                    // the same key is not undone.
                    if (data.RemainSeconds <= 0)
                    {
                        data.RemainSeconds = 0;
                        _countDowns.Remove(pair.Key);
                    }
                    try
                    {
                        data.EveryDelegate?.Invoke(data.RemainSeconds);
                    }
                    catch (Exception e)
                    {
                        LogManager.LogException(e);
                    }
                    if (0 == data.RemainSeconds)
                    {
                        break;
                    }
                }
            }
        }

        private void EnsureRunner()
        {
            if (null != _runner)
            {
                return;
            }
            // A destroyed runner is non-null by reference but equal to null by Unity's check; in
            // that case the countdowns it was driving are discarded before a new runner is made.
            if (!ReferenceEquals(null, _runner))
            {
                // 常驻对象已被销毁（引擎重新开始），原来的倒计时作废
                _countDowns.Clear();
            }
            var go = new GameObject("CountDownTimeManager");
            UnityEngine.Object.DontDestroyOnLoad(go);
            _runner = go.AddComponent<CountDownTimeRunner>();
            _runner.Manager = this;
        }
    }
}
