/*
 * Base class for GuangBo views. It gives each subclass the GuangBo model and signal manager by
 * property injection, the same pair its mediators get.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.GuangBo
{
	/// <summary>
	/// 广播-View基类
	/// </summary>
	public abstract class GuangBoBaseUIView : UIView
	{
		[Inject]
		public GuangBoModel Model{ get; set; }
		[Inject]
		public GuangBoSignalManager SignalManager{ get; set; }
	}
}
