/*
 * Fills this MonoBehaviour's [AutoUIInject] fields through the factory, at most once per instance.
 * Injection runs either from Awake or on demand through TouchAutoInjectUI, which also adds the
 * component when it is missing.
 */
using System;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 自动注入 UI 的组件：Awake 时（或第一次 Touch 时）按 [AutoUIInject] 注入自己的字段
    /// </summary>
    public class AutoInjectUI : MonoBehaviour, IAutoInjectUI
    {
        private bool _isUIInjected;

        protected virtual void Awake()
        {
            InjectUI();
        }

        /// <summary>
        /// 注入自己的字段，只注入一次
        /// </summary>
        public void InjectUI()
        {
            if (_isUIInjected)
            {
                return;
            }

            // The flag is raised before the factory runs. An injection that reaches this same
            // object again, such as a self-path field of this type, therefore returns at once
            // instead of recursing; it also means a failed injection is not retried.
            _isUIInjected = true;
            Singleton<AutoUIInjectFactory>.Instance.GetUIInject(this);
        }

        /// <summary>
        /// 取得对象上的组件，没有就添加，并保证已注入
        /// </summary>
        public static T TouchAutoInjectUI<T>(GameObject go) where T : AutoInjectUI
        {
            return TouchAutoInjectUI(go, typeof(T)) as T;
        }

        /// <summary>
        /// 取得对象上的组件，没有就添加，并保证已注入
        /// </summary>
        public static AutoInjectUI TouchAutoInjectUI(GameObject go, Type type)
        {
            if (null == go)
            {
                LogManager.LogError("TouchAutoInjectUI 的对象为空：", type);
                return null;
            }

            if (null == type || !typeof(AutoInjectUI).IsAssignableFrom(type))
            {
                LogManager.LogError("TouchAutoInjectUI 的类型不是 AutoInjectUI：", type);
                return null;
            }

            // AddComponent runs Awake only on an active GameObject. The explicit InjectUI below
            // covers inactive objects and is a no-op for ones that Awake already injected.
            var autoInjectUI = go.GetComponent(type) as AutoInjectUI;
            if (null == autoInjectUI)
            {
                autoInjectUI = go.AddComponent(type) as AutoInjectUI;
            }

            if (null != autoInjectUI)
            {
                autoInjectUI.InjectUI();
            }

            return autoInjectUI;
        }
    }
}
