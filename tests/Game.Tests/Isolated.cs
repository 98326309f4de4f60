using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

namespace Game.Tests
{
    /// <summary>
    /// Runs a test in a fresh load of the game's assemblies, as a new process of the player would be:
    /// the game's static state (singletons, paths, the engine) starts anew for each test.
    /// </summary>
    public static class Isolated
    {
        sealed class GameLoadContext : AssemblyLoadContext
        {
            /// <summary>
            /// Only these assemblies are loaded anew. All others come from the default context, so
            /// their types and statics are shared with the runner.
            /// </summary>
            static readonly string[] s_Own = { "Game", "Stubs", "Start", "Game.Tests" };
            readonly string m_Dir = Path.GetDirectoryName(typeof(Isolated).Assembly.Location);

            public GameLoadContext() : base("game", isCollectible: true) { }

            protected override Assembly Load(AssemblyName name) =>
                Array.IndexOf(s_Own, name.Name) >= 0 ? LoadFromAssemblyPath(Path.Combine(m_Dir, name.Name + ".dll")) : null;
        }

        /// <summary>Called first in a test: outside, runs the same test in a fresh load and returns true (the caller returns); inside, returns false.</summary>
        public static bool Enter(object test, [CallerMemberName] string method = null)
        {
            // Inside the fresh load this assembly belongs to the game context, so the test body
            // runs.
            if (AssemblyLoadContext.GetLoadContext(typeof(Isolated).Assembly) != AssemblyLoadContext.Default) return false;
            var context = new GameLoadContext();
            try
            {
                // The test class is looked up by name in the fresh copy of this assembly. The
                // caller's instance is the default-load type and cannot be used.
                var type = context.LoadFromAssemblyName(typeof(Isolated).Assembly.GetName()).GetType(test.GetType().FullName);
                // The reflection wrapper is unwrapped so the test's own assertion failure is
                // reported with its stack.
                try { type.GetMethod(method).Invoke(Activator.CreateInstance(type), null); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            finally
            {
                // The context is unloaded even when the test fails, so each test's load can be
                // collected.
                context.Unload();
            }
            return true;
        }
    }
}
