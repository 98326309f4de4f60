/*
 * Abstract view base that adds injected properties for the plunder model and the signal manager,
 * for the main, battle and notice views.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using com.bribevex.Context.UI;
using strange.extensions.mediation.api;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.RedPacketPlunder
{
    public abstract class RedPacketPlunderBaseUIView : UIView
    {
        [Inject] public RedPacketPlunderModel Model { get; set; }

        [Inject] public RedPacketPlunderSignalManager SignalManager { get; set; }
    }
}
