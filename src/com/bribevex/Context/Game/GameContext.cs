/*
 * Root game context: it maps the signal manager, model and start command, binds IGSService to a
 * single GSService shared across contexts, and routes the send-message signal to
 * SendCGMessageCommand.
 */
namespace com.bribevex.Context.Game
{
    using Common;
    using strange.extensions.context.impl;
    using UnityEngine;
    public class GameContext : SignalMVCSContext<GameStartSignal>
    {
        public GameContext(MonoBehaviour view) : base(view)
        {
        }

        public override strange.extensions.context.api.IContext Start()
        {
            var ctx = base.Start();
            InjectionBinder.GetInstance<GameStartSignal>().Dispatch();
            return ctx;
        }

        protected override void MapBindings()
        {
            MapBindings<GameSignalManager, GameModel, GameStartCommand>(Singleton<GameSignalManager>.Instance, Singleton<GameModel>.Instance);
            // CrossContext lets other contexts inject this same GSService singleton.
            InjectionBinder.Bind<IGSService>().To < GSService>().ToSingleton().CrossContext();
            CommandBinder.Bind(Singleton<GameSignalManager>.Instance.ServiceSignalManager.SendCGMessageSignal).
                To<SendCGMessageCommand>();
        }
    }
}
