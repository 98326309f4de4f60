/*
 * Holds scene effects under a lazily created root that survives scene loads, plus a global
 * IsShowEffect switch that Play reads on each call. Preloading goes to the PrefabPoolManager
 * passed to the constructor, which other code may share. Clear destroys only what sits under this
 * root, so instances parked in that manager's pools are untouched.
 */
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 场景特效管理器：特效挂在常驻的特效根节点下，可整体开关显示；预加载走对象池
    /// </summary>
    public class EffectManager
    {
        private readonly PrefabPoolManager _prefabPoolManager;

        private Transform _rootTransform;

        /// <summary>
        /// 是否显示特效
        /// </summary>
        public bool IsShowEffect = true;

        public EffectManager(PrefabPoolManager prefabPoolManager)
        {
            _prefabPoolManager = prefabPoolManager;
        }

        /// <summary>
        /// 特效根节点
        /// </summary>
        public Transform RootTransform
        {
            get
            {
                if (null == _rootTransform)
                {
                    var rootGameObject = new GameObject("EffectRoot");
                    Object.DontDestroyOnLoad(rootGameObject);
                    _rootTransform = rootGameObject.transform;
                }

                return _rootTransform;
            }
        }

        /// <summary>
        /// 预加载特效预设到对象池
        /// </summary>
        public IEnumerator PreloadAsync(string resourcePath)
        {
            yield return _prefabPoolManager.PreloadAsync(resourcePath);
        }

        /// <summary>
        /// 播放特效：显示特效时激活并播放其中的粒子，否则隐藏
        /// </summary>
        public void Play(GameObject effect)
        {
            if (null == effect)
            {
                return;
            }

            // With effects off, the object is hidden rather than ignored, so an effect spawned
            // active still disappears.
            if (!IsShowEffect)
            {
                effect.SetActive(false);
                return;
            }

            effect.SetActive(true);
            // Every ParticleSystem in the subtree, inactive ones included, gets Play, so a pooled
            // effect that stopped earlier starts again.
            foreach (ParticleSystem particleSystem in effect.GetComponentsInChildren<ParticleSystem>(true))
            {
                particleSystem.Play();
            }
        }

        /// <summary>
        /// 销毁特效根节点下的全部特效
        /// </summary>
        public void Clear()
        {
            if (null == _rootTransform)
            {
                return;
            }

            for (int i = _rootTransform.childCount - 1; i >= 0; --i)
            {
                Object.Destroy(_rootTransform.GetChild(i).gameObject);
            }
        }
    }
}
