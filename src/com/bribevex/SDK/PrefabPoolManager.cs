/*
 * Keeps one PrefabPool per resource path. All the pools park despawned instances under one shared
 * root that is inactive and survives scene loads. Pools are created on demand by NewPrefabPool or
 * PreloadAsync and removed, along with their parked instances, by the delete methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 对象池管理器：按资源路径管理一组 PrefabPool，回收的实例放在自己的常驻隐藏节点下
    /// </summary>
    public class PrefabPoolManager
    {
        /// <summary>
        /// 加载优先级
        /// </summary>
        public enum PrefabPriority
        {
            /// <summary>
            /// 普通：异步加载
            /// </summary>
            Normal = 0,

            /// <summary>
            /// 高：当场加载
            /// </summary>
            High = 1,
        }

        private readonly string _name;

        private Transform _rootTransform;

        /// <summary>
        /// 资源路径-对象池
        /// </summary>
        public readonly Dictionary<string, PrefabPool> Prefabs = new Dictionary<string, PrefabPool>();

        public PrefabPoolManager(string name)
        {
            _name = name;
        }

        /// <summary>
        /// 回收实例挂载的节点（隐藏、切场景不销毁）
        /// </summary>
        public Transform RootTransform
        {
            get
            {
                if (null == _rootTransform)
                {
                    var rootGameObject = new GameObject(_name);
                    Object.DontDestroyOnLoad(rootGameObject);
                    // Deactivating the root keeps everything parked under it from rendering or
                    // running Update.
                    rootGameObject.SetActive(false);
                    _rootTransform = rootGameObject.transform;
                }

                return _rootTransform;
            }
        }

        /// <summary>
        /// Returns null for a null or empty path, or when no pool exists for it; it never creates a
        /// pool.
        /// </summary>
        public PrefabPool GetPrefabPool(string resourcePath)
        {
            if (string.IsNullOrEmpty(resourcePath))
            {
                return null;
            }

            PrefabPool prefabPool;
            Prefabs.TryGetValue(resourcePath, out prefabPool);
            return prefabPool;
        }

        /// <summary>
        /// 新建（已有时取已有的）对象池
        /// </summary>
        public PrefabPool NewPrefabPool(string resourcePath)
        {
            PrefabPool prefabPool = GetPrefabPool(resourcePath);
            if (null != prefabPool)
            {
                return prefabPool;
            }

            // Every pool gets this manager's root, which is created here the first time it is
            // needed.
            prefabPool = new PrefabPool(resourcePath, RootTransform);
            Prefabs.Add(resourcePath, prefabPool);
            return prefabPool;
        }

        /// <summary>
        /// 建池并预加载一份实例
        /// </summary>
        public IEnumerator PreloadAsync(string resourcePath, PrefabPriority priority = PrefabPriority.Normal)
        {
            // An empty path finishes without creating a pool or waiting a frame.
            if (string.IsNullOrEmpty(resourcePath))
            {
                yield break;
            }

            // Running the pool's preload as a nested coroutine means this one finishes only after
            // the instance is parked.
            yield return NewPrefabPool(resourcePath).PreloadAsync(priority);
        }

        public void DeletePrefabPool(string resourcePath)
        {
            PrefabPool prefabPool = GetPrefabPool(resourcePath);
            if (null == prefabPool)
            {
                return;
            }

            // Clear destroys the parked instances; instances still in use are left to whoever
            // holds them.
            prefabPool.Clear();
            Prefabs.Remove(resourcePath);
        }

        public void DeleteAllPrefabPools()
        {
            foreach (PrefabPool prefabPool in Prefabs.Values)
            {
                prefabPool.Clear();
            }

            // Clearing after the loop avoids changing the dictionary while its values are being
            // enumerated.
            Prefabs.Clear();
        }
    }
}
