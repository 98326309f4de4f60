/*
 * Keeps runtime-spawned scene objects under one lazily created root that survives scene loads, so
 * a scene change must clear them explicitly: Clear destroys the children, then PreloadSceneAsync
 * reactivates the root and waits one frame for the deferred destroys to take effect.
 */
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 动态场景管理器：运行时加进场景的物体挂在常驻的场景根节点下，切场景时清空
    /// </summary>
    public class DynamicSceneManager
    {
        private Transform _rootTransform;

        /// <summary>
        /// 动态场景根节点
        /// </summary>
        public Transform RootTransform
        {
            get
            {
                if (null == _rootTransform)
                {
                    var rootGameObject = new GameObject("DynamicSceneRoot");
                    Object.DontDestroyOnLoad(rootGameObject);
                    _rootTransform = rootGameObject.transform;
                }

                return _rootTransform;
            }
        }

        /// <summary>
        /// 预加载场景：备好场景根节点，并等一帧让 Clear 销毁的上个场景的物体真正移除
        /// </summary>
        public IEnumerator PreloadSceneAsync()
        {
            GameObjectHelper.SetActiveSilent(RootTransform.gameObject, true);
            yield return null;
        }

        /// <summary>
        /// 销毁场景根节点下的全部物体
        /// </summary>
        public void Clear()
        {
            // Clear never creates the root; if nothing was ever spawned it does nothing.
            if (null == _rootTransform)
            {
                return;
            }

            // Object.Destroy is deferred, so childCount stays the same during the loop; walking
            // backwards keeps each index valid.
            for (int i = _rootTransform.childCount - 1; i >= 0; --i)
            {
                Object.Destroy(_rootTransform.GetChild(i).gameObject);
            }
        }
    }
}
