// Stand-in for Unity's animation (Animation, Animator, AnimationCurve, Keyframe): nothing is animated; the components hold what was last played, and a curve evaluates its keys as Unity does.
using System;

namespace UnityEngine
{
    /// <summary>The legacy animation component: holds the clip that is playing until it is stopped (no clip runs out by itself).</summary>
    public sealed class Animation : Behaviour
    {
        [SerializeField] AnimationClip m_Animation;
        string m_Playing;

        public bool isPlaying => m_Playing != null;
        public bool IsPlaying(string name) => m_Playing != null && m_Playing == name;

        /// <summary>Plays the default clip; false when there is none, as in Unity.</summary>
        public bool Play()
        {
            if (m_Animation == null) return false;
            m_Playing = m_Animation.name;
            return true;
        }
        public bool Play(string animation)
        {
            m_Playing = animation;
            return true;
        }
        public void Stop() => m_Playing = null;
    }

    /// <summary>The animator: holds the state that was last played (nothing advances it).</summary>
    public class Animator : Behaviour
    {
        internal string m_State;
        internal int m_Layer;
        internal float m_NormalizedTime;

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_State = stateName;
            m_Layer = layer;
            m_NormalizedTime = normalizedTime;
        }
    }

    [Serializable]
    public struct Keyframe
    {
        [SerializeField] float m_Time, m_Value, m_InTangent, m_OutTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            m_Time = time; m_Value = value; m_InTangent = inTangent; m_OutTangent = outTangent;
        }
        public float time { get => m_Time; set => m_Time = value; }
        public float value { get => m_Value; set => m_Value = value; }
        public float inTangent { get => m_InTangent; set => m_InTangent = value; }
        public float outTangent { get => m_OutTangent; set => m_OutTangent = value; }
    }

    /// <summary>A curve over keys: cubic Hermite between neighbouring keys with their tangents, held at the end values outside them (Unity's default clamp).</summary>
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] Keyframe[] m_Curve = new Keyframe[0];

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys)
        {
            m_Curve = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
            Array.Sort(m_Curve, (a, b) => a.time.CompareTo(b.time));
        }

        public Keyframe[] keys
        {
            get => (Keyframe[])m_Curve.Clone();
            set
            {
                m_Curve = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(m_Curve, (a, b) => a.time.CompareTo(b.time));
            }
        }

        public float Evaluate(float time)
        {
            var k = m_Curve;
            if (k.Length == 0) return 0f;
            if (time <= k[0].time) return k[0].value;
            if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
            int i = 1;
            while (k[i].time < time) i++;
            Keyframe a = k[i - 1], b = k[i];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            float h00 = 2 * t3 - 3 * t2 + 1, h10 = t3 - 2 * t2 + t, h01 = -2 * t3 + 3 * t2, h11 = t3 - t2;
            return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
        }
    }
}
