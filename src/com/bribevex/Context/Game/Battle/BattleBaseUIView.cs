/*
 * Abstract bases for the battle screens: the mediator base and the view base each add the same two
 * injected members, the shared BattleModel and BattleSignalManager, to the general UI mediator and
 * view, so the battle subclasses below read battle state and exchange signals through them without
 * declaring those members again.
 */
using System;
using com.bribevex.SDK;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using DiffMatchPatch;
using DG.Tweening;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

namespace com.bribevex.Context.Game.Battle
{
    public abstract class BattleBaseUIMediator : UIMediator
    {
        [Inject]
        public BattleModel Model { get; set; }
        
        [Inject]
        public BattleSignalManager SignalManager { get; set; }
        
        protected BattleBaseUIMediator()
        {
        }
    }

    public abstract class BattleBaseUIView : UIView
    {
        [Inject]
        public BattleModel Model { get; set; }
        
        [Inject]
        public BattleSignalManager SignalManager { get; set; }
        
        protected BattleBaseUIView()
        {
        }
    }
}
