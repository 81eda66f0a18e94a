using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one player per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh launch of the player with its own empty saved data.</summary>
public abstract class GameTest : IDisposable
{
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Host.EchoLog = false;
        Host.DataPath = dataPath;
        Host.Restart();
    }

    public void Dispose()
    {
        Host.Restart();
        if (Directory.Exists(dataPath))
            Directory.Delete(dataPath, true);
    }
}
