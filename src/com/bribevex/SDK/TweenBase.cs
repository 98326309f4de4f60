/*
 * Drives one property of its own object with a DOTween tween: local position, scale, local
 * rotation or alpha. Perform kills any running tween, snaps the property to the start value
 * through Apply, then builds the tween through CreateTweener with the ease and loops from
 * TweenData. The current tween is kept in _tweener, which KillActing, OnDestroy and a new Perform
 * all clear. OnStop fires only when a tween that is still current completes. A static helper also
 * moves any GameObject in world space.
 */
using System;
using com.bribevex.Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 补间表现组件基类：按 ActingType 和 TweenData 用 DOTween 把自身从 From 变到 To（位置、缩放、旋转、透明度），
    /// 可正放（PerformActing）或倒放（PerformReverseActing），自然播放完毕时触发 OnStop
    /// </summary>
    public abstract class TweenBase : MonoBehaviour
    {
        /// <summary>
        /// Set once InitDoTween has run, so later calls return at once.
        /// </summary>
        private static bool s_IsDoTweenInited;

        /// <summary>
        /// 表现类型
        /// </summary>
        public ActingType ActingType = ActingType.Position;

        /// <summary>
        /// 表现参数
        /// </summary>
        public TweenData TweenData = new TweenData();

        /// <summary>
        /// 播放完毕的事件（被 KillActing 中止时不触发）
        /// </summary>
        public UnityEvent OnStop = new UnityEvent();

        private Tweener _tweener;

        /// <summary>
        /// 播放一遍的总时长，单位：秒；无限循环时为单次时长
        /// </summary>
        public float TotalTime
        {
            get
            {
                float time = Math.Max(0, TweenData.Time);
                // Example: Time 0.5 with Loops 3 gives 1.5. Loops 0 counts as one pass, giving
                // 0.5. Loops -1, which loops forever, gives 0.5. A negative Time counts as 0.
                return TweenData.Loops < 0 ? time : time * Math.Max(1, TweenData.Loops);
            }
        }

        /// <summary>
        /// 初始化 DOTween：让它的驱动对象在 UI 启动时就建好，只做一次
        /// </summary>
        public static void InitDoTween()
        {
            if (s_IsDoTweenInited)
            {
                return;
            }

            s_IsDoTweenInited = true;
            // Creating a tween makes DOTween set itself up; the empty sequence is killed straight
            // away so that nothing stays running.
            DOTween.Sequence().Kill();
        }

        /// <summary>
        /// 把物体从 from 移到 to（世界坐标），delay 秒后开始，结束时回调
        /// </summary>
        public static Tweener DoPositionActing(GameObject gameObject, Vector3 from, Vector3 to, float time, Ease ease, float delay, Action onComplete)
        {
            if (null == gameObject)
            {
                return null;
            }

            Transform target = gameObject.transform;
            // The object jumps to from at once, even when delay postpones the movement.
            target.position = from;
            Tweener tweener = target.DOMove(to, Math.Max(0, time)).SetEase(ease).SetDelay(Math.Max(0, delay));
            if (null != onComplete)
            {
                tweener.OnComplete(() => onComplete());
            }

            return tweener;
        }

        /// <summary>
        /// 从 From 播放到 To
        /// </summary>
        public void PerformActing()
        {
            Perform(TweenData.From, TweenData.To);
        }

        /// <summary>
        /// 从 To 倒放回 From
        /// </summary>
        public void PerformReverseActing()
        {
            Perform(TweenData.To, TweenData.From);
        }

        /// <summary>
        /// 中止播放，停在当前状态，不触发 OnStop
        /// </summary>
        public void KillActing()
        {
            if (null == _tweener)
            {
                return;
            }

            // Killing without completing does not run DOTween's OnComplete, so OnStop stays
            // silent.
            Tweener tweener = _tweener;
            _tweener = null;
            tweener.Kill();
        }

        protected virtual void OnDestroy()
        {
            KillActing();
        }

        private void Perform(Vector4 from, Vector4 to)
        {
            KillActing();
            // If Apply finds nothing to act on, no tween is started and _tweener stays null.
            if (!Apply(from))
            {
                return;
            }

            Tweener tweener = CreateTweener(to, Math.Max(0, TweenData.Time));
            if (null == tweener)
            {
                return;
            }

            _tweener = tweener;
            // With infinite loops (-1) DOTween never completes the tween, so OnStop does not fire.
            tweener.SetEase(TweenData.DoTweenType)
                .SetLoops(TweenData.Loops, TweenData.LoopType)
                .OnComplete(() =>
                {
                    // A tween that has since been replaced or killed is no longer current, so its
                    // completion is ignored.
                    if (_tweener != tweener)
                    {
                        return;
                    }

                    _tweener = null;
                    if (null != OnStop)
                    {
                        OnStop.Invoke();
                    }
                });
        }

        /// <summary>
        /// 立即把表现设为 value；找不到可作用的对象时返回 false
        /// </summary>
        private bool Apply(Vector4 value)
        {
            switch (ActingType)
            {
                case ActingType.Position:
                    transform.localPosition = new Vector3(value.x, value.y, value.z);
                    return true;

                case ActingType.Scale:
                    // Scale takes only x and y from the value; z keeps the current scale.
                    transform.localScale = new Vector3(value.x, value.y, transform.localScale.z);
                    return true;

                case ActingType.Rotation:
                    transform.localEulerAngles = new Vector3(value.x, value.y, value.z);
                    return true;

                case ActingType.Alpha:
                {
                    // A CanvasGroup takes precedence over a Graphic when both exist.
                    CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
                    if (null != canvasGroup)
                    {
                        canvasGroup.alpha = value.x;
                        return true;
                    }

                    Graphic graphic = GetComponent<Graphic>();
                    if (null != graphic)
                    {
                        Color color = graphic.color;
                        color.a = value.x;
                        graphic.color = color;
                        return true;
                    }

                    LogManager.LogError("透明度表现找不到CanvasGroup或Graphic:", name);
                    return false;
                }
            }

            // Any other ActingType value ends here with false.
            LogManager.LogError("未知的表现类型:", ActingType, ", ", name);
            return false;
        }

        private Tweener CreateTweener(Vector4 to, float time)
        {
            switch (ActingType)
            {
                case ActingType.Position:
                    return transform.DOLocalMove(new Vector3(to.x, to.y, to.z), time);

                case ActingType.Scale:
                    return transform.DOScale(new Vector3(to.x, to.y, transform.localScale.z), time);

                case ActingType.Rotation:
                    return transform.DOLocalRotate(new Vector3(to.x, to.y, to.z), time);

                case ActingType.Alpha:
                {
                    CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
                    if (null != canvasGroup)
                    {
                        return DOTween.To(() => canvasGroup.alpha, alpha =>
                        {
                            // The setter skips the write once the CanvasGroup has been destroyed.
                            if (null != canvasGroup)
                            {
                                canvasGroup.alpha = alpha;
                            }
                        }, to.x, time);
                    }

                    // Apply has already returned false when neither component exists, so a Graphic
                    // is present here.
                    return GetComponent<Graphic>().DOFade(to.x, time);
                }
            }

            return null;
        }
    }
}
