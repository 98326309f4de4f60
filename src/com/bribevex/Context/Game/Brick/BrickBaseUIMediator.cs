/*
 * Abstract base for brick-game mediators, injecting the shared brick model and signal manager.
 */
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Brick
{
	public abstract class BrickBaseUIMediator : UIMediator
	{
		[Inject]
		public BrickModel Model { get; set; }

		[Inject]
		public BrickSignalManager SignalManager { get; set; }
	}
}
