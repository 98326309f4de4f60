/*
 * Lazily resolves one instance of component T: an existing T in the loaded scenes is reused,
 * otherwise a new object named after T is created and kept across scene loads.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 常驻的MonoBehaviour单例：第一次访问时在一个切换场景不销毁的对象上创建
    /// </summary>
    public class UnitySingletonPersistent<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_Instance;

        public static T Instance
        {
            get
            {
                // Unity's equality makes a destroyed component compare equal to null, so the
                // lookup runs again after the old instance is destroyed.
                if (null == s_Instance)
                {
                    s_Instance = FindObjectOfType<T>();
                    if (null == s_Instance)
                    {
                        var go = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(go);
                        s_Instance = go.AddComponent<T>();
                    }
                }
                return s_Instance;
            }
        }
    }
}
