/*
 * Loaders are kept per loader type and extension-free path, so repeated requests for one asset
 * share one instance. AutoNew hands out that shared instance and counts references, while
 * CreateNew gives a private one. Subclasses load in DoLoad and report through OnFinish, which runs
 * the queued callbacks. Release lowers the count: a shared loader that reaches zero is parked in
 * UnUsesLoaders until DoGarbageCollect disposes it, and a private one is disposed at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 资源加载器基类：同一资源的加载器按路径共用并计引用，
    /// 引用归零后进入待回收列表（UnUsesLoaders），由 DoGarbageCollect 统一释放；
    /// 同步加载当场完成，异步加载在之后的帧里完成
    /// </summary>
    public abstract class AbstractResourceLoader
    {
        /// <summary>
        /// 共用的加载器：键为加载器类型与资源路径
        /// </summary>
        private static readonly Dictionary<string, AbstractResourceLoader> s_SharedLoaders = new Dictionary<string, AbstractResourceLoader>();

        /// <summary>
        /// 已没有引用、等待回收的加载器，值为引用归零的时间
        /// </summary>
        public static readonly Dictionary<AbstractResourceLoader, float> UnUsesLoaders = new Dictionary<AbstractResourceLoader, float>();

        private readonly List<Action<bool, Object>> _callbacks = new List<Action<bool, Object>>();

        private string _sharedKey;

        /// <summary>
        /// 资源路径（Resources 下，不带扩展名）
        /// </summary>
        protected string ResourcePath { get; private set; }

        protected int RefCount { get; private set; }

        protected bool IsCompleted { get; private set; }

        protected bool IsDisposed { get; private set; }

        protected Object ResultObject { get; private set; }

        /// <summary>
        /// 加载完成且得到了资源
        /// </summary>
        public bool IsSuccess
        {
            // A completed load that produced null counts as a failure, as does any disposed
            // loader; Unity's overloaded null check also treats a destroyed asset as missing.
            get { return IsCompleted && !IsDisposed && null != ResultObject; }
        }

        /// <summary>
        /// 取得共用的加载器（没有就新建），引用加一
        /// </summary>
        protected static T AutoNew<T>(string path, out bool isNew) where T : AbstractResourceLoader, new()
        {
            // Example: AutoNew<SomeLoader>("UI\\Icon.png") normalises the path to "UI/Icon" and
            // looks up "<full type name>|UI/Icon", so one asset requested through two loader types
            // gets two loaders.
            string resourcePath = GetResourcePath(path);
            string key = typeof(T).FullName + "|" + resourcePath;
            AbstractResourceLoader loader;
            // A parked loader with zero references is revived here: it leaves the collection list
            // and its count returns to 1, so a later DoGarbageCollect does not dispose it.
            if (s_SharedLoaders.TryGetValue(key, out loader) && !loader.IsDisposed)
            {
                UnUsesLoaders.Remove(loader);
                ++loader.RefCount;
                isNew = false;
                return (T)loader;
            }

            // The object initialiser can use the private setters because it runs inside this
            // class; isNew tells the caller that nothing has started loading yet.
            var newLoader = new T { ResourcePath = resourcePath, _sharedKey = key, RefCount = 1 };
            s_SharedLoaders[key] = newLoader;
            isNew = true;
            return newLoader;
        }

        /// <summary>
        /// 新建一个不共用的加载器（如实例化的预设，每次都是新的一份），引用为一
        /// </summary>
        protected static T CreateNew<T>(string path) where T : AbstractResourceLoader, new()
        {
            return new T { ResourcePath = GetResourcePath(path), RefCount = 1 };
        }

        /// <summary>
        /// 开始加载：同步时当场加载，异步时在下一帧加载
        /// </summary>
        protected void StartLoad(bool isAsync)
        {
            // The asynchronous path only defers DoLoad by one frame through a coroutine; the
            // checks in LoadNextFrameAsync skip the load if it was completed or the loader
            // disposed in the meantime.
            if (isAsync)
            {
                ContextEntranceUtils.StaticStartCoroutine(LoadNextFrameAsync());
                return;
            }

            DoLoad();
        }

        /// <summary>
        /// 同步请求一个还在异步等待中的加载器时，当场完成它
        /// </summary>
        protected void CompleteNowIfPending()
        {
            // Lets a synchronous request finish a loader still waiting for its frame; if DoLoad
            // has called OnFinish by then, the queued coroutine skips its own load.
            if (!IsCompleted && !IsDisposed)
            {
                DoLoad();
            }
        }

        private IEnumerator LoadNextFrameAsync()
        {
            yield return null;
            if (!IsCompleted && !IsDisposed)
            {
                DoLoad();
            }
        }

        /// <summary>
        /// 加载资源，完成时调用 OnFinish
        /// </summary>
        protected abstract void DoLoad();

        /// <summary>
        /// 释放时收尾（卸载资源、销毁实例、释放依赖的加载器）
        /// </summary>
        protected abstract void OnDispose();

        /// <summary>
        /// 加载完成：记下结果并依次回调
        /// </summary>
        protected void OnFinish(Object resultObject)
        {
            if (IsCompleted || IsDisposed)
            {
                return;
            }

            ResultObject = resultObject;
            // IsCompleted is set before the callbacks run, so each sees the final IsSuccess, and a
            // callback added from inside one is invoked at once by AddCallback instead of being
            // queued.
            IsCompleted = true;

            // Copying and clearing before invoking means nothing a callback does to the list, such
            // as a disposal clearing it, affects this loop.
            var callbacks = _callbacks.ToArray();
            _callbacks.Clear();
            foreach (var callback in callbacks)
            {
                InvokeCallback(callback);
            }
        }

        /// <summary>
        /// 加一个完成回调：已完成就当场回调
        /// </summary>
        protected void AddCallback(Action<bool, Object> callback)
        {
            if (null == callback)
            {
                return;
            }

            if (IsCompleted)
            {
                InvokeCallback(callback);
                return;
            }

            _callbacks.Add(callback);
        }

        private void InvokeCallback(Action<bool, Object> callback)
        {
            // Failure is reported as (false, null); an exception from one callback is logged and
            // swallowed so the remaining callbacks in OnFinish still run.
            try
            {
                callback(IsSuccess, IsSuccess ? ResultObject : null);
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }

        /// <summary>
        /// 引用减一：共用的加载器归零后进入待回收列表，不共用的当场释放
        /// </summary>
        public void Release()
        {
            // Calls after the count reached zero or after disposal do nothing, so a parked loader
            // keeps its first timestamp.
            if (IsDisposed || RefCount <= 0)
            {
                return;
            }

            --RefCount;
            if (RefCount > 0)
            {
                return;
            }

            if (null != _sharedKey)
            {
                UnUsesLoaders[this] = Time.realtimeSinceStartup;
            }
            else
            {
                Dispose();
            }
        }

        private void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            IsDisposed = true;
            _callbacks.Clear();
            UnUsesLoaders.Remove(this);
            AbstractResourceLoader shared;
            if (null != _sharedKey && s_SharedLoaders.TryGetValue(_sharedKey, out shared) && shared == this)
            {
                s_SharedLoaders.Remove(_sharedKey);
            }

            OnDispose();
            ResultObject = null;
        }

        /// <summary>
        /// 释放加载器并把引用置空
        /// </summary>
        public static void Release<T>(ref T loader) where T : AbstractResourceLoader
        {
            if (null != loader)
            {
                loader.Release();
            }

            loader = null;
        }

        /// <summary>
        /// 等待加载器加载完成的协程
        /// </summary>
        public static IEnumerator WaitForCompleteAsync(AbstractResourceLoader loader)
        {
            if (null == loader)
            {
                yield break;
            }

            while (!loader.IsCompleted && !loader.IsDisposed)
            {
                yield return null;
            }
        }

        /// <summary>
        /// 释放当前所有待回收的加载器（释放时放下的依赖会再进入待回收列表）
        /// </summary>
        public static void DoGarbageCollect()
        {
            // Snapshot and clear first: loaders parked by OnDispose during this pass stay in
            // UnUsesLoaders for the next call instead of breaking the enumeration.
            var loaders = new List<AbstractResourceLoader>(UnUsesLoaders.Keys);
            UnUsesLoaders.Clear();
            foreach (var loader in loaders)
            {
                if (loader.RefCount <= 0)
                {
                    loader.Dispose();
                }
            }
        }

        /// <summary>
        /// 只释放某一类待回收的加载器
        /// </summary>
        protected static void DoGarbageCollect<T>() where T : AbstractResourceLoader
        {
            var loaders = new List<AbstractResourceLoader>();
            foreach (var loader in UnUsesLoaders.Keys)
            {
                if (loader is T)
                {
                    loaders.Add(loader);
                }
            }

            foreach (var loader in loaders)
            {
                UnUsesLoaders.Remove(loader);
                if (loader.RefCount <= 0)
                {
                    loader.Dispose();
                }
            }
        }

        /// <summary>
        /// 资源路径去掉扩展名（Resources.Load 的路径不带扩展名）
        /// </summary>
        internal static string GetResourcePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }

            path = path.Replace('\\', '/');
            int slashIndex = path.LastIndexOf('/');
            int dotIndex = path.LastIndexOf('.');
            // Only a dot after the last slash, and not its first character, starts an extension:
            // "Prefabs\\Hero.prefab" becomes "Prefabs/Hero", "Data/.hidden" stays whole, and
            // "v1.2/Hero" keeps its dot because it lies in a folder name.
            if (dotIndex > slashIndex + 1)
            {
                path = path.Substring(0, dotIndex);
            }

            return path;
        }
    }
}
