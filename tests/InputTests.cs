/*
 * Checks input handling: pad and mouse mode switching through Platform.InputManagerScript, pad
 * focus moving between Buttons under a GamePadManager, CursorScript's pointer modes, textures and
 * locks, and presses or touches reaching a BroadcastCollider through TraceCollider or a
 * SwipeDetector. Tests set axes, buttons, keys, mouse and touches through EngineLoop, then step
 * frames and read the result. The screen is 1280×720, so with MakeCamera's half-height 10 a screen
 * point maps to world x = (px − 640)/640 · 17.78 and y = (py − 360)/360 · 10.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>J08 input modes and J09 pointer input to scene objects.</summary>
public class InputTests : EngineTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with the platform
    /// initialised and NoSwipe off, including after the test that turns it on.
    /// </summary>
    public InputTests()
    {
        Platform.Initialize();
        ViolettPlayerPrefs.NoSwipe = false;
    }

    /// <summary>A desktop button on its own collider, as the menu scenes hold them.</summary>
    internal static Button MakeButton(string name, Vector3 position)
    {
        // Collider, Button and BroadcastCollider all sit on one object, and the button receives
        // its input through broadCollider.
        GameObject go = new GameObject(name);
        go.transform.position = position;
        go.AddComponent<BoxCollider>();
        Button button = go.AddComponent<Button>();
        button.broadCollider = go.AddComponent<BroadcastCollider>();
        return button;
    }

    /// <summary>An orthographic camera of half-height 10 looking down +z from z -10.</summary>
    internal static Camera MakeCamera(string name)
    {
        GameObject go = new GameObject(name);
        // At z -10 facing +z, objects at z 0..5 lie in front; with half-height 10 on a 16:9
        // screen, the view spans x ±17.78.
        go.transform.position = new Vector3(0f, 0f, -10f);
        Camera camera = go.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 10f;
        return camera;
    }

    /// <summary>The pointer, as the game UI holds it: a sprite on a renderer, drawn by cam.</summary>
    internal static CursorScript MakeCursor(Camera cam, bool withSprite = true, CursorScript.CursorMode? mode = null)
    {
        GameObject go = new GameObject("Cursor");
        // The object stays inactive while components are added, so CursorScript's Awake and
        // OnEnable run only at SetActive(true), after cam and mode are assigned.
        go.SetActive(false);
        go.AddComponent<MeshRenderer>();
        if (withSprite)
            go.AddComponent<Sprite>();
        CursorScript cursor = go.AddComponent<CursorScript>();
        cursor.cam = cam;
        // A null mode keeps the component's default.
        cursor.mode = mode ?? cursor.mode;
        go.SetActive(true);
        return cursor;
    }

    /// <summary>A pad stick pushed and let go: the input manager switches once it is released.</summary>
    internal static void PushAndReleaseStick()
    {
        // One frame pushed, one frame released: the switch to the pad happens on the release
        // frame.
        EngineLoop.SetAxis("Vertical_Win", -1f);
        EngineLoop.Frame();
        EngineLoop.SetAxis("Vertical_Win", 0f);
        EngineLoop.Frame();
    }

    [Fact]
    public void J08_PadInputTakesOverMovesMenuFocusAndTheMouseTakesItBack()
    {
        GamePadManager pad = new GameObject("GamePadManager").AddComponent<GamePadManager>();
        Button newGame = MakeButton("NewGame", new Vector3(0f, 2f, 0f));
        Button options = MakeButton("Options", Vector3.zero);
        newGame.padDown = options;
        options.padUp = newGame;
        int accepted = 0;
        options.OnClick += (phase, b) => accepted += phase == InputPhase.InputBegan ? 1 : 0;
        List<InputMode> changes = new List<InputMode>();
        Platform.InputManagerScript.InputChanged += changes.Add;
        pad.AllowedButtons = new ButtonBase[] { newGame, options };
        pad.Current = newGame;
        EngineLoop.Frame();
        // Current is set, but the mode is still mouse, so no focus is drawn.
        Assert.False(newGame.hasFocus, "no pad focus is shown while the mouse is in use");

        EngineLoop.SetAxis("Vertical_Win", -1f);
        EngineLoop.Frame();
        // While the stick is held the mouse mode stays and movement.y reads 0, so the first push
        // does not move focus.
        Assert.True(Platform.InputManagerScript.UseMouseAndKeyboard, "the pad takes over only once released");
        Assert.Equal(0f, Platform.InputManagerScript.movement.y);
        EngineLoop.SetAxis("Vertical_Win", 0f);
        EngineLoop.Frame();
        // Exactly one change so far, to GamePad, and the focus appears on the current button.
        Assert.Equal(new[] { InputMode.GamePad }, changes);
        Assert.True(newGame.hasFocus);

        // Three frames down move the focus once, from NewGame to its padDown, Options.
        EngineLoop.SetAxis("Vertical_Win", -1f);
        EngineLoop.Frames(3);
        EngineLoop.SetAxis("Vertical_Win", 0f);
        Assert.True(options.hasFocus);
        Assert.False(newGame.hasFocus);

        // Two frames of Submit count one acceptance, since only InputBegan increments accepted.
        EngineLoop.SetButton("Submit_Win", true);
        EngineLoop.Frames(2);
        EngineLoop.SetButton("Submit_Win", false);
        Assert.Equal(1, accepted);

        // A mouse move hands control back and clears the pad focus.
        EngineLoop.SetMousePosition(new Vector3(300f, 200f, 0f));
        EngineLoop.Frames(2);
        Assert.Equal(new[] { InputMode.GamePad, InputMode.MouseAndKeyboard }, changes);
        Assert.False(options.hasFocus);
    }

    [Fact]
    public void TheCursorStickMovesThePointerUntilTheMouseMoves()
    {
        Camera cam = MakeCamera("CameraUI");
        CursorScript cursor = MakeCursor(cam);
        EngineLoop.SetMousePosition(new Vector3(640f, 360f, 0f));
        EngineLoop.Frame();
        // The mouse at the screen centre puts the pointer at world x 0.
        Assert.Equal(0f, cursor.transform.position.x, 3);
        Assert.True(cursor.UseMouse);
        PushAndReleaseStick();

        // Ten frames of the cursor stick move the pointer right, to between 3 and 10 with y
        // unchanged, and turn UseMouse off.
        EngineLoop.SetAxis("CursorHorizontal_Win", 1f);
        EngineLoop.Frames(10);
        EngineLoop.SetAxis("CursorHorizontal_Win", 0f);
        Assert.False(cursor.UseMouse);
        Assert.InRange(cursor.transform.position.x, 3f, 10f);
        Assert.Equal(0f, cursor.transform.position.y, 3);

        // Mouse to (960, 540): x = 320/640 · 17.78 ≈ 8.889 and y = 180/360 · 10 = 5, and the mouse
        // is in use again.
        EngineLoop.SetMousePosition(new Vector3(960f, 540f, 0f));
        EngineLoop.Frame();
        Assert.True(cursor.UseMouse);
        Assert.Equal(8.889f, cursor.transform.position.x, 2);
        Assert.Equal(5f, cursor.transform.position.y, 2);
    }

    [Fact]
    public void TheHardwareShieldCursorShowsTheShieldTexture()
    {
        CursorScript cursor = MakeCursor(MakeCamera("CameraUI"));
        cursor.mode = CursorScript.CursorMode.Hardware;
        // Current is static and is set before the frame that applies it.
        CursorScript.Current = AdventureItemHintIcon.Shield;

        EngineLoop.Frame();

        Assert.NotNull(UnityEngine.Cursor.texture);
        Assert.Equal("Shield", UnityEngine.Cursor.texture.name);
    }

    [Fact]
    public void APointerWithoutASpriteFallsBackToTheHardwareCursor()
    {
        // Without a Sprite component the cursor switches itself to Hardware and still registers as
        // Instance.
        CursorScript cursor = MakeCursor(MakeCamera("CameraUI"), withSprite: false);

        Assert.Equal(CursorScript.CursorMode.Hardware, cursor.mode);
        Assert.Same(cursor, CursorScript.Instance);
    }

    [Fact]
    public void TheSoftwareCursorTexturesAreScaledAndKeepTheirPicture()
    {
        // The loaded Hand texture becomes 2×1, red on the left and blue on the right, before the
        // ForceSoftware cursor is built, so the cursor works on this picture.
        Texture2D hand = Resources.Load<Texture2D>("Textures/HardwareCursors/Hand");
        hand.Resize(2, 1);
        hand.SetPixels32(new[] { new Color32(255, 0, 0, 255), new Color32(0, 0, 255, 255) });
        MakeCursor(MakeCamera("CameraUI"), mode: CursorScript.CursorMode.ForceSoftware);

        // A width above 2 shows the texture was scaled up; the corner pixels show the red and blue
        // halves kept their sides.
        Assert.True(hand.width > 2);
        Assert.Equal(new Color(1f, 0f, 0f, 1f), hand.GetPixel(0, 0));
        Assert.Equal(new Color(0f, 0f, 1f, 1f), hand.GetPixel(hand.width - 1, hand.height - 1));
    }

    [Fact]
    public void TwoNestedCursorLocksGiveBackTheIconShownBeforeTheFirst()
    {
        CursorScript cursor = MakeCursor(MakeCamera("CameraUI"));
        cursor.mode = CursorScript.CursorMode.Hardware;
        CursorScript.Current = AdventureItemHintIcon.Hand;
        EngineLoop.Frame();

        // Grab then Busy are locked; two unlocks give back Hand, the icon from before the first
        // lock, not Grab.
        cursor.LockCursor(AdventureItemHintIcon.Grab);
        cursor.LockCursor(AdventureItemHintIcon.Busy);
        cursor.UnlockCursor();
        cursor.UnlockCursor();
        EngineLoop.Frame();

        Assert.Equal("Hand", UnityEngine.Cursor.texture.name);
    }

    [Theory]
    [InlineData("menu", CursorScript.CursorMode.Hidden)]
    [InlineData("poczatek", CursorScript.CursorMode.Sprite)]
    public void SwitchingToThePadShowsTheSpriteCursorOnlyOutsideTheMenus(string scene, CursorScript.CursorMode expected)
    {
        // One frame lets the scene load complete before the cursor is made.
        SceneManager.LoadScene(scene);
        EngineLoop.Frame();
        CursorScript cursor = MakeCursor(MakeCamera("CameraUI"));
        // The mode starts Hidden, so an expected Sprite can only come from the switch to the pad.
        cursor.mode = CursorScript.CursorMode.Hidden;
        Assert.True(Platform.InputManagerScript.UseMouseAndKeyboard);

        PushAndReleaseStick();

        Assert.True(Platform.InputManagerScript.UseGamePad);
        Assert.Equal(expected, cursor.mode);
    }

    [Fact]
    public void PadFocusPassesOverADisabledButton()
    {
        GamePadManager pad = new GameObject("GamePadManager").AddComponent<GamePadManager>();
        Button load = MakeButton("Load", new Vector3(0f, 4f, 0f));
        Button cont = MakeButton("Continue", new Vector3(0f, 2f, 0f));
        Button options = MakeButton("Options", Vector3.zero);
        load.padDown = cont;
        cont.padDown = options;
        // Continue sits between Load and Options and is disabled; a single push down from Load
        // must pass over it.
        cont.SetEnable(false);
        pad.AllowedButtons = new ButtonBase[] { load, cont, options };
        Platform.InputManagerScript.SwitchToGamePad();
        // Current is set after switching to the pad, so the focus starts on Load in pad mode.
        pad.Current = load;

        EngineLoop.SetAxis("Vertical_Win", -1f);
        EngineLoop.Frames(2);

        Assert.True(options.hasFocus);
        Assert.Same(options, pad.Current);
    }

    [Fact]
    public void ALinkedButtonTakesLeftAndRightAndKeepsTheFocus()
    {
        GamePadManager pad = new GameObject("GamePadManager").AddComponent<GamePadManager>();
        GameObject go = new GameObject("Music");
        go.AddComponent<BoxCollider>();
        LinkedButton music = go.AddComponent<LinkedButton>();
        music.broadCollider = go.AddComponent<BroadcastCollider>();
        // Music is at the origin and Sfx at x 5 to its right; pushing right calls
        // rightButtonAction once and keeps the focus instead of moving it to Sfx.
        Button sfx = MakeButton("Sfx", new Vector3(5f, 0f, 0f));
        int steps = 0;
        music.rightButtonAction = b => steps++;
        pad.AllowedButtons = new ButtonBase[] { music, sfx };
        Platform.InputManagerScript.SwitchToGamePad();
        pad.Current = music;

        EngineLoop.SetAxis("Horizontal_Win", 1f);
        EngineLoop.Frames(2);

        Assert.Equal(1, steps);
        Assert.Same(music, pad.Current);
        Assert.False(sfx.hasFocus);
    }

    /// <summary>A mouse press and release at the screen point, a frame each.</summary>
    static void Click(float x, float y)
    {
        EngineLoop.SetMousePosition(new Vector3(x, y, 0f));
        EngineLoop.SetMouseButton(0, true);
        EngineLoop.Frame();
        EngineLoop.SetMouseButton(0, false);
        EngineLoop.Frame();
    }

    [Fact]
    public void J09_APressAndATapOnASceneObjectReachItsBroadcastCollider()
    {
        Camera cam = MakeCamera("Camera");
        // TraceCollider casts from cam on layer mask 1, the Default layer, where a new GameObject
        // such as the box sits.
        new GameObject("TraceCollider").AddComponent<TraceCollider>().cameras =
            new[] { new CameraData { camera = cam, layerData = new[] { new LayerData { layerMask = 1 } } } };
        GameObject box = new GameObject("Box");
        // The box at z 5 is 4×4, so it covers world x and y from -2 to 2.
        box.transform.position = new Vector3(0f, 0f, 5f);
        box.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 1f);
        List<string> phases = new List<string>();
        box.AddComponent<BroadcastCollider>().Input += (phase, c) => phases.Add(c.GetInputType() + " " + phase);
        EngineLoop.Frame();

        // Screen x 960 is world x 8.889, outside the box, so no phase is reported.
        Click(960f, 360f);
        Assert.Empty(phases);

        // A centre click, then a touch that begins and ends at the same point; phases arrive in
        // order, tagged with their input type.
        Click(640f, 360f);
        EngineLoop.SetTouches(new Touch { position = new Vector2(640f, 360f), phase = TouchPhase.Began });
        EngineLoop.Frame();
        EngineLoop.SetTouches(new Touch { position = new Vector2(640f, 360f), phase = TouchPhase.Ended });
        EngineLoop.Frame();

        Assert.Equal(new[] { "Mouse InputBegan", "Mouse InputEnded", "Touch InputBegan", "Touch InputEnded" }, phases);
    }

    /// <summary>
    /// Success and fail both write Var202, so one variable shows which path ran.
    /// </summary>
    static SwipeDetector.SwipeData Swipe(float startAngle, float endAngle, int value)
    {
        return new SwipeDetector.SwipeData { startAngle = startAngle, endAngle = endAngle, successVarName = "Var202", successVarValue = value };
    }

    [Theory]
    [InlineData(1000f, 5)]
    [InlineData(660f, 7)]
    public void ASwipeAcrossAColliderSetsItsVariableAndAShortOneFails(float endX, int expected)
    {
        Camera cam = MakeCamera("Camera");
        StoryScene.Start<SlimakiScene>(Location.Slimaki, new CutsceneFile(), s => MakeCursor(cam));
        GameObject lever = new GameObject("Lever");
        lever.AddComponent<BoxCollider>();
        BroadcastCollider collider = lever.AddComponent<BroadcastCollider>();
        collider.InsideDrag = false;
        collider.sourceCamera = cam;
        SwipeDetector swipe = lever.AddComponent<SwipeDetector>();
        swipe.swipeData = new List<SwipeDetector.SwipeData> { Swipe(225f, 315f, 5) };
        swipe.canFailSwipe = true;
        swipe.failVarName = "Var202";
        swipe.failVarValue = 7;
        // Attach hooks the detector onto the collider, so the phases and drags below reach it.
        swipe.Attach(new[] { collider });

        // The drag starts at the screen centre. Ending at x 1000 is a 360-pixel swipe to the right
        // that sets Var202 to 5, while 660 moves only 20 pixels and fails, setting 7.
        collider.AddInputPhase(InputPhase.InputBegan, true);
        collider.OnDragInput(new Vector3(640f, 360f, 0f));
        collider.OnDragInput(new Vector3(endX, 360f, 0f));
        collider.AddInputPhase(InputPhase.InputEnded, true);

        Assert.Equal(expected, AdventureManager.Instance.GetVariable("Var202"));
        // Either way, the cursor lock is released after the swipe.
        Assert.False(CursorScript.Instance.IsLocked);
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(2, 2)]
    public void ATapPlayedAsASwipeReportsItsSuccess(int entries, int expected)
    {
        // NoSwipe on; the constructor turns it off again for the other tests.
        ViolettPlayerPrefs.NoSwipe = true;
        SwipeDetector swipe = new GameObject("Lever").AddComponent<SwipeDetector>();
        swipe.swipeData = new List<SwipeDetector.SwipeData> { Swipe(135f, 225f, 1), Swipe(315f, 45f, 2) };
        // Keeps the first entries: entries 1 drops the second swipe, entries 2 drops none.
        swipe.swipeData.RemoveRange(entries, 2 - entries);
        int played = 0;
        swipe.SwipeSuccessCallbackEventHandler += (data, bc) => played++;

        // PlaySwipeSuccess(0) returns 0 and fires the callback once. Var202 becomes 1 with one
        // entry and 2 with both, so with both entries the second one's value is written.
        Assert.Equal(0, swipe.PlaySwipeSuccess(0));

        Assert.Equal(1, played);
        Assert.Equal(expected, AdventureManager.Instance.GetVariable("Var202"));
    }

    [Fact]
    public void AMouseClickKeepsTheMouseModeWhileAPadButtonTakesOverOnRelease()
    {
        // Forces mouse mode so the test starts from it.
        Platform.InputManagerScript.SwitchToMouseAndKeyboard();

        // A mouse button held for two frames and released keeps the mouse mode.
        EngineLoop.SetMouseButton(0, true);
        EngineLoop.Frames(2);
        EngineLoop.SetMouseButton(0, false);
        EngineLoop.Frame();
        Assert.True(Platform.InputManagerScript.UseMouseAndKeyboard);

        // While JoystickButton0 is pressed the mode stays mouse; after its release and two frames,
        // the pad takes over.
        EngineLoop.SetKey(KeyCode.JoystickButton0, true);
        EngineLoop.Frame();
        Assert.True(Platform.InputManagerScript.UseMouseAndKeyboard);
        EngineLoop.SetKey(KeyCode.JoystickButton0, false);
        EngineLoop.Frames(2);
        Assert.True(Platform.InputManagerScript.UseGamePad);
    }
}
