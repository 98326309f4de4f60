// The start: the host's part of what the Unity player would do (the data folders, the boot scene that the code looks up, the frame loop) and no more.
using System;
using System.IO;
using System.Linq;
using com.bribevex.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Start
{
    public static class Boot
    {
        /// <summary>Starts the player afresh: a clean engine, the saves in the given folder, the boot scene.</summary>
        public static void Run(string persistentDataPath)
        {
            PlayerLoop.Reset();
            Application.persistentDataPath = persistentDataPath;
            BuildBootScene();
        }

        /// <summary>The boot scene as the code looks it up: the UIRoot canvases, the cameras, the prefab root.</summary>
        static void BuildBootScene()
        {
            var uiRoot = new GameObject("UIRoot") { tag = Tag.UIRoot.ToString() };
            Object.DontDestroyOnLoad(uiRoot);
            foreach (SortingLayerType layer in Enum.GetValues(typeof(SortingLayerType)))
            {
                var canvas = Child(uiRoot, layer.ToString());
                if (layer == SortingLayerType.UITop)
                    foreach (var name in new[] { "UIMask", "UIBlockRaycast", "WaitServerResponse" }) Child(canvas, name);
            }
            Child(uiRoot, "SceneCanvas");
            Child(uiRoot, "BattleCanvas");
            foreach (var name in new[] { "UI2DCamera", "UI2DHighlightCamera", "UI3DCamera", "UIPrefabRoot" }) Child(uiRoot, name);
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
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
            output.WriteLine(new string(' ', depth * 2) + t.name);
            foreach (Transform child in t) Print(child, depth + 1, output);
        }
    }
}
