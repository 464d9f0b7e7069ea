using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a clean world: every object destroyed, time and input cleared.</summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        EngineLoop.Reset();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
    }

    /// <summary>Runs frames until every coroutine has ended (the loading it waited on is over).</summary>
    protected static void RunUntilIdle(int maxFrames = 600)
    {
        Assert.True(EngineLoop.RunUntil(() => Time.frameCount > 1 && EngineLoop.RunningCoroutines == 0, maxFrames));
    }
}
