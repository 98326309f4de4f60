/*
 * Extension helpers that return early, or return null, on a null or destroyed object. This works
 * because extension methods can be called on a null receiver and Unity's == treats destroyed
 * objects as null. The helpers share no state and do not call each other, except SetLayer calling
 * itself.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// GameObject 工具：只在需要时切换激活状态、取得或添加组件、递归设置层、实例化与立即销毁
    /// </summary>
    public static class GameObjectHelper
    {
        /// <summary>
        /// 激活状态与目标不同时才设置，避免重复触发 OnEnable / OnDisable
        /// </summary>
        public static void SetActiveSilent(this GameObject gameObject, bool isActive)
        {
            if (null == gameObject)
            {
                return;
            }

            // Comparing activeSelf rather than activeInHierarchy leaves alone an object that is
            // already set active under an inactive parent.
            if (gameObject.activeSelf != isActive)
            {
                gameObject.SetActive(isActive);
            }
        }

        /// <summary>
        /// 取得组件，没有就添加一个
        /// </summary>
        public static T TouchComponent<T>(this GameObject gameObject) where T : Component
        {
            if (null == gameObject)
            {
                return null;
            }

            // When several components of type T exist, the first one found is returned; a new one
            // is added only when none is found.
            T component = gameObject.GetComponent<T>();
            if (null == component)
            {
                component = gameObject.AddComponent<T>();
            }

            return component;
        }

        /// <summary>
        /// 设置层，isRecursive 为 true 时所有子节点一起设置
        /// </summary>
        public static void SetLayer(this GameObject gameObject, int layer, bool isRecursive)
        {
            if (null == gameObject)
            {
                return;
            }

            gameObject.layer = layer;
            if (!isRecursive)
            {
                return;
            }

            Transform transform = gameObject.transform;
            // Recursion is depth first, and each level passes true so the whole subtree gets the
            // layer.
            for (int i = 0; i < transform.childCount; ++i)
            {
                SetLayer(transform.GetChild(i).gameObject, layer, true);
            }
        }

        /// <summary>
        /// 在 parent 下实例化（保持原有的本地坐标），name 不为空时改名
        /// </summary>
        public static GameObject Instantiate(this GameObject original, Transform parent, string name = null)
        {
            if (null == original)
            {
                return null;
            }

            // worldPositionStays is false, so the prefab's local position, rotation and scale are
            // kept relative to parent; a null parent puts the copy at the scene root.
            GameObject gameObject = Object.Instantiate(original, parent, false);
            if (!string.IsNullOrEmpty(name))
            {
                gameObject.name = name;
            }

            return gameObject;
        }

        /// <summary>
        /// 在世界坐标 position、朝向 rotation 处实例化，再挂到 parent 下（parent 可为空）
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, Vector3 position, Quaternion rotation)
        {
            if (null == original)
            {
                return null;
            }

            // This overload has no this modifier, so it is called as GameObjectHelper.Instantiate;
            // position and rotation are world values even when parent is given, and the copy is
            // never renamed.
            return Object.Instantiate(original, position, rotation, parent);
        }

        /// <summary>
        /// 销毁（在本帧结束时）
        /// </summary>
        public static void Destroy(this GameObject gameObject)
        {
            if (null == gameObject)
            {
                return;
            }

            // The object stays until the end of the frame, so later code in the same frame still
            // sees it.
            Object.Destroy(gameObject);
        }

        /// <summary>
        /// 立即销毁
        /// </summary>
        public static void DestroyImmediate(this GameObject gameObject)
        {
            if (null == gameObject)
            {
                return;
            }

            Object.DestroyImmediate(gameObject);
        }
    }
}
