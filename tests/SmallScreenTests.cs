/*
 * Drives the bestiary scene and several small screens (demo end, saving clock, controller
 * notification, splash hardware check) through the engine loop. Each scene is built by hand:
 * objects start inactive, get their inspector fields, and are activated together so every Awake
 * sees a whole scene. Input is simulated by setting touches or the mouse position and running a
 * frame, then pushing began and ended phases onto a button's BroadcastCollider. Tests then run
 * frames with EngineLoop.RunUntil against a frame limit and check materials, animations, scene
 * names, times and alpha values.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>J32 bestiary and J33 small screens.</summary>
public class SmallScreenTests : EngineTest
{
    /// <summary>
    /// Runs before every test, as xUnit makes a new instance per test; it initializes the platform
    /// so that Localization.Instance exists for the localized texts checked later.
    /// </summary>
    public SmallScreenTests()
    {
        Platform.Initialize();
        Assert.NotNull(Localization.Instance);
    }


    static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>A one-second fade clip whose end calls Fade.OnFinished, as the fade's animation does.</summary>
    static Fade MakeFade(Transform parent)
    {
        // "fadeIn" gets intParameter 0 and "fadeOut" gets 1, the same pairing StoryScene.FadeClip
        // uses.
        GameObject go = Child("Fade", parent);
        go.AddComponent<MeshRenderer>();
        Animation animation = go.AddComponent<Animation>();
        string[] names = { "fadeIn", "fadeOut" };
        for (int i = 0; i < names.Length; i++)
            Hud.Clip(animation, names[i], 1f).AddEvent(new AnimationEvent { functionName = "OnFinished", time = 1f, intParameter = i });
        return go.AddComponent<Fade>();
    }

    // ---- J32 bestiary ----

    /// <summary>
    /// The bestiary scene: the book with its four clips and two page materials, the back button,
    /// the touch pad, the fade, sound, the main camera and the managers the scene holds.
    /// </summary>
    static BestiariuszScene Bestiary()
    {
        GameObject root = new GameObject("Bestiariusz");
        // The root stays inactive until every field is set, so the scene's Awake sees the finished
        // book, buttons and fade.
        root.SetActive(false);
        GameObject camera = Child("Main Camera", root.transform);
        camera.tag = "MainCamera";
        BestiariuszScene scene = root.AddComponent<BestiariuszScene>();
        scene.cam = camera.AddComponent<Camera>();
        Child("TraceCollider", root.transform).AddComponent<TraceCollider>();
        Child("GamePadManager", root.transform).AddComponent<GamePadManager>();
        scene.soundSystem = Child("SoundSystem", root.transform).AddComponent<SoundSystem>();
        scene.fade = MakeFade(root.transform);

        scene.ksiega = Child("Ksiega", root.transform);
        scene.ksiega.transform.position = new Vector3(0f, 0f, 10f);
        Animation book = scene.ksiega.AddComponent<Animation>();
        book.playAutomatically = false;
        // All four book clips last 0.5 seconds; BookIdle turns true once the one playing ends.
        foreach (string clip in new[] { Anim.Left, Anim.Right, Anim.Open, Anim.Close })
            Hud.Clip(book, clip, 0.5f);
        // Two page renderers sit at opposite corners, (-2, -1.5) and (2, 1.5), at depth 10, the
        // same depth as the book.
        foreach (Vector3 corner in new[] { new Vector3(-2f, -1.5f, 10f), new Vector3(2f, 1.5f, 10f) })
            Child("Kartka", scene.ksiega.transform).AddComponent<MeshRenderer>().transform.position = corner;
        scene.matLewy = new Material();
        scene.matPrawy = new Material();
        scene.zaslepy = new[] { Child("Zaslepa", scene.ksiega.transform) };
        scene.zaslepyLeft = new[] { Child("ZaslepaLewa", scene.ksiega.transform) };
        scene.zaslepyRight = new[] { Child("ZaslepaPrawa", scene.ksiega.transform) };

        scene.back = StoryScene.Button<Button>(Child("Back", root.transform));
        scene.pad = StoryScene.Button<ButtonBase>(Child("Pad", root.transform));
        scene.AllowedButtons = new ButtonBase[] { scene.back };
        root.SetActive(true);
        return scene;
    }

    /// <summary>Only these bestiary pages found.</summary>
    static void FoundPages(params int[] pages)
    {
        // Sets every page up to BestiaryPageCount, so pages not listed are switched off;
        // FoundPages(0, 2) leaves pages 0 and 2 found and all others hidden.
        for (int i = 0; i < ViolettPlayerPrefs.BestiaryPageCount; i++)
            ViolettPlayerPrefs.SetBestiaryPageAvailability(i, Array.IndexOf(pages, i) >= 0);
    }

    /// <summary>A finger tapping the book at screen x, then lifted.</summary>
    static void Tap(BestiariuszScene scene, float x)
    {
        // The touch is set and a frame run before the pad's phases are pushed, so the finger's x
        // is current when the tap arrives.
        EngineLoop.SetTouches(new Touch { position = new Vector2(x, 360f), phase = TouchPhase.Began });
        EngineLoop.Frame();
        scene.pad.broadCollider.AddInputPhase(InputPhase.InputBegan, true);
        scene.pad.broadCollider.AddInputPhase(InputPhase.InputEnded, true);
        // Clearing the touches and running another frame lifts the finger, so the next Tap starts
        // fresh.
        EngineLoop.SetTouches();
        EngineLoop.Frame();
    }

    static bool BookIdle(BestiariuszScene scene)
    {
        return !scene.ksiega.GetComponent<Animation>().isPlaying;
    }

    [Fact]
    public void J32_TheBestiaryOpensOnTheFirstPageAndATapOnTheRightTurnsToTheNextFoundOne()
    {
        FoundPages(0, 2);
        BestiariuszScene scene = Bestiary();
        // Waits past the second frame and until the book stops animating, giving up after 120
        // frames.
        Assert.True(EngineLoop.RunUntil(() => Time.frameCount > 2 && BookIdle(scene), 120));
        // With pages 0 and 2 found, the list holds papier1 and papier3 followed by the blank
        // pusta, and the opening spread shows papier1 on the right.
        Assert.Equal(new[] { "papier1", "papier3", "pusta" }, scene.pages);
        Assert.Equal("papier1", scene.matPrawy.mainTexture.name);

        Tap(scene, 1000f);
        Assert.True(EngineLoop.RunUntil(() => BookIdle(scene), 120));

        // After one turn the previous page moves to the left material and the next found page,
        // papier3, shows on the right.
        Assert.Equal("papier1", scene.matLewy.mainTexture.name);
        Assert.Equal("papier3", scene.matPrawy.mainTexture.name);
    }

    [Theory]
    [InlineData(0, 200f)]
    [InlineData(2, 1000f)]
    public void TheBookTurnsNeitherBackFromTheFirstPageNorOnFromTheBlankLast(int turnsFirst, float x)
    {
        FoundPages(0, 2);
        BestiariuszScene scene = Bestiary();
        Assert.True(EngineLoop.RunUntil(() => Time.frameCount > 2 && BookIdle(scene), 120));
        for (int i = 0; i < turnsFirst; i++)
        {
            Tap(scene, 1000f);
            Assert.True(EngineLoop.RunUntil(() => BookIdle(scene), 120));
        }
        Texture shown = scene.matPrawy.mainTexture;

        Tap(scene, x);

        // Checked without further waiting: had the tap turned a page, the book's clip would be
        // playing.
        Assert.True(BookIdle(scene));
        Assert.Same(shown, scene.matPrawy.mainTexture);
    }

    [Fact]
    public void BackClosesTheBookAndLoadsTheMenuAfterTheFade()
    {
        FoundPages(0);
        BestiariuszScene scene = Bestiary();
        // Also waits for the opening fade to end before pressing back.
        Assert.True(EngineLoop.RunUntil(() => Time.frameCount > 2 && BookIdle(scene) && !scene.fade.IsFading, 120));

        scene.back.broadCollider.AddInputPhase(InputPhase.InputBegan, true);
        // Pressing back starts the Close clip at once, within the same call and before any frame
        // runs.
        Assert.True(scene.ksiega.GetComponent<Animation>().IsPlaying(Anim.Close));

        // The menu scene is expected once the close and fade are over, within 120 frames.
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "menu", 120));
    }

    // ---- J33 small screens ----

    [Fact]
    public void J33_TheDemoEndScreenLeavesForTheMenuAndBuyingStaysAStub()
    {
        GameObject root = new GameObject("DemoExit");
        // The object stays inactive while the buttons are assigned, so DemoExit's Awake finds them
        // set.
        root.SetActive(false);
        DemoExit demo = root.AddComponent<DemoExit>();
        demo.exitBtn = StoryScene.Button<Button>(Child("Exit", root.transform));
        demo.buyButton = StoryScene.Button<Button>(Child("Buy", root.transform));
        root.SetActive(true);
        EngineLoop.Frame();
        string before = SceneManager.GetActiveScene().name;

        // Buying does nothing but keep the cursor visible: after five frames the scene is
        // unchanged.
        demo.buyButton.broadCollider.AddInputPhase(InputPhase.InputBegan, true);
        EngineLoop.Frames(5);
        Assert.Equal(before, SceneManager.GetActiveScene().name);
        Assert.True(Cursor.visible);

        demo.exitBtn.broadCollider.AddInputPhase(InputPhase.InputBegan, true);
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "menu", 10));
    }

    /// <summary>The saving clock with its two texts, as the scenes hold it.</summary>
    static SavingClock Clock(bool active = true)
    {
        GameObject go = new GameObject("SavingClock");
        // Built inactive with save_txt and save_shadow children, each a MeshRenderer with
        // SpriteText, then activated only if asked.
        go.SetActive(false);
        foreach (string name in new[] { "save_txt", "save_shadow" })
        {
            GameObject text = Child(name, go.transform);
            text.AddComponent<MeshRenderer>();
            text.AddComponent<SpriteText>();
        }
        SavingClock clock = go.AddComponent<SavingClock>();
        go.SetActive(active);
        return clock;
    }

    static void InScene(string name)
    {
        // SceneManager.LoadScene finishes on the following frame, so one frame is run before the
        // test goes on.
        SceneManager.LoadScene(name);
        EngineLoop.Frame();
    }

    /// <summary>
    /// In slimaki the clock is expected to stay 4 seconds, and in menu 2 seconds.
    /// </summary>
    [Theory]
    [InlineData("slimaki", 4f)]
    [InlineData("menu", 2f)]
    public void TheSavingClockShowsTheSavingTextForItsTimeAndKeepsAcrossScenes(string sceneName, float seconds)
    {
        InScene(sceneName);
        SavingClock clock = Clock();
        EngineLoop.Frame();
        // Turning the object off and on shows the clock again, and the time of that showing is
        // kept to measure how long it stays.
        clock.gameObject.SetActive(false);
        clock.gameObject.SetActive(true);
        float shown = Time.time;

        Assert.Equal(Localization.current["M_SavingText"], clock.transform.Find("save_txt").GetComponent<SpriteText>().Text);
        Assert.Equal(Localization.current["M_SavingText"], clock.transform.Find("save_shadow").GetComponent<SpriteText>().Text);
        // The clock hides itself by deactivating its object; up to 600 frames are allowed.
        Assert.True(EngineLoop.RunUntil(() => !clock.gameObject.activeSelf, 600));
        Assert.InRange(Time.time - shown, seconds, seconds + 0.1f);

        // Loading another scene must leave the clock alive and still the Instance.
        InScene("loading");
        Assert.True(clock);
        Assert.Same(clock, SavingClock.Instance);
    }

    [Fact]
    public void InTheLoadingSceneTheSavingClockStaysHiddenWithoutError()
    {
        InScene("loading");
        // Console output is captured so the test can scan what the engine logged; the finally
        // restores the console and echoes the log.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        SavingClock clock;
        try
        {
            clock = Clock();
            EngineLoop.Frames(2);
        }
        finally
        {
            Console.SetOut(console);
            console.Write(log.ToString());
        }

        // In the loading scene the clock ends hidden, and no logged line mentions Error.
        Assert.False(clock.gameObject.activeSelf);
        Assert.DoesNotContain("Error", log.ToString());
    }

    [Fact]
    public void ASecondSavingClockRemovesItself()
    {
        SavingClock first = Clock();
        SavingClock second = Clock();
        EngineLoop.Frame();

        Assert.True(first);
        // The second clock is destroyed within one frame, so Unity's bool test gives false for it,
        // while the first stays the Instance.
        Assert.False(second);
        Assert.Same(first, SavingClock.Instance);
    }

    /// <summary>The controller notification panel with its text, kept across scenes.</summary>
    static ControllerNotification Notification()
    {
        GameObject go = new GameObject("ControllerNotification");
        go.SetActive(false);
        ControllerNotification notification = go.AddComponent<ControllerNotification>();
        notification.panel = Child("Panel", go.transform).AddComponent<CanvasGroup>();
        Child("Text", notification.panel.transform).AddComponent<Text>();
        go.SetActive(true);
        EngineLoop.Frame();
        return notification;
    }

    [Fact]
    public void AControllerNotificationRisesToFullThenFadesAwayAndTheSameTextIsNotRepeated()
    {
        ControllerNotification notification = Notification();
        Text text = notification.panel.GetComponentInChildren<Text>();
        // highest keeps the peak alpha seen across frames, since the fade rises and falls between
        // checks.
        float highest = 0f;

        notification.FadeOut("Controller disconnected");
        Assert.True(EngineLoop.RunUntil(() =>
        {
            highest = Mathf.Max(highest, notification.panel.alpha);
            // Passes only after the panel has nearly reached full alpha (above 0.95) and then
            // returned to exactly 0, within 300 frames.
            return highest > 0.95f && notification.panel.alpha == 0f;
        }, 300));
        Assert.Equal("Controller disconnected", text.text);

        // Asking again with the same text shows nothing: alpha stays 0 over ten frames.
        notification.FadeOut("Controller disconnected");
        EngineLoop.Frames(10);
        Assert.Equal(0f, notification.panel.alpha);
    }

    /// <summary>The splash with one logo node and the hardware check.</summary>
    static PellaRaRequirementsChecker SplashWithCheck()
    {
        GameObject root = new GameObject("Splash");
        root.SetActive(false);
        SplashScene splash = root.AddComponent<SplashScene>();
        GameObject logo = Child("Logo", root.transform);
        Animation animation = logo.AddComponent<Animation>();
        AnimationClip clip = Hud.Clip(animation, "logo", 2f);
        // The logo clip lasts 2 seconds and calls OnFinished at its end; it is also the
        // animation's default clip.
        clip.AddEvent(new AnimationEvent { functionName = "OnFinished", time = 2f });
        animation.clip = clip;
        logo.AddComponent<SplashNode>();
        splash.logoAnim = animation;
        splash.error = Child("Error", root.transform);
        splash.error.SetActive(false);
        PellaRaRequirementsChecker checker = root.AddComponent<PellaRaRequirementsChecker>();
        checker.splash = splash;
        root.SetActive(true);
        return checker;
    }

    /// <summary>
    /// Shader level 50 with memory 1024 passes; shader level 10, or memory 32, stops the splash.
    /// </summary>
    [Theory]
    [InlineData(50, 1024, false)]
    [InlineData(10, 1024, true)]
    [InlineData(50, 32, true)]
    public void AWeakGraphicsCardStopsTheSplashWithAMessage(int shaderLevel, int memory, bool stopped)
    {
        // These SystemInfo values are set for the test and put back to 50 and 1024 in finally, so
        // later tests see a passing machine.
        SystemInfo.shaderLevel = shaderLevel;
        SystemInfo.memorySize = memory;
        try
        {
            PellaRaRequirementsChecker checker = SplashWithCheck();
            EngineLoop.Frame();

            // The engine's GUI pass.
            checker.SendMessage("OnGUI");
            // The wait's result is not asserted: in stopped cases the menu never loads and the
            // loop just runs out its 300 frames.
            EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "menu", 300);

            Assert.Equal(stopped, SceneManager.GetActiveScene().name != "menu");
            // A stopped splash freezes time (timeScale 0) and disables splash input, while a
            // passing one leaves timeScale at 1.
            Assert.Equal(stopped ? 0f : 1f, Time.timeScale);
            Assert.Equal(!stopped, checker.splash.inputEnabled);
        }
        finally
        {
            SystemInfo.shaderLevel = 50;
            SystemInfo.memorySize = 1024;
        }
    }

    [Fact]
    public void AMouseClickOnTheRightOfTheBookTurnsToTheNextPage()
    {
        FoundPages(0, 2);
        BestiariuszScene scene = Bestiary();
        Assert.True(EngineLoop.RunUntil(() => Time.frameCount > 2 && BookIdle(scene), 120));

        // Works like Tap but with the mouse at x = 1000 instead of a touch; one turn from the
        // opening spread puts papier3 on the right.
        EngineLoop.SetMousePosition(new Vector3(1000f, 360f, 0f));
        EngineLoop.Frame();
        scene.pad.broadCollider.AddInputPhase(InputPhase.InputBegan, true);
        scene.pad.broadCollider.AddInputPhase(InputPhase.InputEnded, true);
        Assert.True(EngineLoop.RunUntil(() => BookIdle(scene), 120));

        Assert.Equal("papier3", scene.matPrawy.mainTexture.name);
    }
}
