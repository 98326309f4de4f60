/*
 * Keeps the game's notion of "now" as a Unix millisecond timestamp. Setting ServerTime stores only
 * its offset from the local UTC clock, so server time keeps advancing with the local clock after
 * that. NowTime, which every day, reset and countdown method reads, uses server time once it is
 * set and falls back to local time before that. Timestamps become local DateTimes for calendar
 * comparisons and then go back to UTC milliseconds.
 */
using System;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 系统时间管理器
    /// 服务器时间（毫秒时间戳）在登录回包里设置，之后随本地时钟流逝；未设置前为 int.MaxValue
    /// 判断今天、刷新点、倒计时等都以服务器时间为准，未登录时用本地时间
    /// </summary>
    public class SystemTimeManager
    {
        /// <summary>
        /// 服务器时间未初始化时的值
        /// </summary>
        private const long UnsetServerTime = int.MaxValue;

        /// <summary>
        /// Used by the countdown for rounding up to whole seconds.
        /// </summary>
        private const long MillisecondsPerSecond = 1000L;

        /// <summary>
        /// The Unix epoch in UTC, the zero point for every timestamp conversion here.
        /// </summary>
        private static readonly DateTime s_UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// 服务器时间是否已经设置
        /// </summary>
        private bool _isServerTimeSet;

        /// <summary>
        /// 服务器时间与本地时间的差值（毫秒）
        /// </summary>
        private long _serverTimeOffset;

        /// <summary>
        /// Captures the local clock at construction, because server time is not known yet.
        /// </summary>
        public SystemTimeManager()
        {
            StartTime = GetLocalTime();
        }

        /// <summary>
        /// 游戏启动时的时间（毫秒时间戳）
        /// </summary>
        public long StartTime { get; private set; }

        /// <summary>
        /// 当前服务器时间（毫秒时间戳），未设置前为 int.MaxValue
        /// </summary>
        public long ServerTime
        {
            get
            {
                if (!_isServerTimeSet)
                {
                    return UnsetServerTime;
                }
                // For example, if ServerTime was set to 1,000,000 when the local clock read
                // 900,000, the offset is 100,000, and a later local reading of 905,000 yields
                // 1,005,000.
                return GetLocalTime() + _serverTimeOffset;
            }
            set
            {
                // Assigning the sentinel clears the server time, so NowTime falls back to the
                // local clock.
                if (UnsetServerTime == value)
                {
                    _isServerTimeSet = false;
                    _serverTimeOffset = 0;
                    return;
                }
                _isServerTimeSet = true;
                _serverTimeOffset = value - GetLocalTime();
            }
        }

        /// <summary>
        /// 当前时间（毫秒时间戳）：服务器时间已设置时用服务器时间，否则用本地时间
        /// </summary>
        private long NowTime
        {
            // Reads the flag directly, so the int.MaxValue sentinel never leaks into calculations.
            get { return _isServerTimeSet ? ServerTime : GetLocalTime(); }
        }

        /// <summary>
        /// 本地时钟的毫秒时间戳
        /// </summary>
        private static long GetLocalTime()
        {
            // Uses UTC, so the value does not depend on the device's time zone.
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// 当前时间的毫秒时间戳
        /// </summary>
        public long GetTimeStamp()
        {
            return NowTime;
        }

        /// <summary>
        /// 程序运行到现在的秒数
        /// </summary>
        public float GetCurrentRunTimeBySeconds()
        {
            // This is real time since startup and is not affected by Time.timeScale.
            return Time.realtimeSinceStartup;
        }

        /// <summary>
        /// 毫秒时间戳转本地时间
        /// </summary>
        public DateTime ConvertIntDateTime(long timeStamp)
        {
            return ToLocalDateTime(timeStamp);
        }

        /// <summary>
        /// 本地时间转毫秒时间戳
        /// </summary>
        private static long ConvertDateTimeInt(DateTime dateTime)
        {
            // A DateTime of Local or Unspecified kind is first converted from local time to UTC.
            return (long)(dateTime.ToUniversalTime() - s_UnixEpoch).TotalMilliseconds;
        }

        /// <summary>
        /// 指定日期时间（本地时间）的毫秒时间戳
        /// </summary>
        public long GetSpecifiedTimeStamp(int year, int month, int day, int hour, int minute, int second)
        {
            // The time is added with AddHours, AddMinutes and AddSeconds instead of the
            // constructor, so out-of-range values roll over. For example, hour 25 becomes 01:00
            // the next day, where the constructor would throw.
            var dateTime = new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Local).AddHours(hour).AddMinutes(minute).AddSeconds(second);
            return ConvertDateTimeInt(dateTime);
        }

        /// <summary>
        /// 时间戳是否是今天
        /// </summary>
        public bool IsToday(long timeStamp)
        {
            // The comparison uses local calendar dates, so the local midnight decides the day
            // boundary.
            return ConvertIntDateTime(timeStamp).Date == ConvertIntDateTime(NowTime).Date;
        }

        /// <summary>
        /// 从时间戳那天到今天相隔的天数
        /// </summary>
        public int GetDaysBetween1And2(long timeStamp)
        {
            // A timestamp from yesterday at 23:59 gives 1 even when only minutes have passed. A
            // future date gives a negative count.
            return (ConvertIntDateTime(NowTime).Date - ConvertIntDateTime(timeStamp).Date).Days;
        }

        /// <summary>
        /// 当前时间到目标时间戳的剩余秒数（不足一秒按一秒算），已过去则小于等于0
        /// </summary>
        public int GetCurrentTimeToTargerTime(long targetTime)
        {
            var remainMilliseconds = targetTime - NowTime;
            // Positive remainders round up and non-positive ones truncate toward zero. For
            // example, 1500 ms gives 2 and -1500 ms gives -1.
            var remainSeconds = remainMilliseconds > 0
                ? (remainMilliseconds + MillisecondsPerSecond - 1) / MillisecondsPerSecond
                : remainMilliseconds / MillisecondsPerSecond;
            // Clamps to the int range, since the difference is a long.
            return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, remainSeconds));
        }

        /// <summary>
        /// 当前时间到下一个每日时间点的剩余秒数
        /// </summary>
        public long GetCurrentTimeToTargerTime(TimeSpan timeSpan)
        {
            var now = ConvertIntDateTime(NowTime);
            var target = now.Date + timeSpan;
            // If today's time point has already passed or is exactly now, the next one is
            // tomorrow, so the result is always greater than 0.
            if (target <= now)
            {
                target = target.AddDays(1);
            }
            return GetCurrentTimeToTargerTime(ConvertDateTimeInt(target));
        }

        /// <summary>
        /// 今天的刷新时间点（毫秒时间戳），服务器时间未初始化时返回false
        /// </summary>
        public bool TryGetTodayResetTime(TimeSpan timeSpan, out long todayResetTime)
        {
            if (!_isServerTimeSet)
            {
                todayResetTime = UnsetServerTime;
                return false;
            }
            // Returns today's time point even if it has not been reached yet, in contrast to
            // GetLastResetTime.
            todayResetTime = ConvertDateTimeInt(ConvertIntDateTime(ServerTime).Date + timeSpan);
            return true;
        }

        /// <summary>
        /// 最近一次已经过去的每日刷新时间点（毫秒时间戳）
        /// </summary>
        public long GetLastResetTime(TimeSpan timeSpan)
        {
            var now = ConvertIntDateTime(NowTime);
            var resetTime = now.Date + timeSpan;
            // Before today's reset time, the most recent reset is yesterday's.
            if (resetTime > now)
            {
                resetTime = resetTime.AddDays(-1);
            }
            return ConvertDateTimeInt(resetTime);
        }

        /// <summary>
        /// 最近一次已经过去的每周刷新时间点（毫秒时间戳）
        /// 星期几：1~6为周一到周六，0或7为周日
        /// </summary>
        private long GetLastWeekResetTime(int weekDay, TimeSpan timeSpan)
        {
            var now = ConvertIntDateTime(NowTime);
            // Maps 7 to 0 (Sunday), and also handles negative input, for example -1 becomes
            // Saturday.
            var dayOfWeek = (DayOfWeek)(((weekDay % 7) + 7) % 7);
            // The number of days back to the target weekday this week. For example, if today is
            // Wednesday (3) and the target is Monday (1), the result is 2.
            var daysBack = ((int)now.DayOfWeek - (int)dayOfWeek + 7) % 7;
            var resetTime = now.Date.AddDays(-daysBack) + timeSpan;
            // On the reset weekday itself, a reset time later than now means the last one was a
            // week ago.
            if (resetTime > now)
            {
                resetTime = resetTime.AddDays(-7);
            }
            return ConvertDateTimeInt(resetTime);
        }

        /// <summary>
        /// 上次刷新之后是否又经过了每日刷新时间点
        /// </summary>
        public bool NeedReset(TimeSpan timeSpan, long lastRefreshTime)
        {
            return GetLastResetTime(timeSpan) > lastRefreshTime;
        }

        /// <summary>
        /// 上次刷新之后是否又经过了每周刷新时间点
        /// </summary>
        public bool NeedReset(int weekDay, TimeSpan timeSpan, long lastRefreshTime)
        {
            return GetLastWeekResetTime(weekDay, timeSpan) > lastRefreshTime;
        }

        /// <summary>
        /// 秒数转 时:分:秒
        /// </summary>
        public static string GetTimeHourMinuteSecondFormat(long seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            // For example, 3725 gives "01:02:05". Negative input shows as 00:00:00, and hours
            // above 99 print more than two digits.
            return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
        }

        /// <summary>
        /// 毫秒时间戳转 月-日 时:分:秒
        /// </summary>
        public static string GetTimeMonthDayHourMinuteSecondFormat(long timeStamp)
        {
            return ToLocalDateTime(timeStamp).ToString("MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 毫秒时间戳转 年-月-日 时:分:秒
        /// </summary>
        public static string GetTimeYearMonthDayHourMinuteSecondFormat(long timeStamp)
        {
            return ToLocalDateTime(timeStamp).ToString("yyyy-MM-dd HH:mm:ss");
        }

        private static DateTime ToLocalDateTime(long timeStamp)
        {
            // Timestamps are read as UTC milliseconds and shown in the device's local time zone.
            return s_UnixEpoch.AddMilliseconds(timeStamp).ToLocalTime();
        }
    }
}
