// Stand-in for StrangeIoC namespaces that the game's files name in `using` lines only: one marker type each, so the lines resolve.
namespace strange.extensions.injector { public enum InjectionBindingType { DEFAULT, VALUE, SINGLETON } }
namespace strange.extensions.dispatcher.api { public interface IDispatcher { } }
namespace strange.extensions.dispatcher.eventdispatcher.api { public interface IEvent { } }
namespace strange.extensions.dispatcher.eventdispatcher.impl { public class TmEvent { } }
namespace strange.extensions.sequencer.api { public interface ISequencer { } }
namespace strange.extensions.pool.api { public interface IPool { } }
namespace strange.extensions.pool.impl { public class Pool { } }
namespace strange.extensions.implicitBind { public class ImplicitBinder { } }
namespace strange.extensions.mvcs.impl { public class MVCSContext { } }
