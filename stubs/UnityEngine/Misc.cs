// Stand-in for the rest of the non-UI engine that the game names: SystemInfo (this machine's values), ColorUtility, the immediate-mode GUI of the debug panel (GUI, GUILayout, GUIStyle, GUISkin, Event: draws nothing; OnGUI runs once a frame, and a button is pressed only when the host taps its text), Space, and the namespaces UnityEngine.Video, Profiling, SocialPlatforms and Scripting that files import.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    /// <summary>The machine the game runs on; the debug panel lists these properties by reflection.</summary>
    public sealed class SystemInfo
    {
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => RuntimeInformation.OSArchitecture + " " + Environment.MachineName;
        /// <summary>This machine's id (/etc/machine-id), else a hash of its name.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                try
                {
                    if (File.Exists("/etc/machine-id")) return File.ReadAllText("/etc/machine-id").Trim();
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
                using (var sha = SHA1.Create())
                    return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName))).Replace("-", "").ToLowerInvariant();
            }
        }
        public static string operatingSystem => RuntimeInformation.OSDescription;
        public static int processorCount => Environment.ProcessorCount;
        /// <summary>Megabytes.</summary>
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
    }

    public static class ColorUtility
    {
        /// <summary>"RRGGBB" in upper-case hex, as Unity.</summary>
        public static string ToHtmlStringRGB(Color color)
        {
            Color32 c = color;
            return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
        }
    }

    public enum EventType { KeyDown = 4, Layout = 8 }

    [Flags]
    public enum EventModifiers { None = 0, Control = 2, Command = 8 }

    /// <summary>The GUI event being handled. The host delivers no GUI events, so it is always the layout pass, with no key.</summary>
    public sealed class Event
    {
        public static Event current { get; } = new Event();
        public EventType rawType => EventType.Layout;
        public KeyCode keyCode => KeyCode.None;
        public EventModifiers modifiers => EventModifiers.None;
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle button { get; } = new GUIStyle();
        public GUIStyle label { get; } = new GUIStyle();
        public GUIStyle window { get; } = new GUIStyle();
        public GUIStyle textField { get; } = new GUIStyle();
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Color backgroundColor { get; set; } = Color.white;

        static string s_Tapped;

        /// <summary>The host's tap on the button (or grid cell) that shows this text: the next frame's GUI pass sees it pressed.</summary>
        public static void Tap(string text) => s_Tapped = text;

        internal static bool Pressed(string text)
        {
            if (s_Tapped == null || s_Tapped != text) return false;
            s_Tapped = null;
            return true;
        }

        internal static void EndPass() => s_Tapped = null;
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    /// <summary>Lays nothing out and draws nothing. A button returns true when the host tapped its text (GUI.Tap); nobody types or drags: every other control returns the value it was given. A window's function is called, as Unity does on each pass.</summary>
    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static GUILayoutOption Height(float height) => new GUILayoutOption();

        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }

        public static void Label(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Pressed(text);
        public static string TextField(string text, params GUILayoutOption[] options) => text;
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) => value;
        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) => Array.Find(texts, GUI.Pressed) is string tapped ? Array.IndexOf(texts, tapped) : selected;

        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options)
        {
            func(id);
            return screenRect;
        }
    }
}

namespace UnityEngine.Video
{
    /// <summary>Only imported (TiXianUIView.cs); nothing in it is used.</summary>
    public sealed class VideoPlayer : Behaviour { }
}

namespace UnityEngine.Profiling
{
    /// <summary>Only imported (PathUtils.cs); nothing in it is used.</summary>
    public static class Profiler { }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>Only imported (BattleManager.cs); nothing in it is used.</summary>
    public interface ISocialPlatform { }
}

namespace UnityEngine.Scripting
{
    /// <summary>Only imported (several views and models); nothing in it is used.</summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class PreserveAttribute : Attribute { }
}
