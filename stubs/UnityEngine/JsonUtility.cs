// Stand-in for UnityEngine.JsonUtility: Unity's rules (public and [SerializeField] fields, nested [Serializable] types, no dictionaries or properties), the work handed on to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        sealed class UnityFieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                for (var t = objectType; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Supported(f.FieldType) && !f.Name.Contains("<"))
                            members.Add(f);
                return members;
            }

            static bool Supported(Type t)
            {
                if (t.IsArray) return t.GetArrayRank() == 1 && Supported(t.GetElementType());
                // The recursion accepts nested collections such as List<List<int>> or int[][],
                // which Unity's serializer does not serialize.
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Supported(t.GetGenericArguments()[0]);
                if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
                if (typeof(IDictionary).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
                return t.IsDefined(typeof(SerializableAttribute), false);
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }

            protected override JsonContract CreateContract(Type t)
            {
                // Unity writes every [Serializable] type as its fields, whatever interfaces it has
                if (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !t.IsEnum && !t.IsArray && t != typeof(string)
                    && (t.Namespace == null || !t.Namespace.StartsWith("System")))
                    return CreateObjectContract(t);
                return base.CreateContract(t);
            }
        }

        static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            NullValueHandling = NullValueHandling.Include,
            FloatFormatHandling = FloatFormatHandling.DefaultValue,
        };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var settings = new JsonSerializerSettings { ContractResolver = s_Settings.ContractResolver, ReferenceLoopHandling = ReferenceLoopHandling.Ignore, Formatting = prettyPrint ? Formatting.Indented : Formatting.None };
            return JsonConvert.SerializeObject(obj, settings);
        }
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        /// <summary>
        /// No target type is refused here, whereas Unity's FromJson throws an ArgumentException for
        /// MonoBehaviour and ScriptableObject types and leaves those to FromJsonOverwrite.
        /// </summary>
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject(json, type, s_Settings);
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, s_Settings);
    }
}
