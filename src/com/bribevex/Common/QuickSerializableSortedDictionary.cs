/*
 * A sorted dictionary whose contents live in two parallel serialized lists, kept sorted by key so
 * lookups use binary search. Every public member calls Touch first; Touch rebuilds the lists
 * whenever they are not the objects it last checked or their lengths differ from the recorded
 * count, which catches lists replaced by JsonUtility. Insert, Remove and Clear update the recorded
 * count so their own edits do not trigger a rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 可被 JsonUtility 存取的有序字典：键和值存在两个按键排序、一一对应的序列化列表里，
    /// 代码里当作按键排序的字典使用（二分查找）。从 Json 读回后列表被整个替换，
    /// 第一次访问时自动重新排序、去掉重复键
    /// </summary>
    [Serializable]
    public class QuickSerializableSortedDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        /// <summary>
        /// Strings use ordinal order so sorting does not depend on culture and Touch's sort matches
        /// the binary search.
        /// </summary>
        private static readonly IComparer<TKey> s_Comparer = typeof(TKey) == typeof(string)
            ? (IComparer<TKey>)(object)StringComparer.Ordinal
            : Comparer<TKey>.Default;

        [SerializeField]
        private List<TKey> _keys = new List<TKey>();

        [SerializeField]
        private List<TValue> _values = new List<TValue>();

        /// <summary>
        /// 上次整理过的键列表；和 _keys 不是同一个对象说明列表被 Json 读入替换过，需要重新整理
        /// </summary>
        [NonSerialized]
        private List<TKey> _checkedKeys;

        [NonSerialized]
        private List<TValue> _checkedValues;

        /// <summary>
        /// -1 never equals a list length, so the first access always runs Touch's rebuild.
        /// </summary>
        [NonSerialized]
        private int _checkedCount = -1;

        public int Count
        {
            get
            {
                Touch();
                return _keys.Count;
            }
        }

        public TValue this[TKey key]
        {
            get
            {
                Touch();
                int index = IndexOf(key);
                if (index < 0)
                {
                    throw new KeyNotFoundException("QuickSerializableSortedDictionary has no key: " + key);
                }

                return _values[index];
            }
            set
            {
                Touch();
                int index = IndexOf(key);
                if (index >= 0)
                {
                    _values[index] = value;
                    return;
                }

                // IndexOf returned the bitwise complement of the insert position, so ~index
                // restores it and keeps the keys sorted.
                Insert(~index, key, value);
            }
        }

        /// <summary>
        /// 加入一对键值；键已存在时抛出 ArgumentException（与 SortedDictionary 一致）
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            Touch();
            int index = IndexOf(key);
            if (index >= 0)
            {
                throw new ArgumentException("QuickSerializableSortedDictionary already has the key: " + key);
            }

            Insert(~index, key, value);
        }

        public bool Remove(TKey key)
        {
            Touch();
            int index = IndexOf(key);
            if (index < 0)
            {
                return false;
            }

            _keys.RemoveAt(index);
            _values.RemoveAt(index);
            _checkedCount = _keys.Count;
            return true;
        }

        public bool ContainsKey(TKey key)
        {
            Touch();
            return IndexOf(key) >= 0;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            Touch();
            int index = IndexOf(key);
            if (index < 0)
            {
                value = default(TValue);
                return false;
            }

            value = _values[index];
            return true;
        }

        public void Clear()
        {
            Touch();
            _keys.Clear();
            _values.Clear();
            // The lists stay the same objects, so setting the count to 0 keeps Touch from
            // rebuilding.
            _checkedCount = 0;
        }

        /// <summary>
        /// 按键从小到大遍历
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            Touch();
            for (int i = 0; i < _keys.Count; ++i)
            {
                yield return new KeyValuePair<TKey, TValue>(_keys[i], _values[i]);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// 键的位置；找不到时返回应插入位置的按位取反（负数）
        /// </summary>
        private int IndexOf(TKey key)
        {
            if (null == key)
            {
                throw new ArgumentNullException("key");
            }

            // Example: for keys [1, 3], searching 2 returns ~1 = -2, and inserting at ~(-2) = 1
            // gives [1, 2, 3].
            return _keys.BinarySearch(key, s_Comparer);
        }

        private void Insert(int index, TKey key, TValue value)
        {
            _keys.Insert(index, key);
            _values.Insert(index, value);
            _checkedCount = _keys.Count;
        }

        /// <summary>
        /// 列表刚从 Json 读入（或被外部改过长度）时整理一次：键值配对、按键排序、重复的键保留后出现的
        /// </summary>
        private void Touch()
        {
            if (null == _keys)
            {
                _keys = new List<TKey>();
            }

            if (null == _values)
            {
                _values = new List<TValue>();
            }

            // Same list objects and unchanged lengths mean the lists are taken as already sorted.
            if (ReferenceEquals(_checkedKeys, _keys) && ReferenceEquals(_checkedValues, _values)
                && _checkedCount == _keys.Count && _checkedCount == _values.Count)
            {
                return;
            }

            var sorted = new SortedDictionary<TKey, TValue>(s_Comparer);
            for (int i = 0; i < _keys.Count; ++i)
            {
                TKey key = _keys[i];
                // Null keys are dropped, since IndexOf rejects null.
                if (null == key)
                {
                    continue;
                }

                // A later duplicate overwrites an earlier one, and a key without a matching value
                // gets default: keys [b, a, b] with values [1, 2] become a:2, b:default.
                sorted[key] = i < _values.Count ? _values[i] : default(TValue);
            }

            // New lists are created, so the checked references point to these rebuilt lists.
            _keys = new List<TKey>(sorted.Keys);
            _values = new List<TValue>(sorted.Values);
            _checkedKeys = _keys;
            _checkedValues = _values;
            _checkedCount = _keys.Count;
        }
    }
}
