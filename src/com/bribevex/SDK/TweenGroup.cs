/*
 * Plays, reverses or stops, as one group, every Tween component on this node and its descendants,
 * inactive ones included. It reports the group's duration as the longest of their TotalTime
 * values. The components are looked up again on each call.
 */
using System;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 表现组：把自身及子节点上的 Tween 组件作为一组一起正放、倒放或停止，按 UiActorGroupType 归入界面的表现分组
    /// </summary>
    public class TweenGroup : MonoBehaviour
    {
        /// <summary>
        /// 所属的表现分组
        /// </summary>
        public UIActorGroupType UiActorGroupType = UIActorGroupType.Default;

        /// <summary>
        /// 整组播放一遍需要的时间（组内最长的一个），单位：秒
        /// </summary>
        public float TimeInSeconds
        {
            get
            {
                float time = 0;
                foreach (Tween tween in GetComponentsInChildren<Tween>(true))
                {
                    // Example: members lasting 0.3 and 1.2 seconds give 1.2; a group with no
                    // members gives 0.
                    time = Math.Max(time, tween.TotalTime);
                }

                return time;
            }
        }

        /// <summary>
        /// 播放整组；isReverse 为 true 时倒放
        /// </summary>
        public void Play(bool isReverse)
        {
            foreach (Tween tween in GetComponentsInChildren<Tween>(true))
            {
                if (isReverse)
                {
                    tween.PerformReverseActing();
                }
                else
                {
                    tween.PerformActing();
                }
            }
        }

        /// <summary>
        /// 停止整组
        /// </summary>
        public void StopPlay()
        {
            foreach (Tween tween in GetComponentsInChildren<Tween>(true))
            {
                tween.KillActing();
            }
        }
    }
}
