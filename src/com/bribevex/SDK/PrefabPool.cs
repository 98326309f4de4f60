/*
 * Pools instances of one prefab loaded from Resources by path. SpawnAsync loads the prefab if
 * needed, then reuses a despawned instance or makes a new one and records it as spawned. Despawn
 * moves a recorded instance back under the pool root for reuse. Clear drops the prefab and forgets
 * the outstanding instances, so any that are despawned later get destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 单个预设的对象池：按资源路径加载预设，取用（Spawn）时优先复用回收的实例，回收（Despawn）时隐藏并挂回池节点
    /// </summary>
    public class PrefabPool
    {
        private readonly Transform _poolRoot;

        /// <summary>
        /// Despawned instances are reused last in, first out.
        /// </summary>
        private readonly Stack<GameObject> _despawnedObjects = new Stack<GameObject>();

        /// <summary>
        /// Records the instances handed out, so Despawn can tell this pool's own instances from
        /// others.
        /// </summary>
        private readonly HashSet<GameObject> _spawnedObjects = new HashSet<GameObject>();

        private GameObject _prefab;

        /// <summary>
        /// Set only during an asynchronous load, so concurrent LoadAsync calls wait for it instead
        /// of sending a second request.
        /// </summary>
        private bool _isLoading;

        /// <summary>
        /// 池名，即预设的资源路径
        /// </summary>
        public string Name { get; private set; }

        public PrefabPool(string name, Transform poolRoot)
        {
            Name = name;
            _poolRoot = poolRoot;
        }

        /// <summary>
        /// 加载预设；High 优先级当场加载，否则异步加载
        /// </summary>
        public IEnumerator LoadAsync(PrefabPoolManager.PrefabPriority priority = PrefabPoolManager.PrefabPriority.Normal)
        {
            // A caller arriving in the middle of a load checks once per frame, then finds _prefab
            // set, or tries the load again if that load failed.
            while (_isLoading)
            {
                yield return null;
            }

            if (null != _prefab)
            {
                yield break;
            }

            // High loads within this call, so the coroutine finishes without waiting a frame when
            // nothing else was loading.
            if (PrefabPoolManager.PrefabPriority.High == priority)
            {
                _prefab = Resources.Load<GameObject>(Name);
            }
            else
            {
                _isLoading = true;
                ResourceRequest request = Resources.LoadAsync<GameObject>(Name);
                yield return request;
                _isLoading = false;
                _prefab = request.asset as GameObject;
            }

            // A failed load leaves _prefab null, so the next call tries again; SpawnAsync then
            // passes null to its callback.
            if (null == _prefab)
            {
                LogManager.LogError("无法加载预设 ", Name);
            }
        }

        /// <summary>
        /// 预加载：加载预设并预先实例化一份放进池里
        /// </summary>
        public IEnumerator PreloadAsync(PrefabPoolManager.PrefabPriority priority = PrefabPoolManager.PrefabPriority.Normal)
        {
            GameObject spawned = null;
            yield return SpawnAsync(false, null, go => spawned = go, priority);
            if (null != spawned)
            {
                Despawn(spawned);
            }
        }

        /// <summary>
        /// 取出一个实例挂到 parent 下（null 为场景根），isActive 决定是否激活，通过 callback 返回（失败时为 null）
        /// </summary>
        public IEnumerator SpawnAsync(bool isActive, Transform parent, Action<GameObject> callback, PrefabPoolManager.PrefabPriority priority = PrefabPoolManager.PrefabPriority.Normal)
        {
            yield return LoadAsync(priority);

            GameObject spawned = null;
            if (null != _prefab)
            {
                // Instances destroyed while pooled compare equal to null, so they are popped and
                // thrown away until a live one turns up.
                while (_despawnedObjects.Count > 0 && null == spawned)
                {
                    spawned = _despawnedObjects.Pop();
                }

                if (null == spawned)
                {
                    spawned = Object.Instantiate(_prefab, parent, false);
                    spawned.name = _prefab.name;
                }
                else
                {
                    // worldPositionStays is false, as with Instantiate, so a reused instance keeps
                    // its local transform values relative to the new parent.
                    spawned.transform.SetParent(parent, false);
                }

                spawned.SetActive(isActive);
                _spawnedObjects.Add(spawned);
            }

            if (null != callback)
            {
                callback(spawned);
            }
        }

        /// <summary>
        /// 回收一个实例；不是本池取出的实例直接销毁
        /// </summary>
        public void Despawn(GameObject spawned)
        {
            if (null == spawned)
            {
                return;
            }

            // Objects not recorded as spawned, and every object when the pool root is gone, are
            // destroyed rather than pooled; a second Despawn of the same object also lands here,
            // because the first call already removed it from the set.
            if (!_spawnedObjects.Remove(spawned) || null == _poolRoot)
            {
                Object.Destroy(spawned);
                return;
            }

            spawned.SetActive(false);
            spawned.transform.SetParent(_poolRoot, false);
            _despawnedObjects.Push(spawned);
        }

        /// <summary>
        /// 销毁池里回收着的实例并放下预设；已取出的实例归使用者，不受影响
        /// </summary>
        public void Clear()
        {
            while (_despawnedObjects.Count > 0)
            {
                GameObject despawned = _despawnedObjects.Pop();
                if (null != despawned)
                {
                    Object.Destroy(despawned);
                }
            }

            // Forgetting spawned instances makes a later Despawn of one of them destroy it instead
            // of pooling it.
            _spawnedObjects.Clear();
            _prefab = null;
        }
    }
}
