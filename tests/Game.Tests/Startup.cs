using System;
using System.IO;
using Xunit;

// the engine stand-in's state is static: the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts the program as the start does, with saves of its own.</summary>
    public static class Startup
    {
        public static string Run()
        {
            var saves = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Start.Boot.Run(saves);
            return saves;
        }
    }
}
