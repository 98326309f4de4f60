/*
 * Extension helpers that copy arrays and collections into new lists or arrays, with an optional
 * filter, read the first or last element without throwing, and grow or shrink a list in place. A
 * null source yields an empty result. A null or empty list yields default(T), which for value
 * types cannot be told apart from a stored default value.
 */
using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// 容器工具：数组、列表、集合之间的转换与取首尾元素、调整列表长度
    /// </summary>
    public static class ContainerUtils
    {
        /// <summary>
        /// 数组转成新的列表；predicate 不为空时只保留满足条件的元素
        /// </summary>
        public static List<T> ToList<T>(this T[] array, Func<T, bool> predicate = null)
        {
            if (null == array)
            {
                return new List<T>();
            }

            // Capacity is set to the full array length even when the predicate drops elements.
            var ret = new List<T>(array.Length);
            for (int i = 0; i < array.Length; ++i)
            {
                if (null == predicate || predicate(array[i]))
                {
                    ret.Add(array[i]);
                }
            }

            return ret;
        }

        /// <summary>
        /// 集合复制成新的列表；predicate 不为空时只保留满足条件的元素
        /// </summary>
        public static List<T> ToList<T>(this IEnumerable<T> collection, Func<T, bool> predicate = null)
        {
            var ret = new List<T>();
            if (null == collection)
            {
                return ret;
            }

            foreach (T one in collection)
            {
                if (null == predicate || predicate(one))
                {
                    ret.Add(one);
                }
            }

            return ret;
        }

        /// <summary>
        /// 集合复制成新的数组
        /// </summary>
        public static T[] ToArray<T>(this ICollection<T> collection)
        {
            if (null == collection)
            {
                return new T[0];
            }

            var ret = new T[collection.Count];
            collection.CopyTo(ret, 0);
            return ret;
        }

        /// <summary>
        /// 第一个元素，空容器返回默认值
        /// </summary>
        public static T First<T>(this IList<T> list)
        {
            if (null == list || list.Count <= 0)
            {
                return default(T);
            }

            return list[0];
        }

        /// <summary>
        /// 最后一个元素，空容器返回默认值
        /// </summary>
        public static T Last<T>(this IList<T> list)
        {
            if (null == list || list.Count <= 0)
            {
                return default(T);
            }

            return list[list.Count - 1];
        }

        /// <summary>
        /// 调整列表长度：多出的从尾部删掉，不够的用 creator 生成的元素补齐（creator 为空时补默认值）
        /// </summary>
        public static void Resize<T>(this List<T> list, int size, Func<T> creator = null)
        {
            if (null == list)
            {
                return;
            }

            // A negative size is treated as 0, so the list is emptied.
            if (size < 0)
            {
                size = 0;
            }

            if (list.Count > size)
            {
                // Example: a list of 5 items resized to 2 removes 3 items starting at index 2.
                list.RemoveRange(size, list.Count - size);
                return;
            }

            // Raising capacity once avoids repeated growth while the loop below adds items.
            if (list.Capacity < size)
            {
                list.Capacity = size;
            }

            while (list.Count < size)
            {
                // creator is called once per added slot, so each new slot gets its own result
                // rather than a shared one.
                list.Add(null == creator ? default(T) : creator());
            }
        }
    }
}
