/*
 * Abstract base for brick-game views, injecting the brick model and signal manager.
 */
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Brick
{
	public abstract class BrickBaseUIView : UIView
	{
		[Inject]
		public BrickModel Model { get; set; }

		[Inject]
		public BrickSignalManager SignalManager { get; set; }
	}
}
