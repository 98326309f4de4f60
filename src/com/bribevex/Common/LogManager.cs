/*
 * Routes client logging and profiling through one singleton. The static Log, LogInfo, LogWarning,
 * LogError and LogException methods add a level tag and a timestamp, then pass the text to Unity's
 * Debug and to an optional console delegate. Unity's logMessageReceived event carries logged
 * messages back into OutPutLog, which appends them to one file per LogType under
 * persistentDataPath/log and rolls a file over once it passes 1 MiB. CompressAllLogFiles moves
 * that folder aside, merges it into one file, LZMA-compresses it into the logzip folder and resets
 * the rollover counters. The rest of the class times UI and scene loading with per-type
 * stopwatches, gated by IsPrintUIStopWatch and IsPrintScneStopWatch. It builds per-UI reports of
 * timings and atlas usage and writes them, with FPS samples and sprite and atlas usage tables, as
 * text and tab-separated files in the same log folder.
 */
using com.bribevex.Context.UI;

namespace com.bribevex.Common
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using UnityEngine;
    using UnityEngine.UI;
    using com.bribevex.Context.UI;
    using com.bribevex.SDK;
    using System.Linq;
    using DG.Tweening;
    using Debug = UnityEngine.Debug;

    /// <summary>
    /// The static log methods reach this class through Singleton&lt;LogManager&gt;.Instance, so
    /// instance flags such as IsShowLog and DebugLogInReleaseBuild apply to every caller of those
    /// methods.
    /// </summary>
    public class LogManager : Singleton<LogManager>
    {
        public const long Recvtime = 150;

        /// <summary>
        /// When false, _Log, _LogWarning, _LogError and _LogException return before calling Debug
        /// or the console delegate. Messages from the static methods then reach neither the Unity
        /// log, the log files nor the console. Messages that Unity logs from elsewhere still pass
        /// through OutPutLog.
        /// </summary>
        public bool IsShowLog = true;

        /// <summary>
        /// Only Log checks this flag. When it is false and the player is not a development build,
        /// Log drops its message. LogInfo and the other levels ignore it.
        /// </summary>
        public bool DebugLogInReleaseBuild = true;

        /// <summary>
        /// Receives each message that passes IsShowLog, together with its LogType, after the
        /// message has been handed to Unity's Debug.
        /// </summary>
        public delegate void AddLogInConsoleDelegate(ConsoleLogData logData);

        /// <summary>
        /// Payload passed to the console delegate. ConsoleLog holds either the prefixed message
        /// text or, when a log-file write fails in OutPutLog, the IOException itself.
        /// </summary>
        public struct ConsoleLogData
        {
            public LogType Type;
            public object ConsoleLog;
        };

        /// <summary>
        /// LogDataInfo writes each value's number next to its member name in the DataLog line, so
        /// renumbering a member changes the recorded id.
        /// </summary>
        public enum DaDianDefine
        {
            InitAfterHotUpdate_1 = 1,
            Login_2 = 2,
            LoginSDK_3 = 3,
            LoginResult_4 = 4,
            Enter_5 = 5,
            PlayBattle0_6 = 6,
            PlayStory2_7 = 7,
        }

        /// <summary>
        /// All static log methods share this lock, so message building and dispatch run one at a
        /// time across threads. It is a Monitor lock and therefore reentrant: LogDataInfo can call
        /// LogError while holding it without deadlocking.
        /// </summary>
        private static readonly object s_LogLock = new object();

        /// <summary>
        /// Backing field of PlayCombatStatus; AddFPSData collects samples only while it is true.
        /// </summary>
        private bool _PlayCombatStatus = false;

        //对控制台添加一个日志到日志
        private AddLogInConsoleDelegate _addLogInConsoleDelegate;
        //日志目录
        private readonly string _logStorePath = Application.persistentDataPath + "/log/";
        //打包日志目录
        private readonly string _logZipStorePath = Application.persistentDataPath + "/logzip/";

        //实时存储标记
        private string _lastUInameStr = string.Empty;

        //日志路径,当日志超出一定大小后，将当前日志重命名，并重新生成日志文件，
        private readonly string[] _logFilePath;
        //当前日志个数，用于实现超限值后日志重命名
        private readonly int[] _logFileCount = new int[5];
        //日志锁，写日志时进行锁保护，避免文件冲突，
        private readonly Dictionary<string, object> _logFileLocker = new Dictionary<string, object> {
            { Path.ChangeExtension(LogType.Error.ToString(), "log"), new object() },
            { Path.ChangeExtension(LogType.Assert.ToString(), "log"), new object() },
            { Path.ChangeExtension(LogType.Warning.ToString(), "log"), new object() },
            { Path.ChangeExtension(LogType.Log.ToString(), "log"), new object() },
            { Path.ChangeExtension(LogType.Exception.ToString(), "log"), new object() }
        };

        /// <summary>
        /// Per-UI reports keyed by the UIDefine.Name string. PrintWatch fills the timing fields,
        /// GetObjAtlas fills the atlas fields, and outPutStopWatchLog writes one CSV row per entry.
        /// </summary>
        private readonly Dictionary<string, StopWatchPrefabPerReport> _reports = new Dictionary<string, StopWatchPrefabPerReport>();

        /// <summary>
        /// Enables UI and Monitoring timing. The untyped stopwatch and atlas recording run when
        /// either this flag or IsPrintScneStopWatch is set.
        /// </summary>
        public bool IsPrintUIStopWatch = false;
        /// <summary>
        /// Enables timing of PreloadScene and PreloadSceneSingleDetail.
        /// </summary>
        public bool IsPrintScneStopWatch = false;

        private readonly string _watchLogName = "watchLog";
        /// <summary>
        /// Set in the constructor to the same folder as the rotating log files. The watch log, CSV
        /// reports and FPS data therefore land where CompressAllLogFiles collects files. The
        /// trailing slash lets later code build file paths by plain concatenation.
        /// </summary>
        private readonly string _watchLogPath;

        /// <summary>
        /// Lines collected by PrintWatch and GetObjAtlas, written to watchLog.txt by
        /// outPutStopWatchLog.
        /// </summary>
        private readonly List<string> _watchLogList = new List<string>();

        /// <summary>
        /// Filled together with _palyComboatFpsTime by AddFPSData, so index i refers to the same
        /// sample in both lists; SaveFpsData relies on the two lists having equal lengths.
        /// </summary>
        private readonly List<float> _playCombatFpsData = new List<float>();

        private readonly List<float> _palyComboatFpsTime = new List<float>();

        /// <summary>
        /// Untyped stopwatch used by the parameterless StartWatch, StopWatch and ResetWatch and by
        /// PrintWatch(string).
        /// </summary>
        private readonly Stopwatch _stopwatch = new Stopwatch();

        /// <summary>
        /// Maps a UI name string to its GameObject name, so that AddatlasObjList inspects each UI
        /// only once.
        /// </summary>
        public Hashtable _atlasObjList = new Hashtable();
        /// <summary>
        /// Each value is one preformatted row for outPutDrawCallLog and is cast to string when
        /// written.
        /// </summary>
        private readonly Hashtable DrawCallList = new Hashtable();

        /// <summary>
        /// The type decides which flag gates a timing call. UI and Monitoring need
        /// IsPrintUIStopWatch; the two PreloadScene kinds need IsPrintScneStopWatch.
        /// </summary>
        public enum StopWatchType
        {
            UI,
            PreloadScene, //一排的，还有他的子集都算作PreloadScene，下边的集合往上整合一个   （一个包一个）
            PreloadSceneSingleDetail,//PreloadScene子集
            Monitoring,
            AssetBuildPipeLine,//AssetBuildPipeLine 使用类型
            
        }
        /// <summary>
        /// Holds one stopwatch for each type except AssetBuildPipeLine, so typed calls with that
        /// type find no entry and do nothing or return -1. StopAllWatch empties the dictionary,
        /// after which the typed calls behave the same way for every type.
        /// </summary>
        private readonly Dictionary<StopWatchType, Stopwatch> _stopwatchDict = new Dictionary<StopWatchType, Stopwatch>()
        {
            { StopWatchType.UI,  new Stopwatch() },
            { StopWatchType.PreloadScene,  new Stopwatch() },
            { StopWatchType.PreloadSceneSingleDetail,  new Stopwatch() },
            { StopWatchType.Monitoring,  new Stopwatch() },
        };

        /// <summary>
        /// Keyed by the stopwatch type name linked with a subType. StartSingleStepWatch creates
        /// entries and PrintSingleStepWatch removes them.
        /// </summary>
        private readonly Dictionary<string, Stopwatch> _singleStepStopWatches = new Dictionary<string, Stopwatch>();

        /// <summary>
        /// Subscribes OutPutLog to Unity's log event, so messages logged through Debug, from this
        /// class or elsewhere, are written to the per-type files. OnDestroy removes the
        /// subscription.
        /// </summary>
        public LogManager()
        {

            Application.logMessageReceived += OutPutLog;

            _PlayCombatStatus = false;

            _watchLogPath = Application.persistentDataPath + "/log/";
            // The index order must match LogType's integer values (Error 0, Assert 1, Warning 2,
            // Log 3, Exception 4), because OutPutLog indexes this array and _logFileCount by
            // (int)type.
            _logFilePath = new string[]{
                Path.ChangeExtension(Path.Combine(_logStorePath, LogType.Error.ToString()), "log"),
                Path.ChangeExtension(Path.Combine(_logStorePath, LogType.Assert.ToString()), "log"),
                Path.ChangeExtension(Path.Combine(_logStorePath, LogType.Warning.ToString()), "log"),
                Path.ChangeExtension(Path.Combine(_logStorePath, LogType.Log.ToString()), "log"),
                Path.ChangeExtension(Path.Combine(_logStorePath, LogType.Exception.ToString()), "log")
            };
            
        }

        /// <summary>
        /// Unsubscribing stops Unity from calling OutPutLog on a destroyed instance. Clearing
        /// _stopwatchDict leaves every typed stopwatch call inert from then on.
        /// </summary>
        public void OnDestroy()
        {
            Application.logMessageReceived -= OutPutLog;

            _stopwatchDict.Clear();
            _watchLogList.Clear();
        }

        /// <summary>
        /// Replaces any previous delegate. Passing null turns console forwarding off, because
        /// AddLogInConsole checks for null.
        /// </summary>
        public void SetAddLogInConsoleDelegate(AddLogInConsoleDelegate dele)
        {
            _addLogInConsoleDelegate = dele;
        }

        /// <summary>
        /// Links the 'D/[ClientLog]:' prefix, a stamp made of day of month, hours:minutes:seconds
        /// and milliseconds, a colon and the linked contents, then passes the result to _Log at
        /// Unity's Log level.
        /// </summary>
        public static void Log(params object[] contents)
        {
            lock (s_LogLock)
            {
                // Release gate: the message is dropped only when DebugLogInReleaseBuild is off and
                // Debug.isDebugBuild is false.
                if (!Singleton<LogManager>.Instance.DebugLogInReleaseBuild && !Debug.isDebugBuild)
                    return;
                String msgPrefix = "D/[ClientLog]:";
                string linkedContent = StringUtils.LinkText(msgPrefix,
                DateTime.Now.ToString("dd HH:mm:ss fff", CultureInfo.InvariantCulture), ":",
                    StringUtils.LinkText(contents)
                    );

                Singleton<LogManager>.Instance._Log(linkedContent );
            }
        }
        /// <summary>
        /// With no arguments the format string is passed through untouched, so text containing
        /// braces such as "{x}" never reaches string.Format, which would throw a FormatException on
        /// it. Every *Format method here follows the same rule.
        /// </summary>
        public static void LogFormat(string format, params object[] contents)
        {
            Log(contents.Length == 0 ? format : string.Format(format, contents));
        }

        /// <summary>
        /// Same layout as Log with an 'I/' prefix and also written at Unity's Log level, but not
        /// subject to the DebugLogInReleaseBuild gate.
        /// </summary>
        public static void LogInfo(params object[] contents)
        {
            lock (s_LogLock)
            {
                String msgPrefix = "I/[ClientLog]:";
                string linkedContent = StringUtils.LinkText(msgPrefix,
                    DateTime.Now.ToString("dd HH:mm:ss fff", CultureInfo.InvariantCulture), ":",
                    StringUtils.LinkText(contents));
                Singleton<LogManager>.Instance._Log(linkedContent);
            }
        }

        public static void LogInfoFormat(string format, params object[] contents)
        {
            LogInfo(contents.Length == 0 ? format : string.Format(format, contents));
        }

        /// <summary>
        /// Writes a pipe-separated tracking line at Log level: start time, numeric id, member name,
        /// device id, last account, operating system, device model and the channel's English name.
        /// For Login_2, the id and name fields are 2 and Login_2. It returns after logging an error
        /// when the value is not a defined member or the configured channel has no table row.
        /// </summary>
        public static void LogDataInfo(DaDianDefine daDianDefine)
        {
            lock (s_LogLock)
            {
                if (!TypeUtils.IsEnumDefined(daDianDefine))
                {
                    LogError("not found DaDianDefineName");
                    return;
                }
                var channelData = ManagerMediator.DataManager.GetTableData<TableTemplateChannel>(ManagerMediator.ConfigManager.ChannelConfig.ChannelID);
                if (channelData == null)
                {
                    LogError("未找到目标渠道数据  渠道Id:" + ManagerMediator.ConfigManager.ChannelConfig.ChannelID);
                    return;
                }



                string linkedContent = StringUtils.LinkText("[DataLog]",
                    ManagerMediator.SystemTimeManager.StartTime, "|", (int)daDianDefine, "|", daDianDefine.ToString(), "|",
                    PlatformDevice.Instance.Udid, "|", ManagerMediator.GameRecord.System.LastAccount, "|", PlatformDevice.Instance.OperatingSystem, "|",
                    PlatformDevice.Instance.DeviceModel, "|", channelData.ChannelEnglishName);
                Singleton<LogManager>.Instance._Log(linkedContent);
            }
        }




        /// <summary>
        /// Same layout as Log with a 'W/' prefix. Because it is sent to Unity as a warning,
        /// OutPutLog files it in Warning.log.
        /// </summary>
        public static void LogWarning(params object[] contents)
        {
            lock (s_LogLock)
            {
                string  msgPrefix = "W/[ClientLog]:";
                string linkedContent = StringUtils.LinkText(msgPrefix,
                    DateTime.Now.ToString("dd HH:mm:ss fff", CultureInfo.InvariantCulture), ":",
                    StringUtils.LinkText(contents));

                Singleton<LogManager>.Instance._LogWarning(linkedContent);
            }
        }


        public static void LogWarningFormat(string format, params object[] contents)
        {
            LogWarning(contents.Length == 0 ? format : string.Format(format, contents));
        }

        /// <summary>
        /// Same layout with an 'E/' prefix. Because it is sent to Unity as an error, OutPutLog
        /// files it in Error.log.
        /// </summary>
        public static void LogError(params object[] contents)
        {
            lock (s_LogLock)
            {
                String msgPrefix = "E/[ClientLog]:";
                string linkedContent = StringUtils.LinkText(msgPrefix,
                    DateTime.Now.ToString("dd HH:mm:ss fff", CultureInfo.InvariantCulture), ":",
                    StringUtils.LinkText(contents));

                Singleton<LogManager>.Instance._LogError(linkedContent);
            }
        }


        public static void LogErrorFormat(string format, params object[] contents)
        {
            LogError(contents.Length == 0 ? format : string.Format(format, contents));
        }

        /// <summary>
        /// Uses DateTime's invariant general format instead of the millisecond stamp of the other
        /// levels. It goes through _LogException, so the entry ends up in Exception.log.
        /// </summary>
        public static void LogException(params object[] contents)
        {
            lock (s_LogLock)
            {
                string msgPrefix = "FAULT_[ClientLog]:";
                var linkedContent = StringUtils.LinkText(msgPrefix,
                    DateTime.Now.ToString(CultureInfo.InvariantCulture), ":",
                    StringUtils.LinkText(contents));

                Singleton<LogManager>.Instance._LogException(linkedContent);
            }
        }

        public static void LogExceptionFormat(string format, params object[] contents)
        {
            LogException(contents.Length == 0 ? format : string.Format(format, contents));
        }

        //流程耗时功能启动
        public void StartWatch()
        {
            // Restarts the untyped stopwatch from zero. Does nothing unless at least one timing
            // flag is on.
            if (!IsPrintUIStopWatch && !IsPrintScneStopWatch)
            {
                return;
            }

            _stopwatch.Reset();
            _stopwatch.Start();
        }

        /// <summary>
        /// Applies the per-type gate, then restarts that type's stopwatch from zero. Monitoring is
        /// the exception: it is resumed without a reset, so its time accumulates across start and
        /// stop pairs until ResetWatch(Monitoring).
        /// </summary>
        public void StartWatch(StopWatchType stopWatchType)
        {
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.UI)
            {
                return;
            }

            if (!IsPrintScneStopWatch)
            {
                if (stopWatchType == StopWatchType.PreloadScene || stopWatchType == StopWatchType.PreloadSceneSingleDetail)
                {
                    return;
                }
            }

            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.Monitoring)
            {
                return;
            }

            Stopwatch stopwatch;

            if (!_stopwatchDict.TryGetValue(stopWatchType, out stopwatch))
            {
                return;
            }

            if(stopWatchType == StopWatchType.Monitoring)
            {
                stopwatch.Start();
                return;
            }

            stopwatch.Reset();
            stopwatch.Start();
        }

        /// <summary>
        /// Creates the keyed stopwatch on first use and restarts it. Monitoring entries resume
        /// instead of resetting, as in StartWatch. Each entry lasts until PrintSingleStepWatch
        /// reports and removes it.
        /// </summary>
        public void StartSingleStepWatch(StopWatchType stopWatchType, string subType)
        {
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.UI)
            {
                return;
            }

            if (!IsPrintScneStopWatch)
            {
                if (stopWatchType == StopWatchType.PreloadScene || stopWatchType == StopWatchType.PreloadSceneSingleDetail)
                {
                    return;
                }
            }
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.Monitoring)
            {
                return;
            }

            var keyStr = StringUtils.LinkText(stopWatchType.ToString(), subType);
            Stopwatch stopwatch;
            if (!_singleStepStopWatches.TryGetValue(keyStr, out stopwatch))
            {
                stopwatch = new Stopwatch();
                _singleStepStopWatches.Add(keyStr, stopwatch);
            }
            if (stopWatchType == StopWatchType.Monitoring)
            {
                stopwatch.Start();
                return;
            }

            stopwatch.Reset();
            stopwatch.Start();
        }

        /// <summary>
        /// Pauses that type's stopwatch without clearing it, so a later PrintWatch still reports
        /// the time elapsed up to the stop.
        /// </summary>
        public void StopWatch(StopWatchType stopWatchType)
        {
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.UI)
            {
                return;
            }

            if (!IsPrintScneStopWatch)
            {
                if (stopWatchType == StopWatchType.PreloadScene || stopWatchType == StopWatchType.PreloadSceneSingleDetail)
                {
                    return;
                }
            }

            Stopwatch stopwatch;

            if (!_stopwatchDict.TryGetValue(stopWatchType, out stopwatch))
            {
                return;
            }
            stopwatch.Stop();
        }


        /// <summary>
        /// Stops every typed stopwatch and then empties the dictionary. Nothing refills it, so
        /// later typed start, stop, print and reset calls find no entry and have no effect;
        /// PrintWatch returns -1.
        /// </summary>
        public void StopAllWatch()
        {
            foreach (var item in _stopwatchDict)
            {
                if(item.Value != null)
                {
                    item.Value.Stop();
                }
            }
            _stopwatchDict.Clear();
        }

        public void StopWatch()
        {
            if (!IsPrintUIStopWatch && !IsPrintScneStopWatch)
            {
                return;
            }
            _stopwatch.Stop();
        }

        public void ResetWatch()
        {
            if (!IsPrintUIStopWatch && !IsPrintScneStopWatch)
            {
                return;
            }
            _stopwatch.Reset();
        }

        /// <summary>
        /// Logs the untyped stopwatch's elapsed milliseconds as a warning under watchName, then
        /// restarts it, so consecutive calls report the time of each lap.
        /// </summary>
        public void PrintWatch(string watchName)
        {
            if (!IsPrintUIStopWatch && !IsPrintScneStopWatch)
            {
                return;
            }
            LogWarning(watchName, "运行时间：", _stopwatch.ElapsedMilliseconds, "毫秒");
            _stopwatch.Reset();
            _stopwatch.Start();
        }

        /// <summary>
        /// Returns the elapsed milliseconds read before logging, or -1 when the type is gated off
        /// or has no stopwatch. UI and PreloadScene types are reset and restarted after logging, so
        /// each call measures from the previous one; Monitoring keeps running. Names that start
        /// with CreateUIView:, GetUIInject:, instantiate: or InitAfterShow: also store the time in
        /// the per-UI report.
        /// </summary>
        public long PrintWatch(StopWatchType stopWatchType, string watchName)
        {
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.UI)
            {
                return -1;
            }

            if (!IsPrintScneStopWatch)
            {
                if (stopWatchType == StopWatchType.PreloadScene || stopWatchType == StopWatchType.PreloadSceneSingleDetail)
                {
                    return -1;
                }
            }

            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.Monitoring)
            {
                return -1;
            }

            Stopwatch stopwatch;

            if (!_stopwatchDict.TryGetValue(stopWatchType, out stopwatch))
            {
                return -1;
            }

            var resultContent = string.Empty;
            var time = stopwatch.ElapsedMilliseconds;

            var msgPrefix = "D/[StopWatchLog]:";
            // resultContent is still empty here, so linkedContent carries only the StopWatchLog
            // prefix and timestamp; the message text is appended when the line is added to
            // _watchLogList.
            string linkedContent = StringUtils.LinkText(msgPrefix,
        DateTime.Now.ToString("dd HH:mm:ss fff", CultureInfo.InvariantCulture), ":",
            StringUtils.LinkText(resultContent));

            switch (stopWatchType)
            {
                case StopWatchType.UI:
                    resultContent = string.Format("{0}_类型,{1}运行时间：{2}毫秒", stopWatchType, watchName, stopwatch.ElapsedMilliseconds);
                    LogWarning(resultContent);
                    stopwatch.Reset();
                    stopwatch.Start();
                    break;
                case StopWatchType.PreloadScene:
                case StopWatchType.PreloadSceneSingleDetail:
                    resultContent = string.Format("{0}_类型,{1}运行时间：{2}毫秒", stopWatchType, watchName, stopwatch.ElapsedMilliseconds);
                    LogWarning(resultContent);
                    stopwatch.Reset();
                    stopwatch.Start();
                    break;
                case StopWatchType.Monitoring:
                    resultContent = string.Format("{0}_类型,{1}运行时间：{2}毫秒", stopWatchType, watchName, stopwatch.ElapsedMilliseconds);
                    LogWarning(resultContent);
                    break;
            }

            // Each type that survives the gates and the dictionary lookup sets resultContent in
            // the switch, so every reported call adds one watch log line.
            if (!string.IsNullOrEmpty(resultContent))
            {
                _watchLogList.Add(linkedContent + resultContent);
            }

            // Only the four step prefixes feed the per-UI report; any other name ends here and
            // returns the time.
            if (!(watchName.Contains("CreateUIView:") || watchName.Contains("GetUIInject:") || watchName.Contains("instantiate:") || watchName.Contains("InitAfterShow:")))
            {
                return time;
            }

            int type = 0;
            string okName = string.Empty;

            // The checks run in order and each match overwrites the previous one, so for a name
            // holding two prefixes the later check wins. For example, "instantiate:SomeView" gives
            // type 3 and okName "SomeView".
            if (watchName.Contains("CreateUIView:"))
            {
                type = 1;
                okName = watchName.Replace("CreateUIView:", "");
            }

            if (watchName.Contains("GetUIInject:"))
            {
                type = 2;
                okName = watchName.Replace("GetUIInject:", "");
            }

            if (watchName.Contains("instantiate:"))
            {
                type = 3;
                okName = watchName.Replace("instantiate:", "");
            }

            if (watchName.Contains("InitAfterShow:"))
            {
                type = 4;
                okName = watchName.Replace("InitAfterShow:", "");
            }

            if (type == 0)
            {
                return time;
            }

            // Parses okName to a UIDefine.Name, falling back to the enum's invalid value. Names
            // not present in NameDefineDict are logged as errors and get no report.
            com.bribevex.Context.UI.UIDefine.Name name = StringUtils.ToEnum(okName, TypeUtils.GetEnumInvalid<Context.UI.UIDefine.Name>());

            KeyValuePair<Type, GameObject> prefabPath;
            if (!UIDefine.NameDefineDict.TryGetValue(name, out prefabPath))
            {
                LogError(name, "没有定义类型");
                return time;
            }

            StopWatchPrefabPerReport report = null;

            // An existing report receives only the field for this step. The InitAfterShow step
            // also marks the report complete and records the UI name in _lastUInameStr.
            if (_reports.TryGetValue(name.ToString(), out report))
            {
                var okRep = report.IsFull;

                switch (type)
                {
                    case 1:
                        report.CreateUIviewTime = time;
                        break;
                    case 2:
                        report.UiInjectTime = time;
                        break;
                    case 3:
                        report.InstiateTime = time;
                        break;
                    case 4:
                        report.InitAfterShowTime = time;
                        report.IsFull = true;

                        _lastUInameStr = name.ToString();

                        break;
                }

            }
            else
            {
                // A new report is stored with IsFull false whatever the step. IsFull becomes true
                // only when InitAfterShow updates an already stored report.
                report = new StopWatchPrefabPerReport();
                report.IsFull = false;
                switch (type)
                {
                    case 1:
                        report.CreateUIviewTime = time;
                        break;
                    case 2:
                        report.UiInjectTime = time;
                        break;
                    case 3:
                        report.InstiateTime = time;
                        break;
                    case 4:
                        report.InitAfterShowTime = time;

                        break;
                }
                _reports.Add(name.ToString(), report);
            }
            return time;
        }

        /// <summary>
        /// Logs the keyed stopwatch's elapsed time and drops the entry, so each
        /// StartSingleStepWatch is reported at most once. A print without a matching start does
        /// nothing.
        /// </summary>
        public void PrintSingleStepWatch(StopWatchType stopWatchType, string subType)
        {
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.UI)
            {
                return;
            }

            if (!IsPrintScneStopWatch)
            {
                if (stopWatchType == StopWatchType.PreloadScene || stopWatchType == StopWatchType.PreloadSceneSingleDetail)
                {
                    return;
                }
            }

            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.Monitoring)
            {
                return;
            }

            var keyStr = StringUtils.LinkText(stopWatchType.ToString(), subType);
            Stopwatch stopwatch;
            if (!_singleStepStopWatches.TryGetValue(keyStr, out stopwatch))
            {
                return;
            }
            LogWarning(subType, "运行时间：", stopwatch.ElapsedMilliseconds, "毫秒");
            _singleStepStopWatches.Remove(keyStr);
        }

        /// <summary>
        /// Clears the typed stopwatch and leaves it stopped at zero. This is the only way to start
        /// Monitoring time over, since StartWatch only resumes it.
        /// </summary>
        public void ResetWatch(StopWatchType stopWatchType)
        {
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.UI)
            {
                return;
            }

            if (!IsPrintScneStopWatch)
            {
                if (stopWatchType == StopWatchType.PreloadScene || stopWatchType == StopWatchType.PreloadSceneSingleDetail)
                {
                    return;
                }
            }

            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.Monitoring)
            {
                return;
            }

            Stopwatch stopwatch;

            if (!_stopwatchDict.TryGetValue(stopWatchType, out stopwatch))
            {
                return;
            }

            stopwatch.Reset();
            stopwatch.Stop();
        }


        /// <summary>
        /// 获取已打包的日志文件列表
        /// </summary>
        /// <returns></returns>
        public string[] GetLogZipFiles()
        {
            // Returns null both when the logzip folder does not exist and when listing it throws
            // an IOException, so callers must check for null. Otherwise it returns the full paths
            // of the archives that CompressAllLogFiles placed there.
            try
            {
                if (!Directory.Exists(_logZipStorePath))
                {
                    return null;
                }
                return Directory.GetFiles(_logZipStorePath);
            }
            catch (IOException ioe)
            {
                LogException(ioe);
            }
            return null;
        }


        /// <summary>
        /// 删除日志文件
        /// </summary>
        public void DeleteLogZipFiles()
        {
            // Removes the archives and the logzip folder itself. FileMove recreates the folder
            // when CompressAllLogFiles next stores an archive.
            try
            {
                DirectoryDelete( _logZipStorePath);
            }
            catch (IOException ioe)
            {
                LogException(ioe);
            }
        }


        /// <summary>
        /// Coroutine: a caller has to iterate it to completion for the archive to be finished and
        /// the temporary files removed. After the folder is moved away, OutPutLog's DirectoryCreate
        /// recreates it, so new messages go to fresh files while the moved copy is merged. Example:
        /// merged file X.log is compressed to X.log.lzma, moved into logzip, and then the merged
        /// file and the temp folder are deleted.
        /// </summary>
        public IEnumerator CompressAllLogFiles()
        {
            //移动目录,避免压缩过程中有新的日志产生
            var tempPath = MoveLogDirectory();
            //将日志文件合为单文件
            var singleFile = MergeAllLogFileIntoOne(tempPath);
            //压缩文件
            if (!File.Exists(singleFile))
            {
                // No log folder existed to move, so nothing was merged and there is nothing to
                // compress.
                yield break;

            }
            var LogZipFileName = Path.ChangeExtension(singleFile, "log.lzma");
            if (string.IsNullOrEmpty(LogZipFileName))
            {
                yield break;
            }

            // Waits for LZMAFile.CompressAsync to finish before cleanup, so the merged file is not
            // deleted while it is still being read.
            yield return LZMAFile.CompressAsync(singleFile, LogZipFileName, null);

            //删除临时目录
            try
            {
                FileDelete(singleFile);
                FileMove(LogZipFileName, Path.Combine(_logZipStorePath, Path.GetFileName(LogZipFileName)));
                DirectoryDelete(tempPath);

                // Rollover counters restart at zero, because the numbered files they counted were
                // moved away with the folder.
                for (var i = 0; i < _logFileCount.Length; i++)
                {
                    _logFileCount[i] = 0;
                }
            }
            catch (IOException ioe)
            {
                LogException(ioe);
            }
        }

        /// <summary>
        /// 内部打印日志
        /// </summary>
        /// <param name="message">日志内容</param>
        private void _Log(object message)
        {
            // Debug.Log produces the Log.log entry, through the logMessageReceived subscription to
            // OutPutLog; the console delegate then receives the same text.
            if (!IsShowLog)
                return;
            Debug.Log(message);
            AddLogInConsole(LogType.Log, message);
        }

        /// <summary>
        /// 内部打印日志
        /// </summary>
        /// <param name="message">日志内容</param>
        private void _LogWarning(object message)
        {
            if (!IsShowLog)
                return;
            Debug.LogWarning(message);
            AddLogInConsole(LogType.Warning, message);
        }

        /// <summary>
        /// 内部打印日志
        /// </summary>
        /// <param name="message">日志内容</param>
        private void _LogError(object message)
        {
            if (!IsShowLog)
                return;
            Debug.LogError(message);
            AddLogInConsole(LogType.Error, message);
        }

        private void _LogException(string message)
        {
            if (!IsShowLog)
                return;
            // Wrapping the text in an Exception makes Unity report it as LogType.Exception, which
            // OutPutLog files in Exception.log; the console delegate receives the plain text.
            Debug.LogException(new Exception(message));

            AddLogInConsole(LogType.Exception, message);
        }



        /// <summary>
        /// 日志监听,并输出日志到日志文件；
        /// 用于打印unity debug 输出的日志.
        /// </summary>
        /// <param name="condition">日志内容</param>
        /// <param name="stackTrace">堆栈</param>
        /// <param name="type">日志类型</param>
        private void OutPutLog(string condition, string stackTrace, LogType type)
        {
            // Each entry holds the invariant timestamp, the type in brackets and the message on
            // one line, followed by the stack trace on the next.
            try
            {
                string time = DateTime.Now.ToString(CultureInfo.InvariantCulture);
                string log = string.Format("{0} [{1}] {2}\n{3}\n", time, type.ToString(), condition, stackTrace);

                // Covers all five LogType values, since Exception (4) is the largest. The integer
                // also serves as the index into _logFilePath and _logFileCount.
                if ((int)type <= (int)LogType.Exception)
                {
                    // Checked before every write because CompressAllLogFiles moves the folder
                    // away.
                    DirectoryCreate(_logStorePath);

                    FileAppendText(_logFilePath[(int)type], log);
                    var fi = new FileInfo(_logFilePath[(int)type]);
                    // Rollover: once a file passes 1048576 bytes (1 MiB), it is renamed with the
                    // next counter value. For example, Warning.log with counter 0 becomes
                    // Warning_0.log, the counter goes to 1, and the next append starts a new
                    // Warning.log. The size is checked after the append, so a file can exceed the
                    // limit by one entry.
                    if (fi.Length > 1048576L)
                    {
                        FileMove(
                            _logFilePath[(int)type],
                            Path.ChangeExtension(string.Format("{0}_{1}",
                            Path.ChangeExtension(_logFilePath[(int)type], null),
                            _logFileCount[(int)type]++),
                            "log"));
                    }
                }
            }
            catch (IOException ioe)
            {
                // Reported only to the console delegate, because logging through Debug here would
                // raise another log event and call back into this method.
                AddLogInConsole(LogType.Exception, ioe);
            }
        }

        /// <summary>
        /// Does nothing when no delegate is set; otherwise the struct is filled field by field and
        /// passed by value.
        /// </summary>
        private void AddLogInConsole(LogType type, object linkedContent)
        {
            if (_addLogInConsoleDelegate == null)
                return;

            ConsoleLogData logData;
            logData.Type = type;
            logData.ConsoleLog = linkedContent;
            _addLogInConsoleDelegate(logData);
        }

        /// <summary>
        /// 将log目录临时移动到临时目录中,避免压缩时仍有新的日志写入
        /// </summary>
        /// <returns>移动后的临时目录</returns>
        private string MoveLogDirectory()
        {
            // Moves the log folder into a new GUID-named folder under temporaryCachePath and
            // returns that path. If the log folder does not exist, nothing is moved and the
            // returned path does not exist either; MergeAllLogFileIntoOne answers that case with
            // an empty string.
            try
            {
                var destDirPath = Path.Combine(Application.temporaryCachePath, System.Guid.NewGuid().ToString());
                DirectoryMove( _logStorePath, destDirPath);
                return destDirPath;
            }
            catch (IOException ioe)
            {
                throw ioe;
            }
        }

        /// <summary>
        /// 将一个路径中的所有日志文件合并为一个
        /// </summary>
        /// <param name="filePath">路径</param>
        /// <returns>合并后的文件路径</returns>
        private string MergeAllLogFileIntoOne(string filePath)
        {
            // Writes each file as a '===== name =====' header line followed by its text, UTF-8
            // encoded, into one temp file, and returns that file's path. The using block closes
            // the stream after the path is read, so the file is complete when the caller opens it.
            if (!Directory.Exists(filePath))
            {
                return string.Empty;
            }
            using (var singleFile = GetTempFile())
            {
                foreach (var logFile in Directory.GetFiles(filePath))
                {
                    var content = Encoding.UTF8.GetBytes(string.Format("===== {0} =====\n{1}", Path.GetFileName(logFile), File.ReadAllText(logFile)));
                    singleFile.Write(content, 0, content.Length);
                }
                return singleFile.Name;
            }
        }

        #region file opration

        /// <summary>
        /// 创建目录
        /// </summary>
        /// <param name="dirName">目录名</param>
        private void DirectoryCreate(string dirName)
        {
            if (!Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
            }
        }

        /// <summary>
        /// 复制一个目录的所有文件到另外一个目录，然后删除此目录
        /// </summary>
        /// <param name="sourceDirName">原文件目录</param>
        /// <param name="destDirName">目标文件目录</param>
        private void DirectoryMove(string sourceDirName, string destDirName)
        {
            // Copying and then deleting also works across volumes, which Directory.Move does not.
            // Only files directly inside the folder are moved, and a missing source leaves the
            // destination uncreated.
            if (!Directory.Exists(sourceDirName))
            {
                return;
            }

            DirectoryCopy(sourceDirName, destDirName);
            DirectoryDelete(sourceDirName);
        }

        /// <summary>
        /// 复制一个目录的所有文件到另外一个目录
        /// </summary>
        /// <param name="sourceDirName">原文件目录</param>
        /// <param name="destDirName">目标文件目录</param>
        private void DirectoryCopy(string sourceDirName, string destDirName)
        {
            if (!Directory.Exists(sourceDirName))
            {
                return;
            }
            var source = new DirectoryInfo(sourceDirName);
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            foreach (var fileInfo in source.GetFiles())
            {
                var destFilePath = Path.Combine(destDirName, fileInfo.Name);
                // With overwrite set to false, an existing file of the same name in the
                // destination makes CopyTo throw an IOException.
                fileInfo.CopyTo(destFilePath, false);
            }
        }

        /// <summary>
        /// 删除某个目录下的所有文件及该目录
        /// </summary>
        /// <param name="dirName"></param>
        private void DirectoryDelete(string dirName)
        {
            // Deletes the files directly inside first, because the non-recursive Directory.Delete
            // needs an empty folder. A missing folder is ignored.
            if (!Directory.Exists(dirName))
            {
                return;
            }
            var source = new DirectoryInfo(dirName);
            foreach (var fileInfo in source.GetFiles())
            {
                fileInfo.Delete();
            }
            Directory.Delete(dirName);
        }

        /// <summary>
        /// 移动文件，并实现日志文件锁定
        /// </summary>
        /// <param name="sourceFileName">原文件</param>
        /// <param name="destFileName">目标文件</param>
        private void FileMove(string sourceFileName, string destFileName)
        {
            // An existing destination is deleted first because File.Move does not overwrite, and
            // the destination folder is created if needed. When the source is one of the five
            // current log files, the move runs under that file's lock.
            if (!File.Exists(sourceFileName)) return;
            if (File.Exists(destFileName)) FileDelete(destFileName);
            var path = Path.GetDirectoryName(destFileName);
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            var locker = GetLogLocker(sourceFileName);
            if (locker == null)
            {
                File.Move(sourceFileName, destFileName);
            }
            else
            {
                lock (locker)
                {
                    File.Move(sourceFileName, destFileName);
                }
            }
        }

        /// <summary>
        /// 删除文件，须实现日志文件锁定
        /// </summary>
        /// <param name="fileName">文件名称</param>
        private void FileDelete(string fileName)
        {
            if (!File.Exists(fileName)) return;
            var locker = GetLogLocker(fileName);
            if (locker == null)
            {
                File.Delete(fileName);
            }
            else
            {
                lock (locker)
                {
                    File.Delete(fileName);
                }
            }
        }

        /// <summary>
        /// 添加文本到指定文件中
        /// </summary>
        /// <param name="fileName">文件名称</param>
        /// <param name="content">文本</param>
        private void FileAppendText(string fileName, string content)
        {
            // Appends under the file's lock when it is a current log file, so an append and a
            // rollover move of the same file cannot overlap across threads.
            var locker = GetLogLocker(fileName);
            if (locker == null)
            {
                File.AppendAllText(fileName, content);
            }
            else
            {
                lock (locker)
                {
                    File.AppendAllText(fileName, content);
                }
            }
        }

        /// <summary>
        /// 获得日志文件锁，通过此锁实现多线程对指定文件的保护，
        /// </summary>
        /// <param name="fileName">锁对象</param>
        /// <returns></returns>
        private object GetLogLocker(string fileName)
        {
            // Returns a lock only for Error.log, Assert.log, Warning.log, Log.log or Exception.log
            // directly in the log folder. Path.GetDirectoryName drops the trailing slash of
            // _logStorePath, so both sides compare as the bare folder path. Rolled files such as
            // Error_0.log, and files elsewhere, get null and are handled without a lock.
            object locker = null;
            if (!string.Equals(Path.GetDirectoryName(fileName), Path.GetDirectoryName(_logStorePath)))
            {
                return null;
            }
            var logFileName = Path.GetFileName(fileName);
            if (_logFileLocker.TryGetValue(logFileName, out locker))
            {
                return locker;
            }
            return null;
        }

        /// <summary>
        /// 创建日志
        /// </summary>
        /// <returns></returns>
        private FileStream GetTempFile()
        {
            // Names the file after the current time to the second, with a .log extension, in
            // temporaryCachePath. FileInfo.Create opens it for writing and replaces any file of
            // the same name; the caller owns the returned stream and must dispose it.
            var fileName = Path.ChangeExtension(DateTime.Now.ToString("yyyyMMddHHmmss"), ".log");
            fileName = Path.Combine(Application.temporaryCachePath, fileName);
            var fi = new FileInfo(fileName);
            return fi.Create();
        }
        #endregion
        /// <summary>
        /// 记录 Atlas信息
        /// </summary>
        /// <param name="item"></param>
        /// <param name="name"></param>
        public void AddatlasObjList(GameObject item, UIDefine.Name name)
        {
            // Runs only when a timing flag is on. Each UI name is inspected once; later calls for
            // the same name are ignored.
            if (!IsPrintUIStopWatch && !IsPrintScneStopWatch)
            {
                return;
            }
            if (!_atlasObjList.ContainsKey(name.ToString()))
            {
                _atlasObjList.Add(name.ToString(), item.name);
                GetObjAtlas(item, name);
            }
            
        }

        ///获取游戏对象的Atlas
        public void GetObjAtlas(GameObject t, UIDefine.Name name)
        {
            // Collects the distinct atlas names used by the Images under t and appends a summary
            // line to _watchLogList. It also logs the summary as a warning and stores the atlas
            // list, atlas count and object name on the UI's report, creating the report if needed.
            GameObject obj = t;
            // Without the includeInactive argument, Images on inactive children are skipped.
            Image[] images = obj.GetComponentsInChildren<Image>();

            List<string> atlass = new List<string>();
            foreach (var image in images)
            {
                if (image.sprite == null || string.IsNullOrEmpty(image.sprite.name))
                {
                    continue;
                }

                // Sprites whose names do not parse to a SpriteId are skipped silently; ids without
                // a table row are logged and then skipped.
                SpriteId spriteId = StringUtils.ToEnum(image.sprite.name, TypeUtils.GetEnumInvalid<SpriteId>());
                if(spriteId == TypeUtils.GetEnumInvalid<SpriteId>())
                {
                    continue;
                }

                var spriteData = ManagerMediator.DataManager.GetTableData<TableTemplateSprite>((int)spriteId);

                if (spriteData == null)
                {
                    LogError("找不到图集", spriteId);
                    continue;
                }
                // The atlas name is the third '/'-separated segment of AtlasResourcePath, so
                // "A/B/C/D" gives "C". A path with fewer than three segments throws
                // IndexOutOfRangeException.
                string atlasName = spriteData.AtlasResourcePath.Split('/')[2];

                if (!atlass.Contains(atlasName))
                {
                    atlass.Add(atlasName);
                }
            }
            // Each atlas name gets a '+++' prefix, so atlases X and Y give '+++X+++Y'.
            var content = string.Empty;
            foreach (var agg in atlass)
            {
                content = content + "+++" + agg;
            }
            var result = "预设体名字:" + obj + "图集数量:" + atlass.Count + "图集的名字:" + content;

            _watchLogList.Add(result);
            //找到定义UI,并添加atlas  报告
            KeyValuePair<Type, GameObject> prefabPath;
            // A missing UI definition is only logged; the report is still written.
            if (!UIDefine.NameDefineDict.TryGetValue(name, out prefabPath))
            {
                LogError(name, "没有定义类型");
            }
            StopWatchPrefabPerReport report = null;

            if (_reports.TryGetValue(name.ToString(), out report))
            {
                report.AtliasNameList = atlass;
                report.AtlasCount = atlass.Count;
                report.GameObjectName = t.name;
            }
            else
            {
                report = new StopWatchPrefabPerReport();
                report.GameObjectName = t.name;
                report.AtliasNameList = atlass;
                report.AtlasCount = atlass.Count;

                _reports.Add(name.ToString(), report);
            }
            LogWarning(result);
        }

        /// <summary>
        /// 已ui的角度打印文件
        /// </summary>
        public void outPutStopWatchLog()
        {
            // Writes watchLog.txt from _watchLogList, then a CSV of all reports headed by
            // StopWatchPrefabPerReport.GetFileHead, then the FPS samples. The separate try blocks
            // let the CSV be written even when writing the text file fails.
            try
            {
                FileUtils.WriteAllLines(PathUtils.CombinePath(new string[] { _watchLogPath, _watchLogName + ".txt" }), _watchLogList.ToArray());
                LogError("watchLogPath == ", _watchLogPath);
            }
            catch (IOException ioe)
            {
                LogException(ioe);
            }

            try
            {
                StringBuilder csvWrite = new StringBuilder();
                csvWrite.AppendLine(StopWatchPrefabPerReport.GetFileHead());
                foreach (var item in _reports)
                {
                    csvWrite.AppendLine(item.Value.GetFileContent());
                }
                // _watchLogPath ends with '/', so plain concatenation places the file in the log
                // folder.
                FileUtils.WriteAllText(_watchLogPath + _watchLogName + ".csv", csvWrite.ToString());
            }
            catch (IOException ioe)
            {
                LogException(ioe);
            }

            SaveFpsData();
        }

        /// <summary>
        /// Writes a tab-separated table with a fixed header and one stored row per DrawCallList
        /// entry. Rows follow Hashtable enumeration order, which is unspecified.
        /// </summary>
        public void outPutDrawCallLog()
        {
            try
            {
                StringBuilder csvWrite = new StringBuilder();

                var head = "预设体名字\tsetPassCalls\tTotal DrawCall\tBatch\tStatic Batch DC\tStatic Batch\tDynamicBatch DC\tDynamicBatch\tTri\tVer\tAnimationsCout";
                csvWrite.AppendLine(head);
                foreach (DictionaryEntry item in DrawCallList)
                {

                    csvWrite.AppendLine((string)(item.Value));
                }
                FileUtils.WriteAllText(_watchLogPath + "DrawCallList.csv", csvWrite.ToString());
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }



        /// <summary>
        /// Starts from every SpriteId named in the sprite table, then scans all prefabs in the
        /// Prefabs/UIs resource folder, including inactive Images. It records which prefabs use
        /// each sprite and removes each used sprite from the list. SpriteName.csv gets the atlas,
        /// sprite, prefab count and prefab names for each used sprite. SpriteNotUse.csv lists the
        /// sprites no prefab used, and is written empty when every sprite is used.
        /// </summary>
        public void SpriteCollectionAllData()
        {
            List<SpriteId> spriteNameList = new List<SpriteId>();
            var rowCount = ManagerMediator.DataManager.GetTableRowCount<TableTemplateSprite>();
            for (var i = 0; i < rowCount; i++)
            {
                SpriteId spriteId = StringUtils.ToEnum(ManagerMediator.DataManager.GetTableDataByLine<TableTemplateSprite>(i).SpriteName, TypeUtils.GetEnumInvalid<SpriteId>());
                if (spriteId != TypeUtils.GetEnumInvalid<SpriteId>())
                {
                    spriteNameList.Add(spriteId);
                }
            }

            var spriteDict = new Dictionary<string, List<string>>();
            var pathList = PathUtils.GetFilesInDirectory(PathUtils.GetFullPathFromResourcePath("Prefabs/UIs"), "*.prefab", true);
            if (pathList == null || pathList.Count <= 0)
            {
                LogError("一个预设都没找到");
                return;
            }

            foreach (var item in pathList)
            {
                // Converts each file path back to a Resources-relative path without extension,
                // which is the form Resources.Load expects. Files that do not load as a GameObject
                // are skipped.
                var loadedObj = Resources.Load(PathUtils.GetPathWithoutExtension(PathUtils.GetResourcePathFromFullPath(item))) as GameObject;

                if (loadedObj == null)
                {
                    continue;
                }

                var images = loadedObj.GetComponentsInChildren<Image>(true);
                foreach (var image in images)
                {
                    if (image.sprite == null || string.IsNullOrEmpty(image.sprite.name))
                    {
                        continue;
                    }

                    var spriteId = StringUtils.ToEnum(image.sprite.name, TypeUtils.GetEnumInvalid<SpriteId>());
                    if (spriteId == TypeUtils.GetEnumInvalid<SpriteId>())
                    {
                        continue;
                    }

                    List<string> spriteRelevancePrefabs = null;
                    if (spriteDict.TryGetValue(spriteId.ToString(), out spriteRelevancePrefabs))
                    {
                        if (!spriteRelevancePrefabs.Contains(loadedObj.name))
                        {
                            spriteRelevancePrefabs.Add(loadedObj.name);
                        }
                    }
                    else
                    {
                        spriteRelevancePrefabs = new List<string> { loadedObj.name };
                        spriteDict.Add(spriteId.ToString(), spriteRelevancePrefabs);
                    }

                    if (spriteNameList.Contains(spriteId))
                    {
                        // List.Remove drops only the first occurrence, so a SpriteId listed by two
                        // table rows still appears once in the unused list after its first use.
                        spriteNameList.Remove(spriteId);
                    }
                }
            }

            var csvWrite = new StringBuilder();
            csvWrite.AppendLine("所属图集\t图片名字\t预设体总数\t预设体名字\t");
            foreach (var item in spriteDict)
            {
                var spriteId = StringUtils.ToEnum(item.Key, TypeUtils.GetEnumInvalid<SpriteId>());
                var spriteData = ManagerMediator.DataManager.GetTableData<TableTemplateSprite>((int)spriteId);

                if (spriteData == null)
                {
                    LogError("找不到图集", spriteId);
                    continue;
                }
                string atlasName = spriteData.AtlasResourcePath.Split('/')[2];

                var aggStr = atlasName + "\t" + item.Key + "\t" + item.Value.Count;
                foreach (var agg in item.Value)
                {
                    aggStr = aggStr + "\t" + agg;
                }
                csvWrite.AppendLine(aggStr);
            }
            FileUtils.WriteAllText(_watchLogPath + "SpriteName.csv", csvWrite.ToString());


            csvWrite = new StringBuilder();
            if (spriteNameList.Count > 0)
            {
                // The first cell starts with the count, followed by each id on its own line; two
                // unused ids give a cell starting with 2 and then two lines.
                var spNameStr = spriteNameList.Count + "个尚未使用的图片\t";
                foreach (var sp in spriteNameList)
                {
                    spNameStr = spNameStr + "\n" + sp.ToString();
                }
                csvWrite.AppendLine(spNameStr);
            }
            FileUtils.WriteAllText(_watchLogPath + "SpriteNotUse.csv", csvWrite.ToString());
        }

        /// <summary>
        /// Time.time at the moment combat status was last switched on; AddFPSData stores each
        /// sample's offset from it. It is static, so all instances share it.
        /// </summary>
        public static float _oldTime = 0f;

        /// <summary>
        /// Records samples only while PlayCombatStatus is true. For example, a sample taken at
        /// Time.time 12.5 after combat started at 10.0 is stored with the time 2.5.
        /// </summary>
        public void AddFPSData(float fps)
        {
            if (PlayCombatStatus)
            {
                _playCombatFpsData.Add(fps);
                _palyComboatFpsTime.Add(Time.time - _oldTime);
            }

        }

        /// <summary>
        /// Setting true, even when it is already true, restarts the time base in _oldTime. Setting
        /// false stops sampling but keeps the collected data.
        /// </summary>
        public bool PlayCombatStatus
        {
            set
            {
                _PlayCombatStatus = value;
                if (_PlayCombatStatus)
                {
                    _oldTime = Time.time;
                }

            }
            get
            {
                return _PlayCombatStatus;
            }

        }

        /// <summary>
        /// Writes samples newest first, as tab-separated time and frame-rate rows under a header.
        /// Nothing is written when there are no samples, so an existing file stays as it was.
        /// </summary>
        public void SaveFpsData()
        {

            if (_playCombatFpsData.Count <= 0)
            {
                return;
            }
            StringBuilder csvWrite = new StringBuilder();

            csvWrite.Append("本帧时间\t帧率\n");
            for (int i = _playCombatFpsData.Count - 1; i > -1; i--)
            {
                csvWrite.Append(_palyComboatFpsTime[i] + "\t" + _playCombatFpsData[i] + "\n");
            }
            FileUtils.WriteAllText(_watchLogPath + "playCombatFpsData.csv", csvWrite.ToString());
        }

        /// <summary>
        /// Scans the same prefabs as SpriteCollectionAllData but groups them by atlas name, listing
        /// the distinct prefabs that use each atlas, and counts only active Images. It writes to
        /// the same SpriteName.csv, so whichever of the two methods runs last decides that file's
        /// content.
        /// </summary>
        public void AtlasCollectionAllData()
        {
            var spriteDict = new Dictionary<string, List<string>>();
            var pathList = PathUtils.GetFilesInDirectory(PathUtils.GetFullPathFromResourcePath("Prefabs/UIs"), "*.prefab", true);
            if (pathList == null || pathList.Count <= 0)
            {
                LogError("一个预设都没找到");
                return;
            }

            foreach (var item in pathList)
            {
                var loadedObj = Resources.Load(PathUtils.GetPathWithoutExtension(PathUtils.GetResourcePathFromFullPath(item))) as GameObject;

                if (loadedObj == null)
                {
                    continue;
                }

                var images = loadedObj.GetComponentsInChildren<Image>();
                foreach (var image in images)
                {
                    if (image.sprite == null || string.IsNullOrEmpty(image.sprite.name))
                    {
                        continue;
                    }

                    var spriteId = StringUtils.ToEnum(image.sprite.name, TypeUtils.GetEnumInvalid<SpriteId>());
                    if (spriteId == TypeUtils.GetEnumInvalid<SpriteId>())
                    {
                        continue;
                    }

                    var spriteData = ManagerMediator.DataManager.GetTableData<TableTemplateSprite>((int)spriteId);

                    if (spriteData == null)
                    {
                        LogError("找不到图集", spriteId);
                        continue;
                    }

                    string atlasName = spriteData.AtlasResourcePath.Split('/')[2];
                    List<string> spriteRelevancePrefabs = null;
                    if (spriteDict.TryGetValue(atlasName, out spriteRelevancePrefabs))
                    {
                        if (!spriteRelevancePrefabs.Contains(loadedObj.name))
                        {
                            spriteRelevancePrefabs.Add(loadedObj.name);
                        }
                    }
                    else
                    {
                        spriteRelevancePrefabs = new List<string>();
                        spriteRelevancePrefabs.Add(loadedObj.name);
                        spriteDict.Add(atlasName, spriteRelevancePrefabs);
                    }
                }
            }

            var csvWrite = new StringBuilder();
            csvWrite.AppendLine("图片名字\t预设体总数\t预设体名字\t");
            foreach (var item in spriteDict)
            {
                var aggStr = item.Key + "\t" + item.Value.Count;
                foreach (var agg in item.Value)
                {
                    aggStr = aggStr + "\t" + agg;
                }
                csvWrite.AppendLine(aggStr);
            }
            FileUtils.WriteAllText(_watchLogPath + "SpriteName.csv", csvWrite.ToString());

        }




    }
}
