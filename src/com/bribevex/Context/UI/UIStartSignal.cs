/*
 * Parameterless signal type that UIContext uses as its start signal.
 */
using strange.extensions.signal.impl;

namespace com.bribevex.Context.UI {
	public class UIStartSignal:Signal
	{
	}
}
