// The start: the host's part of what the Unity player would do (the data folders, the boot scene that the code looks up, the frame loop) and no more.
using System;
using System.IO;
using System.Linq;
using com.bribevex.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Start
{
    public static class Boot
    {
        /// <summary>The stand-in game server, on the loopback address the app info's ServerBaseURL names.</summary>
        public static Server.GameServer Server { get; private set; }

        /// <summary>Starts the player afresh: a clean engine, the saves in the given folder, the game server, the boot scene.</summary>
        public static void Run(string persistentDataPath)
        {
            PlayerLoop.Reset();
            Application.persistentDataPath = persistentDataPath;
            StartServer();
            BuildBootScene();
            SceneManager.RegisterScene("BattleBattle", BuildBattleScene);
        }

        static void StartServer()
        {
            // one server a process: a start in a fresh load of the game replaces the one before
            (AppDomain.CurrentDomain.GetData("game-server") as IDisposable)?.Dispose();
            var appInfo = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "archive", "appinfo.json")));
            Server = new Server.GameServer(new Uri(appInfo.Value<string>("ServerBaseURL")).Port);
            Server.Start();
            AppDomain.CurrentDomain.SetData("game-server", Server);
        }

        /// <summary>The boot scene as the code looks it up: the UIRoot canvases, the cameras, the prefab root.</summary>
        static void BuildBootScene()
        {
            var uiRoot = new GameObject("UIRoot") { tag = Tag.UIRoot.ToString() };
            Object.DontDestroyOnLoad(uiRoot);
            foreach (SortingLayerType layer in Enum.GetValues(typeof(SortingLayerType)))
            {
                var canvas = Child(uiRoot, layer.ToString(), typeof(Canvas), typeof(CanvasScaler));
                if (layer == SortingLayerType.UITop)
                    foreach (var name in new[] { "UIMask", "UIBlockRaycast", "WaitServerResponse" }) Child(canvas, name);
            }
            Child(uiRoot, "SceneCanvas", typeof(Canvas));
            Child(uiRoot, "BattleCanvas", typeof(Canvas));
            foreach (var name in new[] { "UI2DCamera", "UI2DHighlightCamera", "UI3DCamera" }) Child(uiRoot, name, typeof(Camera));
            Child(uiRoot, "UIPrefabRoot");
            new GameObject("EventSystem", typeof(EventSystem));
            new GameObject("GameRoot", typeof(com.bribevex.Context.Game.GameRoot));
        }

        /// <summary>The Battle game's scene: the BattleManager with its NumberCamera (rendering to its texture) and the number's TextMeshPro, and the event system.</summary>
        static void BuildBattleScene()
        {
            var manager = new GameObject("BattleManager");
            var numberCamera = Child(manager, "NumberCamera", typeof(Camera));
            numberCamera.GetComponent<Camera>().targetTexture = new RenderTexture();
            Child(numberCamera, "Number", typeof(TMPro.TextMeshPro));
            manager.AddComponent<com.bribevex.Context.Game.Battle.BattleManager>();
            new GameObject("EventSystem", typeof(EventSystem));
        }

        static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            var go = new GameObject(name, components);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>A tap on the active object at that path, as the player's finger.</summary>
        public static bool Click(string path)
        {
            var go = GameObject.Find(path);
            if (go == null) { Console.WriteLine("no active object at " + path); return false; }
            return EventSystem.Tap(go);
        }

        /// <summary>Types the text into the input field at that path.</summary>
        public static bool Type(string path, string text)
        {
            var field = GameObject.Find(path)?.GetComponent<InputField>();
            if (field == null) { Console.WriteLine("no input field at " + path); return false; }
            field.text = text;
            return true;
        }

        /// <summary>Prints the open screens: the active objects, with their texts.</summary>
        public static void Show(TextWriter output)
        {
            foreach (var root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
                Print(root, 0, output);
        }

        static void Print(Transform t, int depth, TextWriter output)
        {
            if (!t.gameObject.activeSelf) return;
            var text = t.GetComponent<Text>()?.text ?? t.GetComponent<TMPro.TMP_Text>()?.text ?? t.GetComponent<InputField>()?.text;
            output.WriteLine(new string(' ', depth * 2) + t.name + (string.IsNullOrEmpty(text) ? "" : ": \"" + text.Replace("\n", "\\n") + "\""));
            foreach (Transform child in t) Print(child, depth + 1, output);
        }
    }
}
