// Stand-in for StrangeIoC's context, command and mediation parts (strange.extensions.context, .command, .mediation): a context owns an injection binder, a signal-command binder and a view-to-mediator binder.
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
    public enum ContextKeys { CONTEXT, CONTEXT_VIEW, CROSS_CONTEXT_DISPATCHER }

    public interface IContext
    {
        IContext Start();
        object GetContextView();
        void AddView(object view);
        void RemoveView(object view);
    }
}

namespace strange.extensions.command.api
{
    public interface ICommand { void Execute(); }

    public interface ICommandBinding
    {
        ICommandBinding To<T>() where T : ICommand;
        /// <summary>The binding is removed after its first dispatch.</summary>
        ICommandBinding Once();
    }

    public interface ICommandBinder { ICommandBinding Bind(object trigger); }
}

namespace strange.extensions.command.impl
{
    using strange.extensions.command.api;
    using strange.extensions.injector.api;

    public class Command : ICommand
    {
        public IInjectionBinder InjectionBinder { get; set; }
        public virtual void Execute() { }
    }

    public class CommandBinding : ICommandBinding
    {
        internal readonly List<Type> Commands = new List<Type>();
        internal bool IsOnce;
        public ICommandBinding To<T>() where T : ICommand { Commands.Add(typeof(T)); return this; }
        public ICommandBinding Once() { IsOnce = true; return this; }
    }

    /// <summary>On a signal's dispatch: a new command each, its [Inject] members filled from the signal's arguments by type and from the binder, then Execute.</summary>
    public class SignalCommandBinder : ICommandBinder
    {
        readonly InjectionBinder m_Injector;
        readonly Dictionary<BaseSignal, CommandBinding> m_Bindings = new Dictionary<BaseSignal, CommandBinding>();

        public SignalCommandBinder(InjectionBinder injector) { m_Injector = injector; }

        public ICommandBinding Bind(object trigger)
        {
            var signal = (BaseSignal)trigger;
            if (m_Bindings.TryGetValue(signal, out var b)) return b;
            b = new CommandBinding();
            m_Bindings[signal] = b;
            signal.BaseListener += OnDispatch;
            return b;
        }

        void OnDispatch(BaseSignal signal, object[] args)
        {
            if (!m_Bindings.TryGetValue(signal, out var binding)) return;
            if (binding.IsOnce) { m_Bindings.Remove(signal); signal.BaseListener -= OnDispatch; }
            var types = signal.GetTypes();
            foreach (var type in binding.Commands.ToArray())
            {
                // Each command is built with its public parameterless constructor rather than
                // through the injection binder, so unlike a StrangeIoC command it cannot take
                // constructor parameters.
                var cmd = (ICommand)Activator.CreateInstance(type);
                if (cmd is Command c) c.InjectionBinder = m_Injector;
                m_Injector.Inject(cmd, wanted =>
                {
                    // The first argument whose declared signal type equals the member's type is
                    // taken, then any argument that is an instance of it, so two arguments of one
                    // type pass silently; StrangeIoC throws for a signal with two values of one
                    // type.
                    for (int i = 0; i < args.Length; i++)
                        if (types[i] == wanted) return args[i];
                    for (int i = 0; i < args.Length; i++)
                        if (args[i] != null && wanted.IsInstanceOfType(args[i]) && wanted != typeof(object)) return args[i];
                    return null;
                });
                cmd.Execute();
            }
        }
    }
}

namespace strange.extensions.mediation.api
{
    public interface IView { bool registeredWithContext { get; set; } }
    public interface IMediationBinder
    {
        void Bind<TView, TMediator>();
        void Trigger(bool added, IView view);
    }
}

namespace strange.extensions.mediation.impl
{
    using strange.extensions.context.api;
    using strange.extensions.mediation.api;

    /// <summary>A view: on its Start it finds its context through the registry of view types, and leaves it on destroy.</summary>
    public class View : MonoBehaviour, IView
    {
        public bool registeredWithContext { get; set; }

        protected virtual void Start()
        {
            if (!registeredWithContext) strange.extensions.context.impl.Context.ViewAdded(this);
        }

        protected virtual void OnDestroy()
        {
            if (registeredWithContext) strange.extensions.context.impl.Context.ViewRemoved(this);
        }
    }

    public class Mediator : MonoBehaviour
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }
        public virtual void PreRegister() { }
        public virtual void OnRegister() { }
        public virtual void OnRemove() { }
    }

    public class MediationBinder : IMediationBinder
    {
        readonly strange.extensions.injector.impl.InjectionBinder m_Injector;
        readonly Dictionary<Type, Type> m_Mediators = new Dictionary<Type, Type>();

        public MediationBinder(strange.extensions.injector.impl.InjectionBinder injector) { m_Injector = injector; }

        public void Bind<TView, TMediator>() => m_Mediators[typeof(TView)] = typeof(TMediator);

        /// <summary>Added: injects the view, runs its [PostConstruct], makes its mediator, injects it and calls OnRegister. Removed: OnRemove.</summary>
        public void Trigger(bool added, IView view)
        {
            var mb = (MonoBehaviour)view;
            var mediatorType = MediatorFor(view.GetType());
            if (added)
            {
                view.registeredWithContext = true;
                m_Injector.Inject(view);
                if (mediatorType == null) return;
                var mediator = (Mediator)mb.gameObject.AddComponent(mediatorType);
                var viewType = view.GetType();
                m_Injector.Inject(mediator, t => t.IsAssignableFrom(viewType) && t != typeof(object) ? view : null);
                mediator.PreRegister();
                mediator.OnRegister();
            }
            else if (mediatorType != null)
            {
                var mediator = mb.gameObject == null ? null : (Mediator)mb.gameObject.GetComponent(mediatorType);
                if (mediator != null) { mediator.OnRemove(); UnityEngine.Object.Destroy(mediator); }
            }
        }

        Type MediatorFor(Type viewType)
        {
            for (var t = viewType; t != null; t = t.BaseType)
                if (m_Mediators.TryGetValue(t, out var m)) return m;
            return null;
        }
    }
}

namespace strange.extensions.context.impl
{
    using strange.extensions.command.impl;
    using strange.extensions.context.api;
    using strange.extensions.mediation.api;
    using strange.extensions.mediation.impl;

    /// <summary>A context: its injection binder (the context view bound as CONTEXT_VIEW), its signal-command binder and its mediation binder.
    /// Views are not under their context in the scene, so a view finds its context through the registry of view types that BindView fills.</summary>
    public class Context : IContext
    {
        static readonly Dictionary<Type, Context> s_ViewContexts = new Dictionary<Type, Context>();

        public InjectionBinder InjectionBinder { get; } = new InjectionBinder();
        public SignalCommandBinder CommandBinder { get; }
        public MediationBinder MediationBinder { get; }
        public object contextView { get; }

        public Context(object view)
        {
            contextView = view;
            CommandBinder = new SignalCommandBinder(InjectionBinder);
            MediationBinder = new MediationBinder(InjectionBinder);
            var go = (view as GameObject) ?? (view as Component)?.gameObject;
            InjectionBinder.Bind<GameObject>().ToValue(go).ToName(ContextKeys.CONTEXT_VIEW);
        }

        public virtual IContext Start()
        {
            MapBindings();
            Launch();
            return this;
        }

        protected virtual void MapBindings() { }
        public virtual void Launch() { }
        public object GetContextView() => contextView;

        /// <summary>Binds a view type to its mediator in this context, and records the context as the one the view reports to.</summary>
        protected void BindView<TView, TMediator>() where TView : IView where TMediator : Mediator
        {
            MediationBinder.Bind<TView, TMediator>();
            s_ViewContexts[typeof(TView)] = this;
        }

        public void AddView(object view) => MediationBinder.Trigger(true, (IView)view);
        public void RemoveView(object view) => MediationBinder.Trigger(false, (IView)view);

        internal static void ViewAdded(IView view)
        {
            var ctx = ContextOf(view.GetType());
            if (ctx == null) { Debug.LogWarning("A view of " + view.GetType().Name + " has no context"); return; }
            ctx.AddView(view);
        }

        internal static void ViewRemoved(IView view) => ContextOf(view.GetType())?.RemoveView(view);

        static Context ContextOf(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (s_ViewContexts.TryGetValue(t, out var c)) return c;
            return null;
        }
    }
}
