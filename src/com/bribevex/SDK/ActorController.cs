/*
 * Wraps one pooled model instance for an actor. The constructor only records the prefab path and
 * parent and takes a Guid; InstantiateAsync later spawns the instance from the pool for that path,
 * keeps the pool so Destroy can hand the instance back, and calls OnInstantiated for subclasses.
 * Destroy may run before, during or after spawning, and _isDestroyed makes later Destroy and
 * InstantiateAsync calls return at once.
 */
using System.Collections;
using com.bribevex.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 演员控制基类：从对象池按预设路径取出模型实例挂到父节点下，销毁时回收进对象池
    /// </summary>
    public abstract class ActorController : IActorController
    {
        private readonly string _prefabResourcePath;

        private readonly Transform _parent;

        private PrefabPool _prefabPool;

        private bool _isDestroyed;

        public long Guid { get; private set; }

        /// <summary>
        /// 模型实例，实例化之前为 null
        /// </summary>
        public GameObject GameObject { get; private set; }

        public Transform Transform
        {
            get { return null == GameObject ? null : GameObject.transform; }
        }

        protected ActorController(string prefabResourcePath, Transform parent)
        {
            _prefabResourcePath = prefabResourcePath;
            _parent = parent;
            Guid = ManagerMediator.GuidGenerator.GenerateGUID(ObjectType.Actor);
        }

        public IEnumerator InstantiateAsync(bool isActive, PrefabPoolManager prefabPoolManager, PrefabPoolManager.PrefabPriority priority)
        {
            if (_isDestroyed || null != GameObject)
            {
                yield break;
            }

            if (string.IsNullOrEmpty(_prefabResourcePath) || null == prefabPoolManager)
            {
                LogManager.LogError("演员没有预设路径或对象池:", _prefabResourcePath);
                yield break;
            }

            PrefabPool prefabPool = prefabPoolManager.NewPrefabPool(_prefabResourcePath);
            GameObject spawned = null;
            // The pool reports the instance through the callback; spawned stays null if it never
            // delivers one.
            yield return prefabPool.SpawnAsync(isActive, _parent, go => spawned = go, priority);
            if (null == spawned)
            {
                LogManager.LogError("无法从对象池取出演员:", _prefabResourcePath);
                yield break;
            }

            // Destroy may have run while waiting for the spawn; the fresh instance is then handed
            // straight back to the pool instead of being kept.
            if (_isDestroyed)
            {
                prefabPool.Despawn(spawned);
                yield break;
            }

            _prefabPool = prefabPool;
            GameObject = spawned;
            OnInstantiated();
        }

        /// <summary>
        /// 开关重力：桩的刚体没有 useGravity，关重力时让刚体不受物理驱动（isKinematic）
        /// </summary>
        public void EnableGravity(bool isEnable)
        {
            if (null == GameObject)
            {
                return;
            }

            // The true argument includes inactive children, and the search also covers the root
            // object itself.
            foreach (Rigidbody body in GameObject.GetComponentsInChildren<Rigidbody>(true))
            {
                body.isKinematic = !isEnable;
            }
        }

        public virtual void Destroy()
        {
            if (_isDestroyed)
            {
                return;
            }

            // Returns the instance to the pool it came from, otherwise destroys it; either way the
            // actor keeps no reference afterwards.
            _isDestroyed = true;
            if (null != GameObject)
            {
                if (null != _prefabPool)
                {
                    _prefabPool.Despawn(GameObject);
                }
                else
                {
                    Object.Destroy(GameObject);
                }
            }

            GameObject = null;
            _prefabPool = null;
        }

        /// <summary>
        /// 模型实例取出之后
        /// </summary>
        protected virtual void OnInstantiated()
        {
        }
    }
}
