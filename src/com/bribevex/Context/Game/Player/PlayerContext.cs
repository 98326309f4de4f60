/*
 * Sets up the Player context. It maps the shared PlayerSignalManager and PlayerModel singletons
 * with PlayerStartCommand as the start command. It then binds each of the three Player views to
 * its mediator, and a new Player panel needs its own BindUIView line here.
 */
using com.bribevex.Common;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.Player
{
    public class PlayerContext : SignalMVCSContext<PlayerStartSignal>
    {
        public PlayerContext(MonoBehaviour view): base(view)
        {
        }

        protected override void MapBindings()
        {
            // Signal
            MapBindings<PlayerSignalManager, PlayerModel, PlayerStartCommand>(PlayerSignalManager.Instance, PlayerModel.Instance);
            
            // IGSUiView-Mediator 
            BindUIView<AntiAddictionUIView, AntiAddictionUIMediator>();
            BindUIView<RealNameAuthenticationUIView, RealNameAuthenticationUIMediator>();
            BindUIView<PrivateAgreementUIView, PrivateAgreementUIMediator>();
        }
    }
}
