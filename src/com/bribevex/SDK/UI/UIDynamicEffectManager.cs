/*
 * Creates effects from the config and picks the layer canvas as parent when none is given. It
 * keeps a list of live effects, and each effect removes itself through the destroy callback passed
 * at construction. Clear destroys everything still listed.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 界面动态特效管理器：按 UIDynamicEffectConfig 打开特效（默认挂在配置的排序层画布下），记下打开着的特效，统一销毁
    /// </summary>
    public class UIDynamicEffectManager
    {
        private readonly List<UIDynamicEffectSuper> _openedEffects = new List<UIDynamicEffectSuper>();

        /// <summary>
        /// 打开特效，挂在配置的排序层画布下
        /// </summary>
        public UIDynamicEffectSuper Open(UIDynamicEffectName name)
        {
            return Open(name, null);
        }

        /// <summary>
        /// 打开特效，挂在 parent 下（null 时挂在配置的排序层画布下）
        /// </summary>
        public UIDynamicEffectSuper Open(UIDynamicEffectName name, Transform parent)
        {
            UIDynamicEffectConfig config = ManagerMediator.ConfigManager.UIDynamicEffectConfig;
            UIDynamicEffectConfig.UIDynamicEffectData data = null;
            if (null == config)
            {
                LogManager.LogError("没有界面动态特效配置");
            }
            else
            {
                data = config.Find(name);
            }

            if (null == parent && null != data)
            {
                Canvas canvas = Singleton<UIModel>.Instance.GetCanvas(data.SortingLayerType);
                parent = null == canvas ? null : canvas.transform;
            }

            // An effect is created and tracked even when its config is missing; it then has no
            // view, and its first Play hands the callback null and destroys it.
            var effect = new UIDynamicEffectSuper(name, data, parent, OnEffectDestroyed);
            _openedEffects.Add(effect);
            return effect;
        }

        /// <summary>
        /// 销毁一个特效
        /// </summary>
        public void Destroy(IUIDynamicEffectController effect)
        {
            if (null == effect)
            {
                return;
            }

            // Removal from the open list happens through the effect's own destroy callback, not
            // here.
            effect.Destroy();
        }

        /// <summary>
        /// 销毁全部打开着的特效
        /// </summary>
        public void Clear()
        {
            // Iterating over a copy is needed because each Destroy calls back OnEffectDestroyed,
            // which removes from _openedEffects and would otherwise change the list mid-loop.
            var effects = new List<UIDynamicEffectSuper>(_openedEffects);
            _openedEffects.Clear();
            foreach (UIDynamicEffectSuper effect in effects)
            {
                effect.Destroy();
            }
        }

        private void OnEffectDestroyed(UIDynamicEffectSuper effect)
        {
            _openedEffects.Remove(effect);
        }
    }
}
