// The start: the host's part of what the Unity player would do (the data folders, the boot scene that the code looks up, the frame loop) and no more.
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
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
            RegisterScenes();
            SceneManager.RegisterScene("BattleBattle", BuildBattleScene);
        }

        static void StartServer()
        {
            // one server a process: a start in a fresh load of the game replaces the one before
            (AppDomain.CurrentDomain.GetData("game-server") as IDisposable)?.Dispose();
            var appInfo = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "archive", "appinfo.json")));
            var url = new Uri(appInfo.Value<string>("ServerBaseURL"));
            try
            {
                Server = new Server.GameServer(url.Port, ServerStatePath);
                Server.Start();
            }
            catch (System.Net.HttpListenerException)
            {
                // the address is taken on this machine (another run): serve on a free port, and point this run's saved app info at it
                Server = new Server.GameServer(FreePort(), ServerStatePath);
                Server.Start();
            }
            // the saved app info that a start wrote (marked beside it) follows the address served now
            var archived = Path.Combine(Application.persistentDataPath, "archive", "appinfo.json");
            if (File.Exists(archived + ".start") || (Server.Url != url.ToString() && !File.Exists(archived)))
            {
                var saved = File.Exists(archived) ? Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(archived)) : appInfo;
                saved["ServerBaseURL"] = Server.Url;
                Directory.CreateDirectory(Path.GetDirectoryName(archived));
                File.WriteAllText(archived, saved.ToString());
                File.WriteAllText(archived + ".start", "written by the start");
            }
            AppDomain.CurrentDomain.SetData("game-server", Server);
        }

        /// <summary>The stand-in server's players and red packets, kept beside the saves.</summary>
        static string ServerStatePath => Path.Combine(Application.persistentDataPath, "server.json");

        static int FreePort()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            var port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>The boot scene as the code looks it up: the UIRoot canvases, the scene background, the cameras, the prefab root.</summary>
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
            var background = Child(Child(uiRoot, "SceneCanvas", typeof(Canvas)), "SceneBackgroundElementView");
            foreach (var name in new[] { "BackgroundLeft", "BackgroundRight" }) Child(background, name, typeof(Image));
            background.AddComponent<com.bribevex.Context.UI.SceneBackgroundElementView>();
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
            var go = Find(path);
            if (go == null) { Console.WriteLine("no active object at " + path); return false; }
            if (EventSystem.Tap(go)) return true;
            Console.WriteLine("the tap on " + path + " reached no handler (blocked, or nothing listens)");
            return false;
        }

        /// <summary>The active object at the path, as GameObject.Find takes it; a part NAME[N] takes the N-th active object of that name there, in the order show lists them.</summary>
        static GameObject Find(string path)
        {
            var parts = path.Split('/');
            IEnumerable<Transform> level = Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).SelectMany(Active);
            for (int i = 0; ; i++)
            {
                var indexed = Regex.Match(parts[i], @"^(.*)\[(\d+)\]$");
                var named = level.Where(t => t.name == (indexed.Success ? indexed.Groups[1].Value : parts[i]));
                if (indexed.Success) named = named.Skip(int.Parse(indexed.Groups[2].Value) - 1).Take(1);
                if (i == parts.Length - 1) return named.FirstOrDefault()?.gameObject;
                level = named.SelectMany(t => t.Cast<Transform>().Where(c => c.gameObject.activeSelf)).ToList();
            }
        }

        static IEnumerable<Transform> Active(Transform t) => t.gameObject.activeSelf ? new[] { t }.Concat(t.Cast<Transform>().SelectMany(Active)) : Enumerable.Empty<Transform>();

        /// <summary>Fingers down at those screen points (pixels, origin bottom-left) for a frame, then lifted.</summary>
        public static void Touch(params Vector2[] points)
        {
            Input.SetTouches(points.Select((p, i) => new Touch { fingerId = i, position = p, phase = TouchPhase.Began }).ToArray());
            PlayerLoop.Frame();
            Input.SetTouches(points.Select((p, i) => new Touch { fingerId = i, position = p, phase = TouchPhase.Ended }).ToArray());
        }

        /// <summary>One finger down at from, moved to to over a few frames, then lifted.</summary>
        public static void Drag(Vector2 from, Vector2 to)
        {
            Input.SetTouches(new Touch { position = from, phase = TouchPhase.Began });
            PlayerLoop.Frame();
            for (int i = 1; i <= 5; i++)
            {
                Input.SetTouches(new Touch { position = Vector2.Lerp(from, to, i / 5f), phase = TouchPhase.Moved });
                PlayerLoop.Frame();
            }
            Input.SetTouches(new Touch { position = to, phase = TouchPhase.Ended });
            PlayerLoop.Frame();
        }

        /// <summary>Types the text into the input field at that path.</summary>
        public static bool Type(string path, string text)
        {
            var field = Find(path)?.GetComponent<InputField>();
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

        /// <summary>The game scenes' root objects, as the scenes hold them: the hub's camera, and the billiards table with its controls, containers, effects and camera.</summary>
        static void RegisterScenes()
        {
            SceneManager.RegisterScene("MainGameScene", () => MainCamera(new Vector3(0, 1, -10), Vector3.zero));
            SceneManager.RegisterScene("BrickBattle", () =>
            {
                new GameObject("EventSystem", typeof(EventSystem));
                new GameObject("BrickManager", typeof(com.bribevex.Context.Game.Brick.BrickManager));
            });
            SceneManager.RegisterScene("Game3D", () =>
            {
                MainCamera(new Vector3(0, 16, -10), new Vector3(62, 0, 0));
                new GameObject("EventSystem", typeof(EventSystem));
                var game = new GameObject("Game3D").AddComponent<Game3DControl>();
                GameObject Part(string name, GameObject parent = null, params Type[] components) => Child(parent ?? game.gameObject, name, components);
                game.tableObject = Part("Table");
                Part("TableSide", game.tableObject, typeof(Collider)).tag = "TableSide";
                Part("CubeBreak", game.tableObject, typeof(Collider));
                game.tableContainer = Part("TableContainer", game.tableObject);
                game.ballContainer = Part("BallContainer");
                game.shadowContainer = Part("ShadowContainer");
                game.paticalContainer = Part("ParticleContainer");
                game.coverObject = Part("Cover", null, typeof(Collider), typeof(CoverControl));
                game.destParticalObject = Part("DestParticle", null, typeof(ParticleSystem));
                game.bombParticalObject = Part("BombParticle", null, typeof(ParticleSystem));
                game.particalRed = Part("ParticleRed", null, typeof(ParticleSystem));
                game.particalStar = Part("ParticleStar", null, typeof(ParticleSystem));
                game.BGobiect = Part("BG", null, typeof(MeshRenderer));
                var arrow = new GameObject("Arrow");
                arrow.transform.position = new Vector3(0, 0.5f, -4.5f);
                var control = arrow.AddComponent<ArrowControl>();
                control.ballContainer = game.ballContainer;
                control.arrowObject = Child(arrow, "ArrowObject");
                control.handObj = Child(arrow, "Hand");
                control.fingerObj = Child(control.handObj, "Finger");
            });
        }

        static void MainCamera(Vector3 position, Vector3 euler)
        {
            var camera = new GameObject("Main Camera", typeof(Camera)) { tag = Tag.MainCamera.ToString() };
            camera.transform.position = position;
            camera.transform.rotation = Quaternion.Euler(euler);
        }
    }
}
