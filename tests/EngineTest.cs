using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a clean world: every object destroyed, time and input cleared, and a
/// persistent data folder of its own (every scene start writes save files).
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    private readonly string folderBefore = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");

    protected EngineTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
        EngineLoop.Reset();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folderBefore);
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
    }

    /// <summary>Runs frames until every coroutine has ended (the loading it waited on is over).</summary>
    protected static void RunUntilIdle(int maxFrames = 600)
    {
        Assert.True(EngineLoop.RunUntil(() => Time.frameCount > 1 && EngineLoop.RunningCoroutines == 0, maxFrames));
    }
}
