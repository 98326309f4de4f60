using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// AutoInjectUI 的 GameObject 扩展
    /// </summary>
    public static class AutoInjectUIExtension
    {
        /// <summary>
        /// 取得对象上的组件，没有就添加，并保证已注入
        /// </summary>
        public static T TouchAutoInjectUI<T>(this GameObject go) where T : AutoInjectUI
        {
            return AutoInjectUI.TouchAutoInjectUI<T>(go);
        }
    }
}
