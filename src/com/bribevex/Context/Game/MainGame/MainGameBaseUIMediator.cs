/*
 * Abstract mediator base that gives main-game UI mediators the injected MainGameModel and
 * MainGameSignalManager.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.MainGame
{
    public abstract class MainGameBaseUIMediator : UIMediator
    {
        [Inject]
        public MainGameModel Model { get; set; }

        [Inject]
        public MainGameSignalManager SignalManager { get; set; }

    }

}
