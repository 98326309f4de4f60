using System;
using DG.Tweening;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// TweenBase 表现的扩展方法写法
    /// </summary>
    public static class TweenBaseExtensions
    {
        /// <summary>
        /// 把物体从 from 移到 to（世界坐标），delay 秒后开始，结束时回调
        /// </summary>
        public static Tweener DoPositionActing(this GameObject gameObject, Vector3 from, Vector3 to, float time, Ease ease, float delay, Action onComplete)
        {
            return TweenBase.DoPositionActing(gameObject, from, to, time, ease, delay, onComplete);
        }
    }
}
