/*
 * Reflection helpers for enums and type names. The enum methods return default(T), 0 or an empty
 * map when T is not an enum. Instead of throwing, they treat -1 as the shared invalid value. Type
 * names drop the namespace and turn nested-type '+' separators into '.'.
 */
using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// 类型工具：枚举的无效值、数量、是否定义、名字与值的对照表，以及不带命名空间的类型名
    /// </summary>
    public static class TypeUtils
    {
        /// <summary>
        /// 枚举的无效值：这些枚举没有 Invalid 成员，统一用 -1 表示无效
        /// </summary>
        public const int EnumInvalidValue = -1;

        /// <summary>
        /// 得到枚举的无效值（-1 转成该枚举）
        /// </summary>
        public static T GetEnumInvalid<T>()
        {
            Type type = typeof(T);
            if (!type.IsEnum)
            {
                return default(T);
            }

            // The invalid value is -1 whether or not the enum defines a member with that value.
            return (T)Enum.ToObject(type, EnumInvalidValue);
        }

        /// <summary>
        /// 枚举定义的成员个数
        /// </summary>
        public static int GetEnumCount<T>()
        {
            Type type = typeof(T);
            if (!type.IsEnum)
            {
                return 0;
            }

            // Counts names, so two names with the same value count as two.
            return Enum.GetNames(type).Length;
        }

        /// <summary>
        /// 值是否是枚举里定义过的成员（无效值 -1 不算）
        /// </summary>
        public static bool IsEnumDefined<T>(this T enumValue) where T : struct, Enum
        {
            // The invalid value -1 returns false unless the enum defines a member equal to -1.
            return Enum.IsDefined(typeof(T), enumValue);
        }

        /// <summary>
        /// 枚举的名字到值的有序对照表；值按枚举装箱，同时可用数值字符串（如 "3"）查到对应成员
        /// </summary>
        public static SortedDictionary<string, object> GetEnumSortedDictionary<T>()
        {
            // Ordinal sorting puts number keys before names. For CombatPointType the keys are "0"
            // to "4", then "Attacker", "AttackerBorn", "BossBorn", "BossDefender" and "Defender".
            var map = new SortedDictionary<string, object>(StringComparer.Ordinal);
            Type type = typeof(T);
            if (!type.IsEnum)
            {
                return map;
            }

            Type underlyingType = Enum.GetUnderlyingType(type);
            foreach (object value in Enum.GetValues(type))
            {
                string name = Enum.GetName(type, value);
                // The ContainsKey checks keep the first entry when a name or number repeats,
                // because SortedDictionary.Add throws on a duplicate key.
                if (!string.IsNullOrEmpty(name) && !map.ContainsKey(name))
                {
                    map.Add(name, value);
                }

                // Converting to the underlying type gives the number instead of the member name,
                // for example "3" instead of "BossBorn".
                string number = Convert.ChangeType(value, underlyingType).ToString();
                if (!map.ContainsKey(number))
                {
                    map.Add(number, value);
                }
            }

            return map;
        }

        /// <summary>
        /// 去掉命名空间的类型名；嵌套类型带上外层类型名（如 "TableTemplateModelAudio.AudioType"），
        /// 所以两个同名的嵌套枚举得到的名字不同
        /// </summary>
        public static string GetTypeNameWithoutNamespace<T>()
        {
            return GetTypeNameWithoutNamespace(typeof(T));
        }

        /// <summary>
        /// 去掉命名空间的类型名（嵌套类型带外层类型名，用 '.' 连接）
        /// </summary>
        public static string GetTypeNameWithoutNamespace(Type type)
        {
            if (null == type)
            {
                return string.Empty;
            }

            // FullName can be null, for example for generic type parameters, in which case the
            // short Name is used.
            string fullName = type.FullName ?? type.Name;
            string nameSpace = type.Namespace;
            if (!string.IsNullOrEmpty(nameSpace) && fullName.StartsWith(nameSpace + ".", StringComparison.Ordinal))
            {
                fullName = fullName.Substring(nameSpace.Length + 1);
            }

            // For example, "com.bribevex.Common.SceneSubConfig+CombatPointType" becomes
            // "SceneSubConfig.CombatPointType".
            return fullName.Replace('+', '.');
        }
    }
}
