// Stand-in for DOTween's manager and its fluent settings (DG.Tweening.DOTween, TweenSettingsExtensions, TweenExtensions): the tweens advance in a player-loop component.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();
        static DOTweenComponent s_Runner;

        sealed class DOTweenComponent : MonoBehaviour
        {
            void Update() => DOTween.Update(Time.deltaTime);
        }

        internal static void Add(Tween t)
        {
            if (s_Runner == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<DOTweenComponent>();
                s_Tweens.Clear();
            }
            s_Tweens.Add(t);
        }

        internal static void Remove(Tween t) => s_Tweens.Remove(t);

        static void Update(float dt)
        {
            foreach (var t in s_Tweens.ToArray())
                if (!t.Advance(dt)) s_Tweens.Remove(t);
        }

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Tweener.Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, null);

        /// <summary>
        /// Matches tweens only by target, since tweens here have no id; DOTween also kills tweens
        /// whose id, set with SetId, equals the argument.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in s_Tweens.ToArray())
                if (Equals(t.m_Target, targetOrId)) { t.Kill(complete); s_Tweens.Remove(t); n++; }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.m_Ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.m_Delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.m_Loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.m_LoopType = loopType; return t.SetLoops(loops); }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.m_AutoKill = autoKillOnCompletion; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.m_OnComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.m_OnUpdate = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.m_OnStart = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.m_OnKill = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.m_OnStepComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { t.m_Playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.m_Playing = false; return t; }
        public static void Kill(this Tween t, bool complete = false) { t.Kill(complete); DOTween.Remove(t); }
        public static void Complete(this Tween t) => t.Complete();
        public static void Restart(this Tween t, bool includeDelay = true) { t.Restart(); if (!includeDelay) t.m_DelayElapsed = t.m_Delay; }
        public static bool IsPlaying(this Tween t) => t.m_Playing && !t.m_Complete && !t.m_Killed;
        public static bool IsActive(this Tween t) => !t.m_Killed;
    }

    /// <summary>The DO… shortcuts on engine objects that the game calls.</summary>
    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

        /// <summary>
        /// snapping is ignored in this stub; in DOTween, true rounds the tweened values to whole
        /// numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Tweener.Make(() => target.position, v => target.position = v, endValue, duration, Lerp, target);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Tweener.Make(() => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp, target);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            Tweener.Make(() => target.localPosition.y, v => { var p = target.localPosition; p.y = v; target.localPosition = p; }, endValue, duration, (a, b, t) => a + (b - a) * t, target);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Tweener.Make(() => target.localScale, v => target.localScale = v, endValue, duration, Lerp, target);

        public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(Vector3.one * endValue, duration);

        /// <summary>
        /// Only Fast changes the path, taking the shorter turn on each axis. The other modes lerp
        /// to endValue as absolute angles, whereas DOTween's WorldAxisAdd and LocalAxisAdd add
        /// endValue to the current rotation.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = default, to = endValue;
            var tw = new Tweener(duration, () =>
            {
                from = target.eulerAngles;
                if (mode == RotateMode.Fast)
                    for (int i = 0; i < 3; i++)
                    {
                        float d = (to[i] - from[i]) % 360f;
                        if (d > 180f) d -= 360f; else if (d < -180f) d += 360f;
                        to[i] = from[i] + d;
                    }
            }, t => target.eulerAngles = Lerp(from, to, t));
            tw.m_Target = target;
            return tw;
        }

        public static Tweener DOFade(this UnityEngine.UI.Graphic target, float endValue, float duration) =>
            Tweener.Make(() => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration, (a, b, t) => a + (b - a) * t, target);

        /// <summary>
        /// mode is ignored and the angles are lerped as given, so Fast takes no shortest turn here,
        /// unlike DOTween.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Tweener.Make(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, Lerp, target);
    }
}
