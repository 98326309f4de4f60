/*
 * A lazily created, process-wide instance of T, built on first access. The double check with a
 * lock ensures that concurrent first calls construct only one T.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 单例：第一次访问时创建
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static readonly object s_Lock = new object();
        private static T s_Instance;

        public static T Instance
        {
            get
            {
                // The outer check skips the lock once the instance exists, and the inner check
                // stops a second thread that was waiting on the lock from creating another one.
                if (null == s_Instance)
                {
                    lock (s_Lock)
                    {
                        if (null == s_Instance)
                        {
                            s_Instance = new T();
                        }
                    }
                }
                return s_Instance;
            }
        }
    }
}
