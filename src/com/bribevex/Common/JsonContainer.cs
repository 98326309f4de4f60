/*
 * Abstract generic base that keeps its contents as a Unity-serialized list of JSON strings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{
	[System.Serializable]
	public abstract class JsonContainer<T> : IJsonContainer<T>
	{
		[SerializeField]
		protected List<string> JsonContents = new List<string>();
	}	
}
