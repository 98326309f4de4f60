/*
 * Lazily resolves one T for each type argument: the first Instance read reuses an existing T from
 * the loaded scenes, and otherwise creates a GameObject named after T that survives scene loads.
 */
using UnityEngine;

namespace com.bribevex.SDK.Http
{
    /// <summary>
    /// MonoBehaviour单例：第一次访问时查找场景中已有的，没有就在一个切换场景不销毁的对象上创建
    /// 须在主线程第一次访问
    /// </summary>
    public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_instance;

        public static T Instance
        {
            get
            {
                // A destroyed instance also compares equal to null, so it is found or created
                // again on the next read.
                if (null == s_instance)
                {
                    s_instance = FindObjectOfType<T>();
                    if (null == s_instance)
                    {
                        var go = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(go);
                        s_instance = go.AddComponent<T>();
                    }
                }

                return s_instance;
            }
        }
    }
}
