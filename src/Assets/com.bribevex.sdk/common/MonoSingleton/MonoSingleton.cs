/*
 * Gives each MonoBehaviour subclass T a static Instance. On first use it finds the first loaded T,
 * under a lock, and caches it. If more than one exists, it logs an error but still returns the one
 * it found.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T:MonoBehaviour
{
	#region 单例模式
	private static T _instance;
	
	private static object _lock = new object();//申明一个线程锁
	
	/// <summary>
	/// 调用单例，第一次调用时在场景中查找 instance，之后都是直接返回 instance
	/// </summary>
	public static T Instance
	{
		get
		{
			lock (_lock)
			{
				if (_instance == null)
				{
					// FindObjectOfType : 返回第一个指定的 Object 类型的载入对象
					_instance = (T)FindObjectOfType(typeof(T));

					//如果还存在一个Object类型的载入对象,报错
					if (FindObjectsOfType(typeof(T)).Length > 1)
					{
						Debug.LogError("[Singleton] Something went really wrong  - there should never be more than 1 singleton! Reopening the scene might fix it.");
						return _instance;
					}
				}
				return _instance;
			}
		}
	}
	#endregion
}
