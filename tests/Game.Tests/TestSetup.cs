using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The scripts share one scene and one frame loop, as in the Unity player: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
    /// <summary>Each test run keeps its saved data in a fresh folder of its own.</summary>
    [ModuleInitializer]
    internal static void Init()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
    }
}
