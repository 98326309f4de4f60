/*
 * Parameterless signal that the context uses as its start signal.
 */
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.RedPacketPlunder
{
    public class RedPacketPlunderStartSignal : Signal
    {
    }
}
