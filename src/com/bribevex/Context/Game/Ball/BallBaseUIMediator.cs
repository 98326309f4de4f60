/*
 * Abstract mediator base for the Ball panels. Each subclass gets an injected BallModel and
 * BallSignalManager on top of what UIMediator provides.
 */
using strange.extensions.mediation.impl;
using com.bribevex.Activity;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Ball
{
    public abstract class BallBaseUIMediator : UIMediator
    {
        [Inject]
        public BallModel Model { get; set; }

        [Inject]
        public BallSignalManager SignalManager { get; set; }
    }
}
