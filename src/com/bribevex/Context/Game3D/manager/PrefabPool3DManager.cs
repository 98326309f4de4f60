/*
 * Pools GameObject instances by resource path, using two shared static dictionaries. createPrefab
 * first reuses the oldest pooled instance for a path. If none is pooled, it instantiates from a
 * prefab that was loaded once with Resources.Load and cached. deletePrefab gives an instance back
 * by appending it to its path's list and detaching it from its parent. Only createPrefab calls
 * init, so init or createPrefab must run before the first deletePrefab; otherwise instanceMap is
 * still null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.bribevex.Context.Game3D.manager
{
	/// <summary>
    /// 控制三叉戟预制体的对象池
    /// </summary>
	public class PrefabPool3DManager
	{
		private static Dictionary<String, List<GameObject>> instanceMap;
		private static Dictionary<String, GameObject> prefabMap;
	
		/// <summary>
		/// Returns at once on repeat calls, so both maps are created only once and their contents
		/// survive every later call.
		/// </summary>
		public static void init()
		{
			if (instanceMap != null)
				return;
			instanceMap = new Dictionary<String, List<GameObject>> ();
			prefabMap = new Dictionary<String, GameObject> ();
		}
	
		/// <summary>
		/// 删除游戏对象
		/// </summary>
		/// <param name="path">游戏对象预制体路径</param>
		/// <param name="obj">游戏对象预制体实例</param>
		public static void deletePrefab(String path, GameObject obj)
		{
			// A path key exists here only with a list holding at least one object, because
			// createPrefab removes the key when its list empties.
			if (instanceMap.ContainsKey (path))
			{
				List<GameObject> objList;
	
				instanceMap.TryGetValue (path, out objList); 
				if (objList != null)
				{
					objList.Add (obj);

					// Detaching the object keeps the pooled instance from being destroyed or moved
					// along with its old parent.
					obj.transform.parent= null;
					return;
				}
				// A key mapped to a null list is dropped and rebuilt below; Dictionary.Add would
				// otherwise throw on the existing key.
				instanceMap.Remove (path);
			}
			List<GameObject> newList = new List<GameObject> ();
			newList.Add (obj);
			obj.transform.parent= null;
			instanceMap.Add (path, newList);
		}
	
		/// <summary>
		/// 创建游戏对象
		/// </summary>
		/// <returns>游戏对象实例</returns>
		/// <param name="path">游戏对象预制体路径</param>
		public static GameObject createPrefab(String path)
		{
			init ();
			
			if(instanceMap.ContainsKey(path))
			{
				List<GameObject> objList;
				
				if (instanceMap.TryGetValue (path , out objList)) 
				{
					// Index 0 cannot be out of range because emptied lists are removed below, so
					// pooled objects come back first in, first out. The instance is returned as
					// stored, with no reset or reactivation.
					GameObject obj = objList[0];
					objList.RemoveAt(0);
					if(objList.Count <= 0)
						instanceMap.Remove(path);
					return obj;
				}
				else
					return null;
				
			}
			else if(prefabMap.ContainsKey(path))
			{
				GameObject go;
				if(prefabMap.TryGetValue(path,out go))
				{
					return MonoBehaviour.Instantiate(go) as GameObject;
				}
				else
					return null;
			}
			else
			{
				// The first request for a path loads and caches the prefab; later misses in the
				// pool reuse the cached prefab instead of loading again.
				GameObject go = Resources.Load<GameObject>(path);
				prefabMap.Add(path,go);
				return MonoBehaviour.Instantiate(go) as GameObject;
			}
	
		}
	}
}
