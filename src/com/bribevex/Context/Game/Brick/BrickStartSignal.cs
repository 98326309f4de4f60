/*
 * Declares a parameterless Strange signal for the brick game's start.
 */
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Brick
{
	public class BrickStartSignal : Signal
	{
		public BrickStartSignal() : base(){}
	}
}
