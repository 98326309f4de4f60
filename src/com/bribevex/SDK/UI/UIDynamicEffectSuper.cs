/*
 * One UI effect instance with a small lifecycle. The constructor starts loading the prefab, which
 * is kept hidden. Play may come before or after the load and runs once both have happened. Destroy
 * ends the effect, releasing the loader and notifying the manager. A positive configured lifetime
 * schedules Destroy after the effect is shown.
 */
using System;
using System.Collections;
using com.bribevex.Common;
using com.bribevex.Context;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 界面动态特效：打开时按配置实例化预设（先隐藏），Play 时显示并把实例交给回调填内容，
    /// 存在时长到了自动销毁；预设加载失败或没有配置时回调收到 null
    /// </summary>
    public class UIDynamicEffectSuper : IUIDynamicEffectController
    {
        private readonly UIDynamicEffectConfig.UIDynamicEffectData _data;

        private readonly Action<UIDynamicEffectSuper> _onDestroyed;

        private RInstancePrefabLoader _loader;

        private bool _isLoaded;

        private bool _isPlayRequested;

        private Action<GameObject> _playAction;

        public UIDynamicEffectName Name { get; private set; }

        /// <summary>
        /// 特效的实例，加载完成之前或失败时为 null
        /// </summary>
        public GameObject ViewGameObject { get; private set; }

        public bool Active { get; private set; }

        public UIDynamicEffectSuper(UIDynamicEffectName name, UIDynamicEffectConfig.UIDynamicEffectData data, Transform parent, Action<UIDynamicEffectSuper> onDestroyed)
        {
            Name = name;
            _data = data;
            _onDestroyed = onDestroyed;
            Active = true;

            // With no config or prefab path the effect counts as loaded with no view, so Play
            // immediately reports null and destroys it.
            if (null == _data || string.IsNullOrEmpty(_data.PrefabPath))
            {
                _isLoaded = true;
                return;
            }

            _loader = RInstancePrefabLoader.Load(_data.PrefabPath, true, parent, OnLoaded);
        }

        /// <summary>
        /// 显示特效，onPlay 收到特效实例（失败时为 null）用来填内容
        /// </summary>
        public void Play(Action<GameObject> onPlay)
        {
            if (!Active)
            {
                if (null != onPlay)
                {
                    onPlay(null);
                }

                return;
            }

            // Calling Play again before loading finishes replaces the earlier callback, which is
            // then never called.
            _isPlayRequested = true;
            _playAction = onPlay;
            if (_isLoaded)
            {
                DoPlay();
            }
        }

        public void Destroy()
        {
            // Guarded by Active, so repeated calls, such as from Clear and then the lifetime
            // coroutine, notify the manager only once.
            if (!Active)
            {
                return;
            }

            Active = false;
            _playAction = null;
            ViewGameObject = null;
            AbstractResourceLoader.Release(ref _loader);
            if (null != _onDestroyed)
            {
                _onDestroyed(this);
            }
        }

        private void OnLoaded(bool isOk, UnityEngine.Object asset)
        {
            // A load that completes after Destroy is ignored.
            if (!Active)
            {
                return;
            }

            _isLoaded = true;
            ViewGameObject = isOk ? asset as GameObject : null;
            if (null == ViewGameObject)
            {
                LogManager.LogError("无法加载界面动态特效", Name, _data.PrefabPath);
            }
            else
            {
                ViewGameObject.SetActive(false);
            }

            if (_isPlayRequested)
            {
                DoPlay();
            }
        }

        private void DoPlay()
        {
            // The callback is taken and cleared before it runs, so it runs at most once even if it
            // calls Play or Destroy itself.
            Action<GameObject> playAction = _playAction;
            _playAction = null;

            if (null == ViewGameObject)
            {
                if (null != playAction)
                {
                    playAction(null);
                }

                Destroy();
                return;
            }

            ViewGameObject.SetActive(true);
            if (null != playAction)
            {
                playAction(ViewGameObject);
            }

            // Active is checked again because the callback may have destroyed the effect. _data is
            // non-null here because a view exists only after a configured load.
            if (Active && _data.LifeTime > 0)
            {
                ContextEntranceUtils.StaticStartCoroutine(DestroyAfterLifeTime(_data.LifeTime));
            }
        }

        private IEnumerator DestroyAfterLifeTime(float lifeTime)
        {
            yield return new WaitForSeconds(lifeTime);
            // If the effect was already destroyed meanwhile, this call returns at once.
            Destroy();
        }
    }
}
