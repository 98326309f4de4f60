using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game
{
    /// <summary>
    /// Parameterless signal; listeners receive no arguments.
    /// </summary>
    public class GameStartSignal : Signal
    {
    }
}
