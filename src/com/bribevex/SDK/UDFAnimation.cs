/*
 * Warms up a model's animations and effects by playing them briefly. PreloadAsync plays each given
 * animation, by the enum name of its id, on every Animation under the model for one frame, and
 * remembers which ids are done. PreloadEffectShowAsync activates and plays every particle system,
 * then plays the animations frame by frame. PreloadEffectHide stops the particles and deactivates
 * only those the show step activated. The Async methods are coroutines and have to be run by a
 * coroutine runner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 模型动作组件：动作按动作表（animation）的Id播放，动作名就是Id的枚举名
    /// 进战斗场景前预加载：把动作在模型的Animation上各播一次；动作特效（模型下的粒子）先显示播放一次，再隐藏恢复原样
    /// </summary>
    public class UDFAnimation : MonoBehaviour
    {
        /// <summary>
        /// Ids already preloaded by this component; an id passed twice, or again in a later call,
        /// is skipped.
        /// </summary>
        private readonly HashSet<AnimationId> _preloadedAnimationIds = new HashSet<AnimationId>();

        /// <summary>
        /// 预加载时显示出来的特效，隐藏时恢复
        /// </summary>
        private readonly List<GameObject> _shownEffects = new List<GameObject>();

        /// <summary>
        /// 预加载战斗用的全部动作
        /// </summary>
        public IEnumerator PreloadBattleAnimationsAsync()
        {
            // Covers every value of AnimationId; yielding the nested enumerator makes the running
            // coroutine wait until it ends.
            yield return PreloadAsync((AnimationId[])Enum.GetValues(typeof(AnimationId)));
        }

        /// <summary>
        /// 预加载动作：每个动作在模型的Animation上播一次再停下，每个动作一帧
        /// </summary>
        public IEnumerator PreloadAsync(AnimationId[] animationIds)
        {
            if (null == animationIds)
            {
                yield break;
            }

            // Inactive children are included.
            var animations = GetComponentsInChildren<Animation>(true);
            foreach (var animationId in animationIds)
            {
                if (!_preloadedAnimationIds.Add(animationId))
                {
                    continue;
                }

                foreach (var modelAnimation in animations)
                {
                    modelAnimation.Play(animationId.ToString());
                }
                // Each animation gets one frame before all of them are stopped.
                yield return null;

                foreach (var modelAnimation in animations)
                {
                    modelAnimation.Stop();
                }
            }
        }

        /// <summary>
        /// 预加载动作特效：显示并播放模型下的全部粒子特效，再把动作各播一次（动作事件里的特效随之加载）
        /// </summary>
        public IEnumerator PreloadEffectShowAsync(AnimationId[] animationIds)
        {
            foreach (var particle in GetComponentsInChildren<ParticleSystem>(true))
            {
                var effect = particle.gameObject;
                // Only objects that were inactive are recorded, so PreloadEffectHide leaves
                // effects that were already visible active.
                if (!effect.activeSelf)
                {
                    effect.SetActive(true);
                    _shownEffects.Add(effect);
                }
                particle.Play();
            }

            if (null == animationIds)
            {
                // With null ids the particles keep playing; only PreloadEffectHide stops them.
                yield break;
            }

            var animations = GetComponentsInChildren<Animation>(true);
            foreach (var animationId in animationIds)
            {
                foreach (var modelAnimation in animations)
                {
                    modelAnimation.Play(animationId.ToString());
                }
                // Unlike PreloadAsync, the animations are not stopped between ids, and ids already
                // preloaded are played again; all animations are stopped once, after the last id.
                yield return null;
            }

            foreach (var modelAnimation in animations)
            {
                modelAnimation.Stop();
            }
        }

        /// <summary>
        /// 停止预加载时播放的粒子特效，把显示出来的特效隐藏回去
        /// </summary>
        public void PreloadEffectHide()
        {
            foreach (var particle in GetComponentsInChildren<ParticleSystem>(true))
            {
                particle.Stop();
            }

            foreach (var effect in _shownEffects)
            {
                if (null != effect)
                {
                    effect.SetActive(false);
                }
            }
            _shownEffects.Clear();
        }
    }
}
