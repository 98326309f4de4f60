// Stand-in for StrangeIoC's injector (strange.extensions.injector): [Inject], [Inject(name)], [PostConstruct] and a binder of types to values, singletons and classes, shared across contexts where asked.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Constructor)]
public class Inject : Attribute
{
    public Inject() { }
    public Inject(object name) { this.name = name; }
    public object name { get; set; }
}

[AttributeUsage(AttributeTargets.Method)]
public class PostConstruct : Attribute { }

namespace strange.extensions.injector.api
{
    public interface IInjectionBinding
    {
        IInjectionBinding To<T>();
        IInjectionBinding ToValue(object value);
        IInjectionBinding ToSingleton();
        IInjectionBinding ToName(object name);
        IInjectionBinding CrossContext();
    }

    public interface IInjectionBinder
    {
        IInjectionBinding Bind<T>();
        IInjectionBinding Bind(Type type);
        T GetInstance<T>();
        T GetInstance<T>(object name);
        object GetInstance(Type type, object name = null);
        object Inject(object target);
        void Unbind<T>();
    }
}

namespace strange.extensions.injector.impl
{
    using strange.extensions.injector.api;

    public class InjectionBinding : IInjectionBinding
    {
        internal readonly Type Key;
        internal object Name;
        internal Type Concrete;
        internal object Value;
        internal bool HasValue, Singleton, IsCrossContext;
        readonly InjectionBinder m_Binder;

        internal InjectionBinding(InjectionBinder binder, Type key) { m_Binder = binder; Key = key; Concrete = key; }

        public IInjectionBinding To<T>() { Concrete = typeof(T); return this; }
        public IInjectionBinding ToValue(object value) { Value = value; HasValue = true; Singleton = true; return this; }
        public IInjectionBinding ToSingleton() { Singleton = true; return this; }
        public IInjectionBinding ToName(object name) { m_Binder.Rename(this, name); return this; }
        public IInjectionBinding CrossContext()
        {
            IsCrossContext = true;
            if (m_Binder != InjectionBinder.CrossContextBinder) InjectionBinder.CrossContextBinder.Put(this);
            return this;
        }

        internal object Resolve(InjectionBinder binder)
        {
            if (HasValue) return Value;
            // This uses the parameterless constructor, public or not, and fills no constructor
            // parameters, while StrangeIoC can inject through a constructor.
            var instance = Activator.CreateInstance(Concrete, true);
            if (Singleton) { Value = instance; HasValue = true; }
            binder.Inject(instance);
            return instance;
        }
    }

    public class InjectionBinder : IInjectionBinder
    {
        /// <summary>The bindings marked CrossContext, seen from every context.</summary>
        public static readonly InjectionBinder CrossContextBinder = new InjectionBinder();
        readonly Dictionary<(Type, object), InjectionBinding> m_Bindings = new Dictionary<(Type, object), InjectionBinding>();

        public IInjectionBinding Bind<T>() => Bind(typeof(T));
        public IInjectionBinding Bind(Type type)
        {
            var b = new InjectionBinding(this, type);
            m_Bindings[(type, null)] = b;
            return b;
        }
        internal void Put(InjectionBinding b) => m_Bindings[(b.Key, b.Name)] = b;
        internal void Rename(InjectionBinding b, object name)
        {
            if (m_Bindings.TryGetValue((b.Key, b.Name), out var cur) && cur == b) m_Bindings.Remove((b.Key, b.Name));
            b.Name = name;
            Put(b);
            if (b.IsCrossContext && this != CrossContextBinder) CrossContextBinder.Put(b);
        }
        public void Unbind<T>() => m_Bindings.Remove((typeof(T), null));

        public T GetInstance<T>() => (T)GetInstance(typeof(T), null);
        public T GetInstance<T>(object name) => (T)GetInstance(typeof(T), name);
        public object GetInstance(Type type, object name = null)
        {
            var b = Find(type, name) ?? throw new InvalidOperationException("InjectionBinder has no binding for " + type.Name + (name == null ? "" : " named " + name));
            return b.Resolve(this);
        }

        internal InjectionBinding Find(Type type, object name)
        {
            if (m_Bindings.TryGetValue((type, name), out var b)) return b;
            if (this != CrossContextBinder && CrossContextBinder.m_Bindings.TryGetValue((type, name), out b)) return b;
            return null;
        }

        /// <summary>Fills the [Inject] fields and properties of the target, then calls its [PostConstruct] methods.</summary>
        public object Inject(object target) => Inject(target, null);

        public object Inject(object target, Func<Type, object> extra)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var type = target.GetType();
            foreach (var p in type.GetProperties(flags))
            {
                var attr = p.GetCustomAttribute<Inject>(true);
                if (attr == null || !p.CanWrite) continue;
                p.SetValue(target, Resolve(p.PropertyType, attr.name, extra, type.Name + "." + p.Name));
            }
            for (var t = type; t != null; t = t.BaseType)
                foreach (var f in t.GetFields(flags | BindingFlags.DeclaredOnly))
                {
                    var attr = f.GetCustomAttribute<Inject>(true);
                    if (attr != null) f.SetValue(target, Resolve(f.FieldType, attr.name, extra, type.Name + "." + f.Name));
                }
            foreach (var m in type.GetMethods(flags).Where(m => m.IsDefined(typeof(PostConstruct), true)))
                m.Invoke(target, null);
            return target;
        }

        object Resolve(Type type, object name, Func<Type, object> extra, string where)
        {
            if (name == null && extra != null)
            {
                var v = extra(type);
                if (v != null) return v;
            }
            var b = Find(type, name);
            // This throws InvalidOperationException where StrangeIoC throws its own
            // InjectionException.
            if (b == null) throw new InvalidOperationException("Injection of " + where + " failed: no binding for " + type.Name + (name == null ? "" : " named " + name));
            return b.Resolve(this);
        }
    }
}
