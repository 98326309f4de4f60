/*
 * Keeps time-of-day callbacks against the clock of ManagerMediator.SystemTimeManager, with one
 * entry per time string. A registration parses the string into one time point and records when the
 * callback last ran. Tick runs each callback whose reset point has passed and restamps it, and
 * GetNextRefreshIntervalTime reports either zero or the wait until the next point. Registration
 * needs the server time to be known, and logout empties the action lists while keeping the
 * entries.
 */
using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    public class DailyRefreshTimeManager
    {
        public void OnLoadTable()
        {
        }
        
        /// <summary>
        /// Only the action lists are emptied, so the keys remain and a re-registration after logout
        /// goes into the else branch of AddObserver.
        /// </summary>
        public void OnHumanLogout()
        {
            foreach (var observer in _observers)
            {
                observer.Value.OnHumanLogout();
            }
        }
        /// <summary>
        /// Observers sharing a time string share one entry; the int.MaxValue default for
        /// lastRefreshTimeFunc means no last-run time was supplied.
        /// </summary>
        public void AddObserver(string timeString, Action refreshAction, long lastRefreshTimeFunc = int.MaxValue)
        {
            var observerName = timeString;
            // int.MaxValue here means the clock has not been set yet, so nothing is stored and an
            // error is logged.
            if (int.MaxValue == ManagerMediator.SystemTimeManager.ServerTime)
            {
                LogManager.LogError("服务器时间未初始化，说明还未登陆，那你不能在这个时刻注册，改到OnHumanLogin去注册");
                return;
            }
            // Without a supplied time, the registration moment counts as the last run.
            var lastRefreshTime = int.MaxValue != lastRefreshTimeFunc ? lastRefreshTimeFunc : ManagerMediator.SystemTimeManager.ServerTime;
            // An invalid string throws FormatException here, before the dictionary is touched.
            var timeSpan = TimeSpan.Parse(timeString);
            var elements = new List<TimeSpanOfDayArrayElement>
            {
                new TimeSpanOfDayArrayElement
                {
                    TimeSpan = timeSpan,
                    Valid = true,
                }
            };
            var timeSpanArray = new TimeSpanOfDayArray(elements);
            var actionData = new RefreshData.RefreshAction
            {
                LastRefreshTime = lastRefreshTime,
                Action = refreshAction
            };
            if (!_observers.ContainsKey(observerName))
            {
                _observers.Add(observerName, new RefreshData
                {
                    TimeSpans = new WeekTimeSpanOfDayArray(timeSpanArray),
                    ActionPairs = new List<RefreshData.RefreshAction> { actionData }
                });
            }
            else
            {
                // The same key always yields the same time point, so this branch effectively only
                // adds the action.
                _observers[observerName].TimeSpans = new WeekTimeSpanOfDayArray(timeSpanArray);
                _observers[observerName].ActionPairs.Add(actionData);
            }
        }

        /// <summary>
        /// 注册一个 00:00:00执行的事件
        /// </summary>        
        public void AddZeroObserver(Action refreshAction, long lastRefreshTimeFunc = int.MaxValue)
        {
            // This key lives in a separate dictionary from the centre-server manager's "00:00:03",
            // so the two never share an entry.
            AddObserver("00:00:00", refreshAction, lastRefreshTimeFunc);
        }
        /// <summary>
        /// For each element and each action, weekday elements use the weekday NeedReset overload
        /// and the others use the daily one. Callbacks run during enumeration, so a callback that
        /// registers an observer makes the loop throw InvalidOperationException.
        /// </summary>
        public void Tick()
        {
            foreach (var observerPair in _observers)
            {
                var refreshData = observerPair.Value;
                if (refreshData.Valid)
                {
                    foreach (var weekTimeSpanOfDayArrayElement in refreshData.TimeSpans.Elements)
                    {
                        foreach (var actionData in refreshData.ActionPairs)
                        {
                            if (weekTimeSpanOfDayArrayElement.IsWeek && ManagerMediator.SystemTimeManager.NeedReset(weekTimeSpanOfDayArrayElement.WeekDay, weekTimeSpanOfDayArrayElement.TimeSpan, actionData.LastRefreshTime)
                            ||
                            !weekTimeSpanOfDayArrayElement.IsWeek && ManagerMediator.SystemTimeManager.NeedReset(weekTimeSpanOfDayArrayElement.TimeSpan, actionData.LastRefreshTime))
                            {
                                // The action is called before it is stamped with ServerTime; this
                                // stamp stops the same reset from firing again.
                                actionData.Action();
                                actionData.LastRefreshTime = ManagerMediator.SystemTimeManager.ServerTime;
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// 获取下个刷新间隔时间
        /// 已npc交互按钮提示为例
        /// npc的刷新时间 配置表里配置的00:00:00
        /// 服务器配置时间是13:00（角色知道服务器时间情况下）
        /// </summary>
        /// <param name="observerName"></param>
        /// <returns></returns>
        public long GetNextRefreshIntervalTime(string observerName)
        {
            // A missing or incomplete entry yields int.MaxValue.
            if (!_observers.TryGetValue(observerName, out var refreshData) || !refreshData.Valid)
            {
                return int.MaxValue;
            }
            foreach (var element in refreshData.TimeSpans.Elements)
            {
                if (ManagerMediator.SystemTimeManager.TryGetTodayResetTime(element.TimeSpan,out var todayResetTime))
                {
                    foreach (var actionData in refreshData.ActionPairs)
                    {
                        // With todayResetTime 150, LastRefreshTime 100 and ServerTime 200, the
                        // method returns 0 because a refresh is due now. With LastRefreshTime 160
                        // it falls through to the countdown.
                        if (todayResetTime > actionData.LastRefreshTime
                            && todayResetTime < ManagerMediator.SystemTimeManager.ServerTime)
                        {
                            return 0;
                        }
                    }
                }
            }
            // The wait is measured to the first element's time point only.
            return ManagerMediator.SystemTimeManager.GetCurrentTimeToTargerTime(ContainerUtils.First(refreshData.TimeSpans.Elements).TimeSpan);
        }
        #region 数据
        private readonly Dictionary<string, RefreshData> _observers = new Dictionary<string, RefreshData>();
        public class RefreshData
        {
            public bool Valid => null != TimeSpans && null != ActionPairs;
            public List<RefreshAction> ActionPairs;
            public bool IsDaily;
            public WeekTimeSpanOfDayArray TimeSpans;

            public void OnHumanLogout()
            {
                ActionPairs.Clear();
            }

            public class RefreshAction
            {
                /// <summary>
                /// Holds the time of the last run or, before the first run, the supplied or
                /// registration time.
                /// </summary>
                public long LastRefreshTime;
                public Action Action;
            }
        }
        #endregion

    }
}
