// Stand-in for Unity's Instantiate: copies a GameObject tree with Unity's field rules (public and [SerializeField] fields; a null one of a serializable class comes out new), references inside the tree pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(original, parent, map);
            root.name = original.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
            if (parent == null)
            {
                root.transform.localPosition = original.transform.localPosition;
                root.transform.localRotation = original.transform.localRotation;
            }
            root.ActivateTree();
            return root;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false, src.transform is RectTransform) { tag = src.tag, layer = src.layer };
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            CopyFields(src.transform, go.transform, null);
            go.transform.SetParent(parent, false);
            foreach (var c in src.m_Components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.m_Children.ToArray()) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        public static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(dst, Copy(f.GetValue(src), map) ?? Blank(f.FieldType));
        }

        /// <summary>What Unity's serializer gives a null field of a serializable class: a new one (null for the rest).</summary>
        static object Blank(Type t) =>
            t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : null;

        internal static bool Serialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map != null && map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) list.Add(Copy(e, map));
                    return list;
            }
            var type = v.GetType();
            // A value of a class without [Serializable] is passed on by reference, so the copy
            // shares the original's object; Unity does not serialize such a field, and the copy
            // keeps what its own initializer gave it.
            if (type.IsPrimitive || type.IsEnum || !type.IsDefined(typeof(SerializableAttribute), false) || v is Delegate) return v;
            // Structs are kept as they are, so references to objects of the tree inside them still
            // point at the originals, where Unity would remap them to the copies.
            var copy = type.IsValueType ? v : Activator.CreateInstance(type, true);
            if (!type.IsValueType) CopyFields(v, copy, map);
            return copy;
        }
    }
}
