/*
 * Lets one scrolling list use several prefabs. Init can clear all existing elements before passing
 * every argument on to the base Init. The base then asks GetElementPrefabPath for each element
 * type index.
 */
using System;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 多种元素的滚动列表内容：getElementIndexFunc 给出每个数据用第几种元素；
    /// 预设路径里带 {0} 时按元素序号格式化出各自的预设，否则都用同一个预设
    /// </summary>
    public class UIMultiSmartScrollViewContent : UISmartScrollViewContent
    {
        /// <summary>
        /// 初始化列表；isReinit 为 true 时先回收全部元素再重建（不按位置复用旧元素）
        /// </summary>
        public void Init(string prefabPath, int count, Action<GameObject, int> onInitializeElement,
            Action<GameObject, int> onDestroyElement, Action setUpdateContentSize = null,
            Func<int, int> getElementIndexFunc = null, bool isNeedDestroyWhenDespawn = true, bool isReinit = false)
        {
            if (isReinit)
            {
                OnDestroyAllElements();
            }

            base.Init(prefabPath, count, onInitializeElement, onDestroyElement, setUpdateContentSize,
                getElementIndexFunc, isNeedDestroyWhenDespawn);
        }

        protected override string GetElementPrefabPath(int elementIndex)
        {
            // An empty path, or one without the placeholder, is returned as is, so every type
            // shares it.
            if (string.IsNullOrEmpty(PrefabPath) || !PrefabPath.Contains("{0}"))
            {
                return PrefabPath;
            }

            // For example, "UI/Item{0}" with elementIndex 2 gives "UI/Item2".
            return string.Format(PrefabPath, elementIndex);
        }
    }
}
