// Stand-in for StrangeIoC's signals (strange.extensions.signal.impl): listeners called on Dispatch, then the commands bound to the signal.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public class BaseSignal
    {
        /// <summary>The command binder's hook: called with the dispatched arguments after the listeners.</summary>
        public event Action<BaseSignal, object[]> BaseListener = delegate { };

        public virtual List<Type> GetTypes() => new List<Type>();

        /// <summary>
        /// Raises only BaseListener. StrangeIoC's BaseSignal also raises its once-only listeners
        /// (those added with AddOnce) and then clears them; this stub has no such listeners.
        /// </summary>
        public void Dispatch(object[] args) => BaseListener(this, args);

        protected static void Add<TD>(List<TD> list, TD listener) where TD : Delegate
        {
            if (listener != null && !list.Contains(listener)) list.Add(listener);
        }
    }

    public class Signal : BaseSignal
    {
        readonly List<Action> m_Listeners = new List<Action>();
        public void AddListener(Action callback) => Add(m_Listeners, callback);
        public void RemoveListener(Action callback) => m_Listeners.Remove(callback);
        public void RemoveAllListeners() => m_Listeners.Clear();
        public void Dispatch()
        {
            foreach (var l in m_Listeners.ToArray()) l();
            Dispatch(new object[0]);
        }
    }

    public class Signal<T> : BaseSignal
    {
        readonly List<Action<T>> m_Listeners = new List<Action<T>>();
        public void AddListener(Action<T> callback) => Add(m_Listeners, callback);
        public void RemoveListener(Action<T> callback) => m_Listeners.Remove(callback);
        public void RemoveAllListeners() => m_Listeners.Clear();
        public override List<Type> GetTypes() => new List<Type> { typeof(T) };
        public void Dispatch(T a)
        {
            foreach (var l in m_Listeners.ToArray()) l(a);
            Dispatch(new object[] { a });
        }
    }

    public class Signal<T, U> : BaseSignal
    {
        readonly List<Action<T, U>> m_Listeners = new List<Action<T, U>>();
        public void AddListener(Action<T, U> callback) => Add(m_Listeners, callback);
        public void RemoveListener(Action<T, U> callback) => m_Listeners.Remove(callback);
        public void RemoveAllListeners() => m_Listeners.Clear();
        public override List<Type> GetTypes() => new List<Type> { typeof(T), typeof(U) };
        public void Dispatch(T a, U b)
        {
            foreach (var l in m_Listeners.ToArray()) l(a, b);
            Dispatch(new object[] { a, b });
        }
    }

    public class Signal<T, U, V> : BaseSignal
    {
        readonly List<Action<T, U, V>> m_Listeners = new List<Action<T, U, V>>();
        public void AddListener(Action<T, U, V> callback) => Add(m_Listeners, callback);
        public void RemoveListener(Action<T, U, V> callback) => m_Listeners.Remove(callback);
        public void RemoveAllListeners() => m_Listeners.Clear();
        public override List<Type> GetTypes() => new List<Type> { typeof(T), typeof(U), typeof(V) };
        public void Dispatch(T a, U b, V c)
        {
            foreach (var l in m_Listeners.ToArray()) l(a, b, c);
            Dispatch(new object[] { a, b, c });
        }
    }
}
