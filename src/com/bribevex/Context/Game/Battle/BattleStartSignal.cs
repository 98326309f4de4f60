/*
 * A parameterless StrangeIoC signal given its own distinct type.
 */
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleStartSignal : Signal
    {
    }
}
