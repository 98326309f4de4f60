// Stand-in for UnityEngine.SceneManagement: scenes are not written, so a loaded scene is empty but for the root objects the host registered for its name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int m_Handle;
        internal string m_Name;
        public string name => m_Name;
        public int buildIndex => SceneManager.BuildIndex(m_Name);
        public bool isLoaded => m_Handle != 0 && SceneManager.IsLoaded(this);
        public bool IsValid() => m_Handle != 0;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects() { int h = m_Handle; return GameObject.AllInScenes().Where(g => g.transform.parent == null && g.m_Scene.m_Handle == h).ToArray(); }
        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => m_Handle;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        static readonly List<string> s_BuildOrder = new List<string>();
        static readonly List<Scene> s_Loaded = new List<Scene>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> s_Pending = new List<(string, LoadSceneMode, AsyncOperation)>();
        static int s_NextHandle;
        static Scene s_Active;
        internal static Scene DontDestroyScene = new Scene { m_Handle = -1, m_Name = "DontDestroyOnLoad" };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        /// <summary>The host's part: what a scene holds when it loads (Unity's scenes are not written). The order gives build indices.</summary>
        public static void RegisterScene(string name, Action buildRoots)
        {
            if (!s_BuildOrder.Contains(name)) s_BuildOrder.Add(name);
            s_Builders[name] = buildRoots;
        }

        internal static int BuildIndex(string name) => s_BuildOrder.IndexOf(name);
        internal static bool IsLoaded(Scene s) => s_Loaded.Contains(s);
        public static int sceneCount => s_Loaded.Count;
        public static int sceneCountInBuildSettings => s_BuildOrder.Count;

        public static Scene GetActiveScene()
        {
            if (s_Active.m_Handle == 0) s_Active = NewScene("Boot");
            return s_Active;
        }
        public static Scene GetSceneByName(string name) => s_Loaded.FirstOrDefault(s => s.name == name);
        public static Scene GetSceneAt(int index) => s_Loaded[index];
        public static bool SetActiveScene(Scene scene)
        {
            if (!s_Loaded.Contains(scene)) return false;
            var old = s_Active; s_Active = scene;
            activeSceneChanged?.Invoke(old, scene);
            return true;
        }

        static Scene NewScene(string name)
        {
            var s = new Scene { m_Handle = ++s_NextHandle, m_Name = name };
            s_Loaded.Add(s);
            return s;
        }

        static string NameOf(int index) => index >= 0 && index < s_BuildOrder.Count ? s_BuildOrder[index] : throw new ArgumentException("Scene index " + index + " is not in the build");

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Queue(sceneName, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(NameOf(sceneBuildIndex), LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Queue(sceneName, mode);

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var s = GetSceneByName(sceneName);
            // The scene's roots are destroyed at once, before the operation is returned, whereas
            // Unity unloads over later frames.
            Unload(s);
            return new AsyncOperation();
        }

        static AsyncOperation Queue(string name, LoadSceneMode mode)
        {
            bool done = false;
            var op = new AsyncOperation { m_IsDone = () => done };
            s_Pending.Add((name, mode, op));
            op.m_IsDone = () => done;
            s_Done[op] = () => done = true;
            return op;
        }
        static readonly Dictionary<AsyncOperation, Action> s_Done = new Dictionary<AsyncOperation, Action>();

        /// <summary>Loads the queued scenes at the start of the next frame, as Unity does.</summary>
        internal static void ProcessPending()
        {
            var pending = s_Pending.Where(p => p.op.allowSceneActivation).ToArray();
            foreach (var p in pending)
            {
                s_Pending.Remove(p);
                if (p.mode == LoadSceneMode.Single)
                    foreach (var s in s_Loaded.ToArray()) Unload(s);
                var scene = NewScene(p.name);
                var old = s_Active;
                // The active scene changes here without raising activeSceneChanged, whereas Unity
                // raises that event when a scene loaded in Single mode becomes active.
                s_Active = scene;
                if (s_Builders.TryGetValue(p.name, out var build)) build();
                else Debug.Log("Loaded scene '" + p.name + "' (no roots registered)");
                Time.LevelLoaded();
                if (p.mode == LoadSceneMode.Additive) s_Active = old.m_Handle != 0 ? old : scene;
                s_Done[p.op](); s_Done.Remove(p.op);
                sceneLoaded?.Invoke(scene, p.mode);
                p.op.InvokeCompleted();
            }
        }

        static void Unload(Scene s)
        {
            if (!s_Loaded.Remove(s)) return;
            foreach (var go in s.GetRootGameObjects()) go.DestroyNow();
            sceneUnloaded?.Invoke(s);
        }

        internal static void ResetScenes()
        {
            s_Loaded.Clear(); s_Pending.Clear(); s_Done.Clear(); s_Active = default;
        }
    }
}
