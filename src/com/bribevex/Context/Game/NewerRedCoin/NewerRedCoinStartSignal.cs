/*
 * Marker signal type that starts the feature's context when dispatched.
 */
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class NewerRedCoinStartSignal : Signal
    {

    }
}
