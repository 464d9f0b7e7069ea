/*
 * Checks the GameManager boot: it loads the splash scene from the asset bundle under streaming
 * assets and survives that load. When two managers are created, only one is kept. When a bundle
 * asset is missing, loading stops and an error is logged.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : EngineTest
{
    [Fact]
    public void J01_GameManagerLoadsSplashThroughTheAssetBundleManager()
    {
        GameObject boot = new GameObject("GameManager");
        GameManager manager = boot.AddComponent<GameManager>();

        RunUntilIdle();

        Assert.Equal("splash", SceneManager.GetActiveScene().name);
        Assert.Same(manager, GameManager.Instance);
        // Unity's bool test on the object stays true only if the scene load did not destroy it.
        Assert.True(boot, "the manager is kept across the scene load");
        Assert.NotNull(manager.commonDummy);
        Assert.NotNull(manager.SoundPlayerPrefab.GetComponent<SoundPlayer>());
    }

    [Fact]
    public void ASecondGameManagerDestroysItselfAndTheFirstStays()
    {
        GameManager first = new GameObject("GameManager").AddComponent<GameManager>();
        GameObject second = new GameObject("GameManager (2)");
        second.AddComponent<GameManager>();

        EngineLoop.Frame();

        // The later manager destroys its own object within one frame.
        Assert.False(second);
        Assert.Same(first, GameManager.Instance);
    }

    [Fact]
    public void AnAssetTheBundleDoesNotHoldStopsTheLoading()
    {
        string prefab = Path.Combine(Application.streamingAssetsPath, "MyAssetBundle/common/Assets/PostProcessGUI.prefab");
        // The prefab is moved aside and moved back in finally, so other tests find the bundle
        // whole.
        File.Move(prefab, prefab + ".away");
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
            RunUntilIdle();

            Assert.Contains("Error loading PostProcessGUI.prefab", log.ToString());
            // Loading stops at the missing prefab, leaving SoundPlayerPrefab null.
            Assert.Null(manager.SoundPlayerPrefab);
        }
        finally
        {
            Console.SetOut(console);
            File.Move(prefab + ".away", prefab);
        }
    }
}
