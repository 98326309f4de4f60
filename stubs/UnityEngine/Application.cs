// Stand-in for UnityEngine.Application, Screen, Debug and LogType: the data folders (dataPath = the project's Assets/, persistentDataPath set by the host), the log printed to the console.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        static string s_DataPath, s_PersistentDataPath;

        /// <summary>The project's Assets/ folder, found from the working directory or its parents.</summary>
        public static string dataPath
        {
            get
            {
                if (s_DataPath != null) return s_DataPath;
                for (var dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
                {
                    var assets = Path.Combine(dir.FullName, "Assets");
                    if (Directory.Exists(Path.Combine(assets, "Resources"))) return s_DataPath = assets;
                }
                return s_DataPath = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
            }
            // Unity's dataPath cannot be set; here the host may set it, and otherwise the getter
            // takes the first Assets folder holding Resources found from the working directory
            // upward.
            set => s_DataPath = value;
        }
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        /// <summary>Set by the host (the start or a test), so that runs do not share saves.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null) persistentDataPath = Path.Combine(Path.GetTempPath(), "game-persistent");
                return s_PersistentDataPath;
            }
            // Unity's persistentDataPath is read-only; here setting it creates the folder and
            // reloads PlayerPrefs from it.
            set { s_PersistentDataPath = value; Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
        }
        public static string temporaryCachePath => Path.Combine(persistentDataPath, "cache");
        public static string identifier => "com.bribevex.game";
        public static string version => "1.0.0";
        public static string productName => "Game";
        public static string unityVersion => "2019.4.0f1";
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>
        /// False although platform says Android, where Unity reports true.
        /// </summary>
        public static bool isMobilePlatform => false;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// A fixed language, where Unity reports the device's.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.ChineseSimplified;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Log(string message, string stack, LogType type) => logMessageReceived?.Invoke(message, stack, type);

        /// <summary>The host has no browser: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
        public static event Action quitting;
        /// <summary>
        /// Only prints and raises quitting; the process goes on running, where a Unity player would
        /// exit.
        /// </summary>
        public static void Quit() { Console.WriteLine("[Quit]"); quitting?.Invoke(); }
    }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public struct Resolution { public int width, height, refreshRate; }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi => 440f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static Rect safeArea => new Rect(0, 0, width, height);
    }

    public static class Debug
    {
        public static bool isDebugBuild => false;
        public static void Log(object message) => Write(message, LogType.Log);
        /// <summary>
        /// The context object is ignored; Unity uses it to link the console entry to that object.
        /// </summary>
        public static void Log(object message, Object context) => Write(message, LogType.Log);
        public static void LogFormat(string format, params object[] args) => Write(string.Format(format, args), LogType.Log);
        public static void LogWarning(object message) => Write(message, LogType.Warning);
        public static void LogWarning(object message, Object context) => Write(message, LogType.Warning);
        public static void LogWarningFormat(string format, params object[] args) => Write(string.Format(format, args), LogType.Warning);
        public static void LogError(object message) => Write(message, LogType.Error);
        public static void LogError(object message, Object context) => Write(message, LogType.Error);
        public static void LogErrorFormat(string format, params object[] args) => Write(string.Format(format, args), LogType.Error);
        public static void LogException(Exception exception) => Write(exception, LogType.Exception);
        public static void LogException(Exception exception, Object context) => Write(exception, LogType.Exception);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        static void Write(object message, LogType type)
        {
            var text = message == null ? "Null" : message.ToString();
            var prefix = type == LogType.Log ? "" : "[" + type + "] ";
            Console.WriteLine(prefix + text);
            Application.Log(text, message is Exception e ? e.StackTrace ?? "" : "", type);
        }
    }
}
