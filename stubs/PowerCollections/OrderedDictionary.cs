// Stand-in for Wintellect.PowerCollections.OrderedDictionary<TKey,TValue>: a dictionary kept sorted by key (an IDictionary, as the table loader stores it), handed on to SortedDictionary.
using System.Collections;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    /// <summary>
    /// Unlike PowerCollections, this stub has only the default key comparer and no range or
    /// reversed views.
    /// </summary>
    public class OrderedDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        readonly SortedDictionary<TKey, TValue> m_Items = new SortedDictionary<TKey, TValue>();

        public TValue this[TKey key] { get => m_Items[key]; set => m_Items[key] = value; }
        public ICollection<TKey> Keys => m_Items.Keys;
        public ICollection<TValue> Values => m_Items.Values;
        public int Count => m_Items.Count;
        public bool IsReadOnly => false;

        public void Add(TKey key, TValue value) => m_Items.Add(key, value);
        public void Add(KeyValuePair<TKey, TValue> item) => m_Items.Add(item.Key, item.Value);
        public bool ContainsKey(TKey key) => m_Items.ContainsKey(key);
        public bool TryGetValue(TKey key, out TValue value) => m_Items.TryGetValue(key, out value);
        public bool Remove(TKey key) => m_Items.Remove(key);
        public void Clear() => m_Items.Clear();
        public bool Contains(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)m_Items).Contains(item);
        public bool Remove(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)m_Items).Remove(item);
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => m_Items.CopyTo(array, arrayIndex);
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => m_Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
