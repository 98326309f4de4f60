/*
 * Loads a prefab through a shared PrefabAssetLoader and instantiates one copy under a chosen
 * parent. Load sets up the loader before StartLoad, DoLoad requests the prefab, and OnPrefabLoaded
 * instantiates the copy and reports it through OnFinish. OnDispose destroys the copy and releases
 * the prefab loader. IsDisposed is checked after each step because disposal can happen inside a
 * callback.
 */
using System;
using com.bribevex.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 预设实例加载器：加载预设并在父节点下实例化一份（InstanceAsset），
    /// 预设本身由共用的预设加载器持有；释放时销毁实例并放下预设
    /// </summary>
    public sealed class RInstancePrefabLoader : AbstractResourceLoader
    {
        /// <summary>
        /// 预设（模板）加载器，同一预设共用
        /// </summary>
        private sealed class PrefabAssetLoader : RSimpleResourceLoader<PrefabAssetLoader, GameObject>
        {
        }

        private PrefabAssetLoader _prefabLoader;

        private Transform _parent;

        private bool _isParentGiven;

        private bool _worldPositionStays;

        /// <summary>
        /// 实例化出来的对象
        /// </summary>
        public GameObject InstanceAsset { get; private set; }

        /// <summary>
        /// 加载预设并实例化到 parent 下；isSync 为 true 时当场完成（并回调），否则在之后的帧里完成；
        /// 回调参数为（是否成功，实例 GameObject）
        /// </summary>
        public static RInstancePrefabLoader Load(string path, bool isSync, Transform parent, Action<bool, Object> callback = null, bool worldPositionStays = false)
        {
            var loader = CreateNew<RInstancePrefabLoader>(path);
            loader._parent = parent;
            // ReferenceEquals ignores Unity's destroyed-object equality, so this records whether a
            // parent was passed at all, and a parent destroyed later can be told apart from no
            // parent.
            loader._isParentGiven = !ReferenceEquals(null, parent);
            loader._worldPositionStays = worldPositionStays;
            loader.AddCallback(callback);
            // The callback and parent are set before StartLoad because a synchronous load can
            // finish inside this call.
            loader.StartLoad(!isSync);
            return loader;
        }

        protected override void DoLoad()
        {
            // 异步时已在之后的帧里，预设当场加载即可
            _prefabLoader = PrefabAssetLoader.Load(ResourcePath, OnPrefabLoaded, false);
            if (IsDisposed)
            {
                // 回调里已释放了本加载器
                Release(ref _prefabLoader);
            }
        }

        private void OnPrefabLoaded(bool isOk, GameObject prefab)
        {
            if (IsDisposed)
            {
                return;
            }

            if (!isOk || null == prefab)
            {
                OnFinish(null);
                return;
            }

            // If a parent was passed but destroyed during loading, the load fails instead of
            // placing the copy at the scene root.
            if (_isParentGiven && null == _parent)
            {
                LogManager.LogError("实例化时父节点已销毁:", ResourcePath);
                OnFinish(null);
                return;
            }

            GameObject instance = Object.Instantiate(prefab, _parent, _worldPositionStays);
            // Renaming drops the (Clone) suffix that Unity adds.
            instance.name = prefab.name;
            InstanceAsset = instance;
            OnFinish(instance);
        }

        protected override void OnDispose()
        {
            if (null != InstanceAsset)
            {
                Object.Destroy(InstanceAsset);
            }

            InstanceAsset = null;
            _parent = null;
            // Releases this loader's hold on the shared prefab loader.
            Release(ref _prefabLoader);
        }
    }
}
