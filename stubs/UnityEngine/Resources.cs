// Stand-in for UnityEngine.Resources and TextAsset: Resources.Load reads Assets/Resources/<path>.*: a plain prefab file (.prefab) for a GameObject, the text for a TextAsset, and a blank placeholder for art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text => Encoding.UTF8.GetString(m_Bytes);
        public byte[] bytes => m_Bytes;
        public override string ToString() => text;
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset => m_Asset;
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> s_Loaded = new Dictionary<(string, Type), Object>();
        static string Root => Path.Combine(Application.dataPath, "Resources");

        static string FindFile(string path, params string[] extensions)
        {
            var full = Path.Combine(Root, path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var name = Path.GetFileName(full);
            foreach (var ext in extensions)
            {
                var file = Path.Combine(dir, name + ext);
                if (File.Exists(file)) return file;
            }
            return extensions.Length == 0 ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            lock (s_Loaded)
            {
                if (s_Loaded.TryGetValue((path, type), out var cached) && cached) return cached;
                var asset = LoadAsset(path, type);
                if (asset != null) s_Loaded[(path, type)] = asset;
                return asset;
            }
        }

        static Object LoadAsset(string path, Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                var prefab = FindFile(path, ".prefab");
                if (prefab != null) return Prefab.Read(prefab, Path.GetFileName(path));
                if (type == typeof(GameObject)) return null;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                var file = FindFile(path, ".bytes", ".txt", ".json", ".xml", ".csv", "");
                return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                var prefab = FindFile(path, ".prefab");
                return prefab == null ? null : Prefab.Read(prefab, Path.GetFileName(path)).GetComponent(type);
            }
            // art (sprites, textures, materials, fonts, clips, shaders): a blank placeholder, never null
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            // Any path gives an object here, even one with no file behind it, whereas Unity's
            // Resources.Load returns null when nothing is found at the path.
            var art = (Object)Activator.CreateInstance(type);
            art.name = Path.GetFileName(path);
            return art;
        }

        /// <summary>
        /// Unity's LoadAll returns every asset in the folder or file at the path; this stub loads
        /// only the single asset at exactly that path, so a folder path gives an empty array.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var one = Load<T>(path);
            return one == null ? new T[0] : new[] { one };
        }

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        /// <summary>
        /// The asset is loaded at once, so asset is already set when the request is returned; Unity
        /// loads in the background and completes the request on a later frame.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest { m_Asset = Load(path, type) };

        /// <summary>
        /// The body is empty, so nothing is released here, whereas Unity unloads the asset from
        /// memory; the asset stays in this stub's cache too.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// No asset is freed here; Unity unloads assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    /// <summary>Reads the plain prefab files: one line an object, its path under the root ('.' for the root), a colon, the simple names of its components (and tag=NAME for its tag).</summary>
    internal static class Prefab
    {
        static Dictionary<string, Type> s_Types;

        internal static Type FindType(string name)
        {
            if (s_Types == null)
            {
                var types = new Dictionary<string, Type>();
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] all;
                    try { all = asm.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in all)
                    {
                        if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract) continue;
                        types[t.FullName] = t;
                        if (!types.ContainsKey(t.Name)) types[t.Name] = t;
                    }
                }
                s_Types = types;
            }
            if (s_Types.TryGetValue(name, out var found)) return found;
            s_Types = null;
            return null;
        }

        public static GameObject Read(string file, string name)
        {
            GameObject root = null;
            var bindings = new List<string>();
            foreach (var raw in File.ReadAllLines(file))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line.IndexOf('=') > 0 && (line.IndexOf(':') < 0 || line.IndexOf(':') > line.IndexOf('='))) { bindings.Add(line); continue; }
                int colon = line.IndexOf(':');
                var path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                var comps = colon < 0 ? new string[0] : line.Substring(colon + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                bool inactive = path.EndsWith("!");
                path = path.TrimEnd('!');
                bool rect = comps.Contains("RectTransform");
                GameObject go;
                if (path == ".")
                {
                    go = root = new GameObject(name, true, rect);
                }
                else
                {
                    if (root == null) root = new GameObject(name, true, rect);
                    var parent = root.transform;
                    var parts = path.Split('/');
                    for (int i = 0; i < parts.Length - 1; i++)
                        parent = parent.Find(parts[i]) ?? Make(parts[i], parent, rect);
                    go = parent.Find(parts[parts.Length - 1])?.gameObject ?? Make(parts[parts.Length - 1], parent, rect).gameObject;
                }
                if (inactive) go.m_ActiveSelf = false;
                foreach (var c in comps)
                {
                    if (c.StartsWith("tag=")) { go.tag = c.Substring(4); continue; }
                    if (c == "RectTransform" || c == "Transform") continue;
                    var type = FindType(c) ?? throw new InvalidDataException(file + ": no component named " + c);
                    if (go.GetComponent(type) == null) go.AddComponent(type);
                }
            }
            root = root ?? new GameObject(name, true);
            foreach (var line in bindings) Bind(root, line, file);
            return root;
        }

        /// <summary>A reference the editor would have stored: "path Component.field = target/path[, target/path…]" (paths under the root, '.' the root itself), or a value it stored: a number or true/false for a field of a plain type, "{JSON}" for an object (e.g. an AnimationCurve).</summary>
        static void Bind(GameObject root, string line, string file)
        {
            var eq = line.IndexOf('=');
            var left = line.Substring(0, eq).Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            var targets = line.Substring(eq + 1).Split(',').Select(t => t.Trim()).ToArray();
            var owner = At(root, left[0], file);
            int dot = left[1].LastIndexOf('.');
            var component = owner.GetComponent(FindType(left[1].Substring(0, dot))) ?? throw new InvalidDataException(file + ": no " + left[1] + " on " + left[0]);
            var field = component.GetType().GetField(left[1].Substring(dot + 1), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                ?? throw new InvalidDataException(file + ": no field " + left[1]);
            if (field.FieldType.IsPrimitive) { field.SetValue(component, Convert.ChangeType(targets[0], field.FieldType, System.Globalization.CultureInfo.InvariantCulture)); return; }
            // a value the editor stored (e.g. an AnimationCurve) is written as its JSON object
            if (targets[0].StartsWith("{")) { field.SetValue(component, JsonUtility.FromJson(line.Substring(eq + 1).Trim(), field.FieldType)); return; }
            var type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            var values = targets.Select(t => Reference(At(root, t, file), type, file)).ToArray();
            if (!field.FieldType.IsArray) { field.SetValue(component, values[0]); return; }
            var array = Array.CreateInstance(type, values.Length);
            for (int i = 0; i < values.Length; i++) array.SetValue(values[i], i);
            field.SetValue(component, array);
        }

        static GameObject At(GameObject root, string path, string file) =>
            path == "." ? root : root.transform.Find(path)?.gameObject ?? throw new InvalidDataException(file + ": no object " + path);

        static object Reference(GameObject go, Type type, string file) =>
            type == typeof(GameObject) ? go : (object)go.GetComponent(type) ?? throw new InvalidDataException(file + ": no " + type.Name + " on " + go.name);

        static Transform Make(string name, Transform parent, bool rect)
        {
            var go = new GameObject(name, true, rect);
            go.transform.SetParent(parent, false);
            return go.transform;
        }
    }
}
