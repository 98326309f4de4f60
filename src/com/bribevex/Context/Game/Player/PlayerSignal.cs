using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Player
{
    
    /// <summary>
    /// Player开始信号
    /// </summary>
    public class PlayerStartSignal : Signal
    {
    }
}
