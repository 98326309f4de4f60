// Stand-in for UnityEngine.MonoBehaviour, coroutines and yield instructions (Coroutine, WaitForSeconds, WaitForEndOfFrame, WaitUntil, AsyncOperation, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal readonly List<PlayerLoop.Timer> m_Invokes = new List<PlayerLoop.Timer>();

        /// <summary>
        /// The coroutine is started whether or not the game object is active, whereas Unity refuses
        /// to start a coroutine on an inactive game object and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            var co = new Coroutine(this, routine);
            m_Coroutines.Add(co);
            co.Step();
            return co;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Callbacks.Find(GetType(), methodName);
            var r = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            var co = StartCoroutine(r);
            co.m_Name = methodName;
            return co;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.m_Done = true; m_Coroutines.Remove(routine); } }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in m_Coroutines.Where(c => c.m_Root == routine).ToArray()) StopCoroutine(c); }
        public void StopCoroutine(string methodName) { foreach (var c in m_Coroutines.Where(c => c.m_Name == methodName).ToArray()) StopCoroutine(c); }
        public void StopAllCoroutines() { foreach (var c in m_Coroutines.ToArray()) StopCoroutine(c); }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            var timer = PlayerLoop.After(time, null, repeatRate);
            timer.Owner = this; timer.Name = methodName;
            // A repeating call is skipped while the behaviour is disabled, though its timer stays
            // scheduled, whereas Unity keeps calling Invoke and InvokeRepeating methods on a
            // disabled behaviour.
            timer.Action = () => { if (isActiveAndEnabled || repeatRate < 0) Callbacks.Call(this, methodName); };
            m_Invokes.Add(timer);
        }
        public void CancelInvoke() { foreach (var t in m_Invokes) t.Cancelled = true; m_Invokes.Clear(); }
        public void CancelInvoke(string methodName) { foreach (var t in m_Invokes.Where(t => t.Name == methodName).ToArray()) { t.Cancelled = true; m_Invokes.Remove(t); } }
        public bool IsInvoking(string methodName) => m_Invokes.Any(t => t.Name == methodName && !t.Cancelled && !t.Done);
        public bool IsInvoking() => m_Invokes.Any(t => !t.Cancelled && !t.Done);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    /// <summary>A running coroutine: a stack of enumerators stepped by the player loop.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Waiting;
        internal bool m_Done;
        internal string m_Name;
        internal int m_Frame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Root = routine; m_Stack.Push(routine); }

        internal bool IsWaitingFor(Type kind) => m_Waiting != null && kind.IsInstanceOfType(m_Waiting);

        internal bool Ready()
        {
            switch (m_Waiting)
            {
                case null: return true;
                case WaitForSeconds w: return Time.time >= w.m_Until;
                case WaitForSecondsRealtime r: return Time.realtimeSinceStartup >= r.m_Until;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case Coroutine co: return co.m_Done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        /// <summary>Runs the coroutine to its next yield.</summary>
        internal void Step()
        {
            m_Waiting = null;
            m_Frame = Time.frameCount;
            while (!m_Done && m_Stack.Count > 0)
            {
                var top = m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(); return; }
                if (m_Done) return;
                if (!moved) { m_Stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { m_Stack.Push(nested); continue; }
                if (y is WaitForSeconds w) w.m_Until = Time.time + w.m_Seconds;
                if (y is WaitForSecondsRealtime r) r.m_Until = Time.realtimeSinceStartup + r.m_Seconds;
                m_Waiting = y;
                if (y is AsyncOperation op && op.isDone) { m_Waiting = null; }
                return;
            }
            Finish();
        }

        void Finish() { m_Done = true; m_Owner?.m_Coroutines.Remove(this); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds; internal float m_Until;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal readonly float m_Seconds; internal float m_Until;
        public WaitForSecondsRealtime(float time) { m_Seconds = time; m_Until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < m_Until;
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> m_IsDone = () => true;
        internal float m_Progress;
        /// <summary>
        /// A plain event: a handler added after the operation has completed is not called at once,
        /// whereas Unity calls a handler registered after completion synchronously.
        /// </summary>
        public event Action<AsyncOperation> completed;
        public bool isDone => m_IsDone();
        public float progress => isDone ? 1f : m_Progress;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        internal void InvokeCompleted() => completed?.Invoke(this);
    }
}
