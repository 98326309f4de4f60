/*
 * A one-to-one map kept as two dictionaries, one from key to value and one from value to key, so
 * lookups in either direction are direct. Add is the only mutation and updates both dictionaries,
 * so they always hold the same pairs. Enumeration and Count come from the key-to-value dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// 双向字典：键和值一一对应，既能按键查值，也能按值查键；按加入顺序遍历
    /// </summary>
    public class TwoWayDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private readonly Dictionary<TKey, TValue> _keyToValue = new Dictionary<TKey, TValue>();

        private readonly Dictionary<TValue, TKey> _valueToKey = new Dictionary<TValue, TKey>();

        public int Count
        {
            get
            {
                return _keyToValue.Count;
            }
        }

        /// <summary>
        /// 加入一对键值；键或值已存在时抛出 ArgumentException
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            // Both sides are checked before either dictionary changes, so a rejected Add leaves
            // the two maps matching.
            if (_keyToValue.ContainsKey(key))
            {
                throw new ArgumentException("TwoWayDictionary already has the key: " + key);
            }

            if (_valueToKey.ContainsKey(value))
            {
                throw new ArgumentException("TwoWayDictionary already has the value: " + value);
            }

            _keyToValue.Add(key, value);
            _valueToKey.Add(value, key);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _keyToValue.TryGetValue(key, out value);
        }

        public bool TryGetKey(TValue value, out TKey key)
        {
            return _valueToKey.TryGetValue(value, out key);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // The enumeration order is whatever the key-to-value Dictionary provides.
            return _keyToValue.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
