// Stand-in for Unity's player loop, driven by the host (the start program or a test): PlayerLoop.Frame() runs one frame, Run(seconds) runs frames for that long.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal sealed class Timer
        {
            public float At, Repeat; public Action Action; public bool Cancelled, Done; public MonoBehaviour Owner; public string Name;
        }

        static readonly List<Component> s_Components = new List<Component>();
        static readonly HashSet<Component> s_Known = new HashSet<Component>();
        static readonly List<Timer> s_Timers = new List<Timer>();
        static readonly List<Object> s_ToDestroy = new List<Object>();
        static float s_FixedTime;

        internal static void Register(Component c)
        {
            if (s_Known.Add(c)) s_Components.Add(c);
        }

        internal static Timer After(float seconds, Action action, float repeat = -1)
        {
            var t = new Timer { At = Time.time + seconds, Action = action, Repeat = repeat };
            s_Timers.Add(t);
            return t;
        }

        internal static void DestroyLater(Object obj)
        {
            if (!s_ToDestroy.Contains(obj)) s_ToDestroy.Add(obj);
        }

        static IEnumerable<Component> Running() => s_Components.ToArray().Where(c => c.Runs);

        /// <summary>Runs one frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, OnGUI, end of frame, destroys.</summary>
        public static void Frame()
        {
            Time.Advance();
            SceneManager.ProcessPending();
            s_Components.RemoveAll(c => c.m_Destroyed && s_Known.Remove(c));

            foreach (var c in Running())
                if (!c.m_Started && c is MonoBehaviour) { c.m_Started = true; Callbacks.Call(c, "Start"); }

            while (s_FixedTime + Time.fixedDeltaTime <= Time.time)
            {
                s_FixedTime += Time.fixedDeltaTime;
                foreach (var c in Running()) if (c is MonoBehaviour) Callbacks.Call(c, "FixedUpdate");
                StepCoroutines(co => co.IsWaitingFor(typeof(WaitForFixedUpdate)));
            }

            foreach (var c in Running()) if (c is MonoBehaviour && c.m_Started) Callbacks.Call(c, "Update");

            foreach (var t in s_Timers.ToArray())
            {
                if (t.Cancelled || t.Done || Time.time < t.At) continue;
                if (t.Owner != null && t.Owner.m_Destroyed) { t.Done = true; continue; }
                if (t.Repeat > 0) t.At += t.Repeat; else t.Done = true;
                try { t.Action?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
            }
            s_Timers.RemoveAll(t => t.Done || t.Cancelled);

            StepCoroutines(co => !co.IsWaitingFor(typeof(WaitForEndOfFrame)) && !co.IsWaitingFor(typeof(WaitForFixedUpdate)) && co.Ready());

            foreach (var c in Running()) if (c is MonoBehaviour && c.m_Started) Callbacks.Call(c, "LateUpdate");
            foreach (var c in Running()) if (c is MonoBehaviour && c.m_Started) Callbacks.Call(c, "OnGUI");
            GUI.EndPass();

            StepCoroutines(co => co.IsWaitingFor(typeof(WaitForEndOfFrame)));

            var destroy = s_ToDestroy.ToArray();
            s_ToDestroy.Clear();
            foreach (var o in destroy) Object.DestroyImmediate(o);
        }

        static void StepCoroutines(Func<Coroutine, bool> ready)
        {
            foreach (var c in Running().OfType<MonoBehaviour>().ToArray())
                foreach (var co in c.m_Coroutines.ToArray())
                    if (!co.m_Done && co.m_Frame != Time.frameCount && ready(co)) co.Step();
        }

        /// <summary>Runs frames for the given game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / Time.unscaledDeltaTime - 1e-4));
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Runs frames until the condition holds or the time runs out; tells whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            float end = Time.realtimeSinceStartup + maxSeconds;
            while (!condition())
            {
                if (Time.realtimeSinceStartup >= end) return false;
                Frame();
            }
            return true;
        }

        /// <summary>Clears the engine: every object, scene, timer and the clock, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (var go in GameObject.AllObjects.ToArray()) if (go.transform.parent == null) go.DestroyNow();
            GameObject.AllObjects.Clear();
            s_Components.Clear(); s_Known.Clear(); s_Timers.Clear(); s_ToDestroy.Clear();
            s_FixedTime = 0;
            Time.ResetClock();
            SceneManager.ResetScenes();
        }
    }

    public static class Time
    {
        public const float FrameStep = 1f / 30f;
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// The frame step is fixed here, so every frame adds exactly 1/30 s (times timeScale) to
        /// time, whereas Unity measures each frame's real duration.
        /// </summary>
        public static float unscaledDeltaTime => FrameStep;
        public static float deltaTime => FrameStep * timeScale;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// maximumDeltaTime is stored but never applied in this stub, whereas Unity caps each
        /// frame's deltaTime at this value.
        /// </summary>
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeSinceLevelLoad => time - s_LevelLoadTime;
        /// <summary>
        /// This stub's realtimeSinceStartup is the frame count times the fixed step, so it stands
        /// still between frames and ignores timeScale only through that step; in Unity it is
        /// wall-clock time that also advances within a frame.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; private set; }
        static float s_LevelLoadTime;

        internal static void Advance() { frameCount++; time += deltaTime; unscaledTime += unscaledDeltaTime; }
        internal static void LevelLoaded() { s_LevelLoadTime = time; }
        internal static void ResetClock() { time = 0; unscaledTime = 0; frameCount = 0; timeScale = 1f; s_LevelLoadTime = 0; }
    }
}
