/*
 * Base strange context driven by a start signal. A derived MapBindings calls the generic helper to
 * bind the manager and model instances and to tie TStartSignal to a start command. Start then
 * dispatches that signal after base.Start has run the bindings.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.Context
{
    /// <summary>
    /// 以Signal驱动的MVCS上下文：绑定SignalManager、Model和启动命令，启动时派发一次启动信号
    /// </summary>
    public abstract class SignalMVCSContext<TStartSignal> : strange.extensions.context.impl.Context where TStartSignal : Signal, new()
    {
        protected SignalMVCSContext(MonoBehaviour view) : base(view)
        {
        }

        protected abstract override void MapBindings();

        /// <summary>
        /// 绑定SignalManager和Model，启动信号只执行一次启动命令
        /// </summary>
        protected void MapBindings<TSignalManager, TModel, TStartCommand>(TSignalManager signalManager, TModel model)
            where TStartCommand : strange.extensions.command.api.ICommand
        {
            InjectionBinder.Bind<TSignalManager>().ToValue(signalManager);
            InjectionBinder.Bind<TModel>().ToValue(model);
            InjectionBinder.Bind<TStartSignal>().ToSingleton();
            // Once drops the binding after the command runs, so a second dispatch of the start
            // signal does nothing.
            CommandBinder.Bind(InjectionBinder.GetInstance<TStartSignal>()).To<TStartCommand>().Once();
        }

        /// <summary>
        /// 绑定界面和它的Mediator，界面由此找到自己的上下文
        /// </summary>
        protected void BindUIView<TView, TMediator>() where TView : IView where TMediator : Mediator
        {
            BindView<TView, TMediator>();
        }

        public override IContext Start()
        {
            base.Start();
            // The signal fetched here is the singleton bound in MapBindings, the same instance the
            // command binding listens to.
            InjectionBinder.GetInstance<TStartSignal>().Dispatch();
            return this;
        }
    }
}
