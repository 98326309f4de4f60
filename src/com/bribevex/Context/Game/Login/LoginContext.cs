/*
 * Wires the login module. MapBindings registers the shared signal manager and model singletons
 * with LoginStartCommand as the start command. It then binds each command signal to the command
 * that runs when that signal is dispatched, and pairs the login view with its mediator.
 */
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Context.Game.Login
{
    public class LoginContext : SignalMVCSContext<LoginStartSignal>
    {
        public LoginContext(MonoBehaviour view)
            : base(view)
        {
        }

        protected override void MapBindings()
        {
            // These are the same singleton instances that LoginQuitGameCommand reaches directly
            // through Singleton<LoginSignalManager>.
            MapBindings<LoginSignalManager, LoginModel, LoginStartCommand>
                (Singleton<LoginSignalManager>.Instance,
                    Singleton<LoginModel>.Instance);

            CommandBinder.Bind(Singleton<LoginSignalManager>.Instance.CommandSignalManager.CreateHumanSignal).To<CreateHumanCommand>();
            CommandBinder.Bind(Singleton<LoginSignalManager>.Instance.CommandSignalManager.LoginEnterSignal).To<LoginEnterCommand>();
            CommandBinder.Bind(Singleton<LoginSignalManager>.Instance.CommandSignalManager.ShowReloginMessageBoxSignal).To<ShowReloginMessageBoxCommand>();
            CommandBinder.Bind(Singleton<LoginSignalManager>.Instance.CommandSignalManager.ReloginSignal).To<ReloginCommand>();
            CommandBinder.Bind(Singleton<LoginSignalManager>.Instance.CommandSignalManager.LoginQuitGameSignal).To<LoginQuitGameCommand>();

            BindUIView<LoginUIView, LoginUIMediator>();
        }
    }
}
