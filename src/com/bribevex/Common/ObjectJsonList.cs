using System;

namespace com.bribevex.Common
{
	/// <summary>
	/// JsonObject列表，以List方式访问
	/// </summary>
	[Serializable]
	public class ObjectJsonList : JsonBaseClassList <object>
	{
	}
}
