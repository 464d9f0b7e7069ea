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
        Assert.True(boot, "the manager is kept across the scene load");
    }

    [Fact]
    public void ASecondGameManagerDestroysItselfAndTheFirstStays()
    {
        GameManager first = new GameObject("GameManager").AddComponent<GameManager>();
        GameObject second = new GameObject("GameManager (2)");
        second.AddComponent<GameManager>();

        EngineLoop.Frame();

        Assert.False(second);
        Assert.Same(first, GameManager.Instance);
    }
}
