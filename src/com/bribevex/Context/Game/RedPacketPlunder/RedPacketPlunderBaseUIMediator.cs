/*
 * Abstract mediator base that adds injected properties for the plunder model and the signal
 * manager, for mediators such as the battle one.
 */
using UnityEngine;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.context.api;
using com.bribevex.SDK.UI;
using strange.extensions.command.impl;

namespace com.bribevex.Context.Game.RedPacketPlunder
{
    public abstract class RedPacketPlunderBaseUIMediator : UIMediator
    {
        [Inject] public RedPacketPlunderModel Model { get; set; }

        [Inject] public RedPacketPlunderSignalManager SignalManager { get; set; }
    }
}
