// Stand-in for DOTween (DG.Tweening): tweens, sequences and eases that advance with the player loop's time and end with their callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InQuint, OutQuint, InBack, OutBack }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd, FastBeyond = FastBeyond360 }

    public abstract class Tween
    {
        internal float m_Duration, m_Delay, m_Elapsed, m_DelayElapsed;
        internal int m_Loops = 1, m_CompletedLoops;
        /// <summary>
        /// Incremental behaves as Restart in this stub, whereas DOTween adds the change again on
        /// each loop.
        /// </summary>
        internal LoopType m_LoopType = LoopType.Restart;
        internal Ease m_Ease = Ease.OutQuad;
        internal bool m_Playing = true, m_AutoKill = true, m_Killed, m_Started, m_Complete, m_InSequence, m_Backwards;
        internal object m_Target;
        internal TweenCallback m_OnComplete, m_OnUpdate, m_OnStart, m_OnKill, m_OnStepComplete;
        public object target => m_Target;

        internal virtual void Init() { }
        internal virtual void OnNewLoop() { }
        /// <summary>Applies the tween at the given time within one loop (0..duration).</summary>
        internal abstract void Apply(float time, bool yoyoBack);

        internal float Length => m_Duration * (m_Loops < 0 ? 1 : Math.Max(1, m_Loops));

        /// <summary>Applies the tween at a time across its loops (as a sequence drives its children).</summary>
        internal void ApplyTotal(float time)
        {
            if (m_Duration <= 0) { Apply(0, false); return; }
            int loop = Math.Min((int)(time / m_Duration), (m_Loops < 0 ? 1 : Math.Max(1, m_Loops)) - 1);
            Apply(time - loop * m_Duration, m_LoopType == LoopType.Yoyo && loop % 2 == 1);
        }

        internal bool TargetGone => m_Target is UnityEngine.Object o && o == null;

        /// <summary>Advances by dt; returns true while it is alive.</summary>
        internal bool Advance(float dt)
        {
            if (m_Killed) return false;
            if (TargetGone) { Kill(false); return false; }
            if (!m_Playing || m_Complete) return true;
            if (m_DelayElapsed < m_Delay) { m_DelayElapsed += dt; if (m_DelayElapsed < m_Delay) return true; dt = m_DelayElapsed - m_Delay; }
            if (!m_Started) { m_Started = true; Init(); m_OnStart?.Invoke(); }
            m_Elapsed += dt;
            while (true)
            {
                bool back = m_LoopType == LoopType.Yoyo && m_CompletedLoops % 2 == 1;
                if (m_Elapsed < m_Duration)
                {
                    Apply(m_Elapsed, back);
                    m_OnUpdate?.Invoke();
                    return true;
                }
                Apply(m_Duration, back);
                m_OnUpdate?.Invoke();
                m_CompletedLoops++;
                m_OnStepComplete?.Invoke();
                if (m_Loops >= 0 && m_CompletedLoops >= m_Loops)
                {
                    m_Complete = true;
                    m_OnComplete?.Invoke();
                    if (m_AutoKill && !m_InSequence) Kill(false);
                    return !m_Killed;
                }
                m_Elapsed -= m_Duration;
                OnNewLoop();
                if (m_Duration <= 0) return true;
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (-2 * t + 2) * (-2 * t + 2) / 2;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: return 1 - Mathf.Pow(1 - t, 5);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        internal void Kill(bool complete)
        {
            if (m_Killed) return;
            if (complete && !m_Complete) Complete();
            m_Killed = true;
            m_OnKill?.Invoke();
        }

        internal void Complete()
        {
            if (m_Killed || m_Complete) return;
            if (!m_Started) { m_Started = true; Init(); }
            bool back = m_LoopType == LoopType.Yoyo && m_Loops > 0 && m_Loops % 2 == 0;
            Apply(back ? 0 : m_Duration, false);
            m_Complete = true;
            m_OnComplete?.Invoke();
            if (m_AutoKill && !m_InSequence) Kill(false);
        }

        internal void Restart()
        {
            m_Elapsed = 0; m_DelayElapsed = 0; m_CompletedLoops = 0; m_Complete = false; m_Playing = true;
            if (m_Started) Apply(0, false);
        }
    }

    public class Tweener : Tween
    {
        readonly Action m_Capture;
        readonly Action<float> m_Set;

        internal Tweener(float duration, Action capture, Action<float> set)
        {
            m_Duration = duration; m_Capture = capture; m_Set = set;
            DOTween.Add(this);
        }

        internal override void Init() => m_Capture?.Invoke();

        internal override void Apply(float time, bool yoyoBack)
        {
            float t = m_Duration <= 0 ? 1 : Mathf.Clamp01(time / m_Duration);
            if (yoyoBack) t = 1 - t;
            m_Set(Evaluate(m_Ease, t));
        }

        internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp, object target)
        {
            T from = default;
            var tw = new Tweener(duration, () => from = getter(), t => setter(lerp(from, end, t)));
            tw.m_Target = target;
            return tw;
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> m_Items = new List<(float, Tween)>();
        readonly List<(float at, TweenCallback cb)> m_Callbacks = new List<(float, TweenCallback)>();
        float m_LastAppendAt, m_Position;

        internal Sequence() { m_Ease = Ease.Linear; DOTween.Add(this); }

        void Add(float at, Tween t)
        {
            DOTween.Remove(t);
            t.m_InSequence = true;
            t.m_Playing = true;
            m_Items.Add((at, t));
            m_Duration = Math.Max(m_Duration, at + t.m_Delay + t.Length);
        }

        public Sequence Append(Tween t) { m_LastAppendAt = m_Duration; Add(m_Duration, t); return this; }
        public Sequence Join(Tween t) { Add(m_LastAppendAt, t); return this; }
        public Sequence Insert(float atPosition, Tween t) { Add(atPosition, t); return this; }
        public Sequence AppendInterval(float interval) { m_Duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback callback) { m_Callbacks.Add((m_Duration, callback)); return this; }
        public Sequence InsertCallback(float atPosition, TweenCallback callback) { m_Callbacks.Add((atPosition, callback)); return this; }

        readonly HashSet<int> m_Fired = new HashSet<int>();

        internal override void Init() { m_Position = 0; m_Fired.Clear(); }
        internal override void OnNewLoop() { if (m_LoopType == LoopType.Restart) Init(); }

        /// <summary>
        /// The sequence's own m_Ease is never evaluated, so SetEase on a Sequence has no effect
        /// here, whereas DOTween eases the whole timeline.
        /// </summary>
        internal override void Apply(float time, bool yoyoBack)
        {
            float p = yoyoBack ? m_Duration - time : time;
            bool forward = p >= m_Position;
            foreach (var (at, t) in forward ? m_Items : Reversed())
            {
                float local = p - at - t.m_Delay;
                if (forward ? local < 0 : !t.m_Started) continue;
                if (!t.m_Started) { t.m_Started = true; t.Init(); t.m_OnStart?.Invoke(); }
                float clamped = Mathf.Clamp(local, 0, t.Length);
                t.ApplyTotal(clamped);
                if (local >= t.Length && !t.m_Complete && p > m_Position) { t.m_Complete = true; t.m_OnComplete?.Invoke(); }
            }
            for (int i = 0; i < m_Callbacks.Count; i++)
                if (!yoyoBack && m_Callbacks[i].at <= p && m_Fired.Add(i)) m_Callbacks[i].cb?.Invoke();
            m_Position = p;
            if (p <= 0) foreach (var (_, t) in m_Items) t.m_Complete = false;
        }

        List<(float, Tween)> Reversed() { var r = new List<(float, Tween)>(m_Items); r.Reverse(); return r; }
    }
}
