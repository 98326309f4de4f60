/*
 * Injection context for the main game, typed on MainGameStartSignal. MapBindings registers the
 * signal manager, model and start command, and passes in the Singleton instances of the signal
 * manager and model rather than new objects. It then pairs MainGameUIView with MainGameUIMediator.
 */
using strange.extensions.context.impl;
using com.bribevex.Common;
using strange.extensions.command.impl;
using strange.extensions.command.api;
using strange.extensions.signal.impl;
using UnityEngine;
using strange.extensions.mediation.api;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.MainGame {
    public class MainGameContext : SignalMVCSContext<MainGameStartSignal> {
        public MainGameContext(MonoBehaviour view) : base(view) { }

        protected override void MapBindings()
        {
            this.MapBindings<
                MainGameSignalManager,
                MainGameModel,
                MainGameStartCommand>(
                    Singleton<MainGameSignalManager>.Instance,
                    Singleton<MainGameModel>.Instance
                );

            this.BindUIView<MainGameUIView, MainGameUIMediator>();
        }

    }

}
