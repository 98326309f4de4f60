// Stand-in for Wintellect.PowerCollections.Set<T>: an unordered set of distinct items, handed on to HashSet<T>.
using System.Collections;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    public class Set<T> : IEnumerable<T>
    {
        readonly HashSet<T> m_Items = new HashSet<T>();

        public int Count => m_Items.Count;
        public bool Add(T item) => m_Items.Add(item);
        public bool Contains(T item) => m_Items.Contains(item);
        public void Clear() => m_Items.Clear();
        public IEnumerator<T> GetEnumerator() => m_Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
