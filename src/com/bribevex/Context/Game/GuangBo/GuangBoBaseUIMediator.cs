/*
 * Base class for GuangBo mediators. Each subclass receives the shared GuangBo model and signal
 * manager by property injection and does not look them up itself.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.implicitBind;
using SimpleJson;
using DG.Tweening;
using IFix.Core;
using com.bribevex.Common;
using com.bribevex.SDK;

namespace com.bribevex.Context.Game.GuangBo
{
	public abstract class GuangBoBaseUIMediator : UIMediator
	{
		[Inject]
		public GuangBoModel Model{ get; set; }
		[Inject]
		public GuangBoSignalManager SignalManager{ get; set; }
	}
}
