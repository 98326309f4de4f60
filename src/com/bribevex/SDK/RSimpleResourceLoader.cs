/*
 * Loads one asset of type TAsset from Resources and hands it to callers through a loader shared
 * per path. Load gets or creates the loader and attaches a typed callback. It then either starts
 * the load or, when a synchronous caller hits an existing loader, forces that loader to finish.
 * DoLoad runs the overridable LoadAsset and passes the result, null on failure, to OnFinish.
 * OnDispose unloads the asset unless it is a GameObject or Component.
 */
using System;
using com.bribevex.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 单个资源的加载器基类：通过 Resources.Load 按类型加载，同一路径共用一个加载器
    /// </summary>
    public abstract class RSimpleResourceLoader<TLoader, TAsset> : AbstractResourceLoader
        where TLoader : RSimpleResourceLoader<TLoader, TAsset>, new()
        where TAsset : Object
    {
        /// <summary>
        /// 加载资源，完成后回调（是否成功，资源）；isAsync 为 false 时当场完成并回调
        /// </summary>
        public static TLoader Load(string path, Action<bool, TAsset> callback = null, bool isAsync = false)
        {
            bool isNew;
            TLoader loader = AutoNew<TLoader>(path, out isNew);
            if (null != callback)
            {
                loader.AddCallback((isOk, resultObject) =>
                {
                    // The callback reports success only when the base load succeeded and the
                    // result really is a TAsset; a result of another type arrives as false with
                    // null.
                    TAsset asset = resultObject as TAsset;
                    callback(isOk && null != asset, asset);
                });
            }

            // Only a freshly created loader starts loading. An existing one is already loading or
            // done, so a synchronous caller just forces any pending load to finish, and the
            // callback has run by the time Load returns.
            if (isNew)
            {
                loader.StartLoad(isAsync);
            }
            else if (!isAsync)
            {
                loader.CompleteNowIfPending();
            }

            return loader;
        }

        protected override void DoLoad()
        {
            Object asset = LoadAsset(ResourcePath);
            if (null == asset)
            {
                LogManager.LogError("资源加载失败:", ResourcePath);
            }

            // OnFinish is called even with null so that waiting callbacks still receive a failure.
            OnFinish(asset);
        }

        /// <summary>
        /// 从 Resources 加载资源
        /// </summary>
        protected virtual Object LoadAsset(string resourcePath)
        {
            return Resources.Load(resourcePath, typeof(TAsset));
        }

        protected override void OnDispose()
        {
            Object resultObject = ResultObject;
            // Resources.UnloadAsset does not accept GameObjects or Components, so prefab-type
            // results are left alone.
            if (null == resultObject || resultObject is GameObject || resultObject is Component)
            {
                return;
            }

            Resources.UnloadAsset(resultObject);
        }
    }
}
