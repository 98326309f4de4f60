using System;
using DG.Tweening;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 补间组件的参数：时长、起止值、循环方式与次数、缓动类型
    /// </summary>
    [Serializable]
    public class TweenData
    {
        /// <summary>
        /// 单次播放时长，单位：秒
        /// </summary>
        public float Time = 0.3f;

        /// <summary>
        /// 起始值，按 ActingType 取用其分量
        /// </summary>
        public Vector4 From;

        /// <summary>
        /// 结束值，按 ActingType 取用其分量
        /// </summary>
        public Vector4 To;

        /// <summary>
        /// 循环方式
        /// </summary>
        public LoopType LoopType = LoopType.Restart;

        /// <summary>
        /// 播放次数，-1 为无限循环
        /// </summary>
        public int Loops = 1;

        /// <summary>
        /// 缓动类型
        /// </summary>
        public Ease DoTweenType = Ease.Linear;
    }
}
