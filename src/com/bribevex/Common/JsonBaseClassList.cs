using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
	/// <summary>
	/// 值类型，Float, Int列表，以List方式访问
	/// </summary>
	/// <typeparam name="T"></typeparam>
	[Serializable]
	public abstract class JsonBaseClassList<T> : JsonContainer<T>
	{
		/// <summary>
		/// Not serialized, so its items are never written out. Only the base JsonContents strings
		/// are.
		/// </summary>
		[NonSerialized]
		public List<T> Container = new List<T>();
	}
}
