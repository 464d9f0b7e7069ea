using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>J22: leaving a location through the loading scene for the next location's scene, or for a movie and back.</summary>
public class LocationChangeTests : EngineTest, IDisposable
{
    void IDisposable.Dispose()
    {
        Dispose();
        ViolettMenuScene.IsTheEnd = false;
    }

    static AdventureManager Manager
    {
        get { return AdventureManager.Instance; }
    }

    static string ActiveScene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    /// <summary>Slimaki whose cutscene 0 is a SetLocation step; plays it and runs until the loading scene is loaded.</summary>
    static void LeaveSlimaki(Location location, Location back, string movie = null)
    {
        SlimakiScene scene = StoryScene.Start<SlimakiScene>(Location.Slimaki, new CutsceneFile().Add(
            CutsceneFile.Root(0, "Leave", -1, AdventureCutsceneMode.Utility,
                CutsceneFile.Step(CutsceneType.SetLocation, CutsceneFile.NoId, CutsceneFlags.Default, w =>
                {
                    w.Write((int)location);
                    w.Write((int)back);
                    if (movie != null)
                        w.Write(movie);
                }))));
        StoryScene.Run(() => scene.PlayCutscene(0), 1);
        Assert.True(EngineLoop.RunUntil(() => ActiveScene == "loading", 120));
    }

    /// <summary>
    /// The loading scene as it holds its objects: the main camera, the clock with its save label,
    /// and one inactive icon for each location; runs its first frame.
    /// </summary>
    static Loading LoadingScene()
    {
        GameObject camera = StoryScene.Make("Camera");
        camera.tag = "MainCamera";
        Camera cam = StoryScene.Add<Camera>(camera);
        cam.orthographic = true;
        cam.orthographicSize = 10;
        Loading loading = StoryScene.Add<Loading>(StoryScene.Make("Loading"));
        loading.clock = StoryScene.Make("Clock");
        StoryScene.Add<SpriteText>(StoryScene.Make("save_txt", loading.clock.transform));
        loading.sceneIcons = new GameObject[(int)Location.Samolot + 1];
        for (int i = 0; i < loading.sceneIcons.Length; i++)
        {
            loading.sceneIcons[i] = new GameObject("Icon" + i);
            loading.sceneIcons[i].SetActive(false);
            loading.sceneIcons[i].transform.parent = loading.transform;
        }
        StoryScene.Run(() => StoryScene.Activate(), 1);
        return loading;
    }

    [Fact]
    public void J22_SetLocationStepGoesThroughTheLoadingSceneToTheNextLocationsScene()
    {
        LeaveSlimaki(Location.Czajnik, Location.Menu);
        Assert.Equal((Location.Slimaki, Location.Czajnik), (Manager.prevLocation, Manager.currentLocation));

        Loading loading = LoadingScene();
        Assert.True(loading.sceneIcons[(int)Location.Czajnik].activeSelf);

        Assert.True(EngineLoop.RunUntil(() => ActiveScene == "czajnik", 120));
    }

    /// <summary>A location under the special ones (200) keeps the one left as its back location; a special one takes the step's.</summary>
    [Theory]
    [InlineData(Location.Czajnik, Location.Wyspa, Location.Slimaki)]
    [InlineData(Location.Menu, Location.Wyspa, Location.Wyspa)]
    public void SetLocationStepSetsTheBackLocation(Location location, Location back, Location expectedBack)
    {
        LeaveSlimaki(location, back);

        Assert.Equal((Location.Slimaki, location, expectedBack), (Manager.prevLocation, Manager.currentLocation, Manager.backLocation));
        Assert.Equal(AdventureManager.SceneEnterState.Normal, Manager.EnterState);
    }

    /// <summary>
    /// The scene is named after the location in lower case, except Slimaki's; a location with no
    /// icon has the clock moved to the right of the view (half its width, 10·16/9, less 5).
    /// </summary>
    [Theory]
    [InlineData(Location.Slimaki, "slimak", true)]
    [InlineData(Location.Samolot, "samolot", true)]
    [InlineData(Location.Menu, "menu", false)]
    public void TheLoadingSceneShowsTheLocationsIconAndLoadsItsScene(Location location, string sceneName, bool icon)
    {
        Manager.SetLocation(Location.Menu, location, Location.Menu);

        Loading loading = LoadingScene();

        Assert.Equal(icon, Array.Exists(loading.sceneIcons, i => i.activeSelf));
        Assert.Equal(icon ? 0f : 10f * 16f / 9f - 5f, loading.clock.transform.position.x, 3);
        Assert.True(EngineLoop.RunUntil(() => ActiveScene == sceneName, 120));
    }

    [Fact]
    public void AMovieLocationPlaysTheMovieSceneThenGoesBackThroughTheLoadingScene()
    {
        LeaveSlimaki(Location.Movie, Location.Wyspa, "Outro.ogv");
        Assert.Equal((Location.Movie, Location.Wyspa, "Outro.ogv"), (Manager.currentLocation, Manager.backLocation, Manager.MovieName));
        LoadingScene();
        Assert.True(EngineLoop.RunUntil(() => ActiveScene == "movie", 120));

        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            StoryScene.Add<MovieScene>(StoryScene.Make("Movie"));
            StoryScene.Activate();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "loading", 120));
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Contains("Playing movie Outro.mp4", log.ToString());
        Assert.True(ViolettMenuScene.IsTheEnd);
        Assert.Equal((Location.Movie, Location.Wyspa), (Manager.prevLocation, Manager.currentLocation));
        LoadingScene();
        Assert.True(EngineLoop.RunUntil(() => ActiveScene == "wyspa", 120));
    }
}
