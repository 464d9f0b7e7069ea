/*
 * Builds the in-game HUD onto a location started through StoryScene and checks it by stepping the
 * engine frame by frame with scripted mouse, axis and button input. Hud.Add runs inside every test
 * scene's setup callback. Where a test needs the pause menu, Hud.Pause runs after Add from the
 * test's own setup, so the pointer and focus keeper exist before the menu is filled. The tests
 * drive the pause menu, pad focus, the swipe that opens the inventory, the GUI task queue, and the
 * input and busy states. They share process-wide state: Time.timeScale, the GamePadManager and
 * CursorScript instances, AdventureManager.Instance and the engine's simulated input.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Does the in-game GUI's part beyond what StoryScene holds: the pointer and the pad focus keeper
/// that a location's GUI carries, the hint panel, and the pause menu with its buttons.
/// </summary>
internal static class Hud
{
    /// <summary>The pointer, the pad focus keeper and the hint panel, added in StoryScene's setup.</summary>
    public static GuiHints Add(AdventureScene scene)
    {
        SuperGui gui = scene.gameUI;
        // The cursor hangs under the GUI's transform and gets a MeshRenderer and a Sprite before
        // its CursorScript, which is pointed at the GUI camera.
        GameObject cursor = StoryScene.Make("Cursor", gui.transform);
        StoryScene.Add<MeshRenderer>(cursor);
        StoryScene.Add<Sprite>(cursor);
        StoryScene.Add<CursorScript>(cursor).cam = gui.cam;
        // The focus keeper is the one object here made without a parent, at the scene root rather
        // than under the GUI.
        StoryScene.Add<GamePadManager>(StoryScene.Make("GamePadManager"));

        GuiHints hints = StoryScene.Add<GuiHints>(StoryScene.Make("Hints", gui.transform));
        hints.gui = gui;
        hints.Show = StoryScene.Make("HintsShow", gui.transform).transform;
        hints.Hide = StoryScene.Make("HintsHide", gui.transform).transform;
        // The ask button and the level bar are children of the hint panel, so they move and
        // deactivate with it.
        hints.askButton = StoryScene.Button<Button>(StoryScene.Make("Ask", hints.transform));
        hints.levelBar = StoryScene.Make("LevelBar", hints.transform).transform;
        // levelBarGameobj holds the same object as levelBar; both fields must name it.
        hints.levelBarGameobj = hints.levelBar.gameObject;
        hints.parent = hints.transform;
        return hints;
    }

    /// <summary>
    /// Makes a named child of parent, adds a MeshRenderer and then the SpriteText, and returns the
    /// SpriteText; Pause and GamePadHelp build every label this way.
    /// </summary>
    static SpriteText Text(string name, Transform parent)
    {
        GameObject go = StoryScene.Make(name, parent);
        StoryScene.Add<MeshRenderer>(go);
        return StoryScene.Add<SpriteText>(go);
    }

    /// <summary>
    /// Fills the pause menu StoryScene holds: its 22 buttons (indexed by PauseUI.ButtonType, the
    /// pad-stepped ones linked), each with a show clip its player runs and a click clip, the right
    /// column and options panels, the pause sprite, the half fade, the sliders and the gamepad help
    /// panel; the load/save panel is held inactive. The menu is activated with the scene.
    /// </summary>
    public static PauseUI Pause(AdventureScene scene)
    {
        SuperGui gui = scene.gameUI;
        PauseUI pause = gui.pause;
        Transform root = pause.transform;
        // The fade plays on its AnimationPlayer while time is stopped.
        StoryScene.Add<AnimationPlayer>(scene.fade.gameObject);
        pause.cameraUI = gui.cam;
        pause.rightButtons = StoryScene.Make("RightButtons", root);
        pause.optionsButtons = StoryScene.Make("OptionsButtons", root);
        pause.keepResolution = StoryScene.Make("KeepResolution", root);
        pause.keepResTimer = Text("KeepResTimer", pause.keepResolution.transform);
        pause.resolutionText = Text("ResolutionText", pause.optionsButtons.transform);
        pause.hintCheckbox = StoryScene.Make("HintCheckbox", pause.optionsButtons.transform);
        pause.fullScreenCheckbox = StoryScene.Make("FullScreenCheckbox", pause.optionsButtons.transform);
        pause.halfFade = StoryScene.Make("HalfFade", root);
        StoryScene.Add<MeshRenderer>(pause.halfFade);
        pause.rayStoper = StoryScene.Add<BoxCollider>(StoryScene.Make("RayStoper", root));
        GameObject sprite = StoryScene.Make("PauseSprite", root);
        StoryScene.Add<MeshRenderer>(sprite);
        pause.pauseSprite = StoryScene.Add<Sprite>(sprite);
        // The asset lists two frame names. The tests read frameIdx 1 while paused and 0 after
        // Continue, so the order of this array decides which name each state shows.
        pause.pauseSprite.spriteAsset = ScriptableObject.CreateInstance<SpriteAsset>();
        pause.pauseSprite.spriteAsset.spriteNames = new[] { "PAUSE_SPRITE", "PLAY_SPRITE" };

        // Made with new GameObject rather than StoryScene.Make so it can be switched off before
        // GuiLoadSave is added; Unity runs no Awake on a component of an inactive object until the
        // object is activated.
        GameObject loadSave = new GameObject("LoadSave");
        loadSave.SetActive(false);
        loadSave.transform.parent = root;
        pause.guiLoadSave = loadSave.AddComponent<GuiLoadSave>();
        // The panel gets a single arrows entry parented under it, and an empty titleText array
        // rather than null.
        pause.guiLoadSave.arrows = new[] { new GameObject("Arrows") };
        pause.guiLoadSave.arrows[0].transform.parent = loadSave.transform;
        pause.guiLoadSave.titleText = new SpriteText[0];

        // main holds the indexes placed in the right column and linked holds those built as
        // LinkedButton; each index's parent and button type come from looking it up in these
        // arrays.
        int[] main = { 0, 1, 2, 12, 13, 17 };
        int[] linked = { 4, 5, 11, 16, 21 };
        pause.button = new List<Button>();
        pause.player = new AnimationPlayer[22];
        pause.buttonClick = new AnimationPlayer[22];
        for (int i = 0; i < 22; i++)
        {
            // Example: 0 is in main and goes under rightButtons; 3 and 14 go straight under the
            // menu root; an index like 6, in neither case, goes under optionsButtons.
            Transform parent = Array.IndexOf(main, i) >= 0 ? pause.rightButtons.transform : i == 3 || i == 14 ? root : pause.optionsButtons.transform;
            // ToString gives the member name, or the bare number if ButtonType has no member for
            // that index.
            string name = ((PauseUI.ButtonType)i).ToString();
            GameObject go = StoryScene.Make(name, parent);
            Button button = Array.IndexOf(linked, i) >= 0 ? StoryScene.Button<LinkedButton>(go) : StoryScene.Button<Button>(go);
            button.text = Text("Text", button.transform);
            GameObject background = StoryScene.Make("Background", button.transform);
            button.background = StoryScene.Add<MeshRenderer>(background);
            StoryScene.Add<Sprite>(background);
            Animation show = StoryScene.Add<Animation>(button.gameObject);
            // All five clips, each 0.3 long, go onto the button's own Animation, and
            // pause.player[i] is the AnimationPlayer on that same object.
            foreach (string clip in new[] { "button_show", "lang_change", "lang_change2", "flag_change", "flag_change2" })
                Clip(show, clip, 0.3f);
            pause.player[i] = StoryScene.Add<AnimationPlayer>(button.gameObject);

            // The click lives on a child with its own Animation that does not start by itself. Its
            // default clip is button_click, 0.2 long, and pause.buttonClick[i] is the player
            // beside it.
            GameObject click = StoryScene.Make("Click", button.transform);
            Animation clickAnimation = StoryScene.Add<Animation>(click);
            clickAnimation.playAutomatically = false;
            clickAnimation.clip = Clip(clickAnimation, "button_click", 0.2f);
            pause.buttonClick[i] = StoryScene.Add<AnimationPlayer>(click);
            pause.buttonClick[i].endTime = -1f;
            // Buttons are added in loop order, so pause.button[(int)type] is the button named
            // after that type; the tests find buttons this way.
            pause.button.Add(button);
        }
        pause.musicSlider = StoryScene.Button<ButtonBase>(StoryScene.Make("MusicSlider", pause.optionsButtons.transform));
        pause.sfxSlider = StoryScene.Button<ButtonBase>(StoryScene.Make("SfxSlider", pause.optionsButtons.transform));
        pause.gfxSlider = StoryScene.Button<ButtonBase>(StoryScene.Make("GfxSlider", pause.optionsButtons.transform));
        // The kulki rows come from Balls: ten for music, ten for sfx and three for quality, all
        // under the options panel.
        pause.kulki = Balls("Music", 10, pause.optionsButtons.transform);
        pause.kulkiSfx = Balls("Sfx", 10, pause.optionsButtons.transform);
        pause.kulkiQuality = Balls("Quality", 3, pause.optionsButtons.transform);
        // The main list names the same six indexes as main, but in the order 0, 13, 12, 1, 2, 17,
        // which differs from creation order.
        pause.PauseUIMainButtons = new ButtonBase[] { pause.button[0], pause.button[13], pause.button[12], pause.button[1], pause.button[2], pause.button[17] };
        // The options list holds all five linked buttons plus 10, 6 and 7, eight in all. The
        // keep-resolution list is empty, not null.
        pause.OptionsUIButtons = new ButtonBase[] { pause.button[4], pause.button[5], pause.button[11], pause.button[21], pause.button[10], pause.button[16], pause.button[6], pause.button[7] };
        pause.AllowedButtonsKeepScreen = new ButtonBase[0];
        pause.pauseUIGamePad = GamePadHelp(pause);
        // Activation is the last step, after every field above has been assigned.
        pause.gameObject.SetActive(true);
        return pause;
    }

    /// <summary>
    /// Makes count children named name plus index and lays them along local x by index. For
    /// example, Balls("Quality", 3, p) gives Quality0, Quality1 and Quality2 at x 0, 1 and 2.
    /// </summary>
    static GameObject[] Balls(string name, int count, Transform parent)
    {
        GameObject[] balls = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            balls[i] = StoryScene.Make(name + i, parent);
            balls[i].transform.localPosition = new Vector3(i, 0f, 0f);
        }
        return balls;
    }

    /// <summary>The pause menu's gamepad help panel: Back and the three pages, eleven texts.</summary>
    static PauseUIGamePad GamePadHelp(PauseUI pause)
    {
        GameObject go = StoryScene.Make("GamePadHelp", pause.transform);
        PauseUIGamePad help = StoryScene.Add<PauseUIGamePad>(go);
        help.pauseUI = pause;
        // The array is sized 4 and each Buttons value is used as its index, so every value must be
        // 0 to 3 or the store throws.
        help.button = new ButtonBase[4];
        foreach (PauseUIGamePad.Buttons b in Enum.GetValues(typeof(PauseUIGamePad.Buttons)))
            help.button[(int)b] = StoryScene.Button<Button>(StoryScene.Make(b.ToString(), go.transform));
        // AllowedButtons is the very same array, not a copy, so both fields see the same four
        // buttons.
        help.AllowedButtons = help.button;
        help.buttonText = new SpriteText[11];
        for (int i = 0; i < help.buttonText.Length; i++)
            help.buttonText[i] = Text("PadText" + i, go.transform);
        return help;
    }

    /// <summary>
    /// Builds the clip through StoryScene.Clip, registers it on the Animation under the same name
    /// and returns it, so a caller can also set it as the default clip.
    /// </summary>
    public static AnimationClip Clip(Animation animation, string name, float length)
    {
        AnimationClip clip = StoryScene.Clip(name, length);
        animation.AddClip(clip, name);
        return clip;
    }
}

/// <summary>J28 pause menu and J29 in-game HUD.</summary>
public class PauseHudTests : EngineTest
{
    /// <summary>A location with the HUD, run until its opening fade is over and the player may act.</summary>
    static SlimakiScene Scene(Action<SlimakiScene> setup = null, CutsceneFile file = null)
    {
        // With no file given, the location gets an empty CutsceneFile. Hud.Add runs before the
        // test's setup, so that setup (such as Hud.Pause) finds the pointer and hint panel already
        // built.
        SlimakiScene scene = StoryScene.Start<SlimakiScene>(Location.Slimaki, file ?? new CutsceneFile(), s =>
        {
            Hud.Add(s);
            if (setup != null)
                setup(s);
        });
        // The fade must end within 300 frames or the test fails here.
        Assert.True(EngineLoop.RunUntil(() => !scene.fade.IsFading, 300));
        return scene;
    }

    /// <summary>A press at the given screen height, dragged down to the other, then let go.</summary>
    static void Swipe(float fromY, float toY)
    {
        // x stays at 640 while y moves from fromY through the midpoint to toY, one frame each, and
        // the button is released on a fourth frame. Swipe(700, 600) passes 700, 650 and 600; in
        // Unity screen space a lower y is further down.
        EngineLoop.SetMousePosition(new Vector3(640f, fromY, 0f));
        EngineLoop.SetMouseButton(0, true);
        EngineLoop.Frame();
        EngineLoop.SetMousePosition(new Vector3(640f, (fromY + toY) / 2f, 0f));
        EngineLoop.Frame();
        EngineLoop.SetMousePosition(new Vector3(640f, toY, 0f));
        EngineLoop.Frame();
        EngineLoop.SetMouseButton(0, false);
        EngineLoop.Frame();
    }

    /// <summary>Runs frames until the pause menu has settled in the state.</summary>
    static void RunUntilState(PauseUI pause, PauseUI.PauseUIState state)
    {
        Assert.True(EngineLoop.RunUntil(() => pause.state == state, 120), "pause menu reaches " + state);
    }

    [Fact]
    public void J28_PauseStopsTheGameAndSaveAndQuitSavesAndLeavesForTheMenu()
    {
        PauseUI pause = null;
        SlimakiScene scene = Scene(s => pause = Hud.Pause(s));
        // Slot 5 is set as the last save slot and its file is removed first, so the later
        // File.Exists check can only pass if the save wrote it.
        ViolettPlayerPrefs.LastSaveGameSlot = 5;
        string slot = Platform.Current.GetSaveGameFilePath(5, false);
        System.IO.File.Delete(slot);

        StoryScene.Run(() => MenuScene.Press(pause.button[(int)PauseUI.ButtonType.Pause]));
        RunUntilState(pause, PauseUI.PauseUIState.Main);
        Assert.True(pause.IsPaused);
        // Pausing stops time outright, shows the half fade and turns the pause sprite to frame 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.halfFade.activeSelf);
        Assert.Equal(1, pause.pauseSprite.frameIdx);

        // Save leaves the location. The test waits up to 300 frames for the scene named loading,
        // then for pending saves to finish before looking at the file.
        StoryScene.Run(() => MenuScene.Press(pause.button[(int)PauseUI.ButtonType.Save]));
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "loading", 300));
        StoryScene.WaitForSaves();

        Assert.True(System.IO.File.Exists(slot));
        // After leaving, the manager is at the menu location, the menu is unpaused and the time
        // scale is back at 1.
        Assert.Equal(Location.Menu, AdventureManager.Instance.currentLocation);
        Assert.False(pause.IsPaused);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ContinueResumesTheGameAndHidesTheMenu()
    {
        PauseUI pause = null;
        Scene(s => pause = Hud.Pause(s));
        StoryScene.Run(() => pause.TogglePause());
        RunUntilState(pause, PauseUI.PauseUIState.Main);

        StoryScene.Run(() => MenuScene.Press(pause.button[(int)PauseUI.ButtonType.Continue]));
        Assert.True(EngineLoop.RunUntil(() => !pause.IsPaused, 120));

        Assert.Equal(1f, Time.timeScale);
        // Continue hides the half fade and the right column and turns the pause sprite back to
        // frame 0.
        Assert.False(pause.halfFade.activeSelf);
        Assert.False(pause.rightButtons.activeSelf);
        Assert.Equal(0, pause.pauseSprite.frameIdx);
    }

    [Fact]
    public void PadStartContinuesTheGameAndTheNextPauseFocusesTheButtonLeft()
    {
        PauseUI pause = null;
        Scene(s => pause = Hud.Pause(s));
        // UsePad switches input to the pad before the menu opens. The extra frame after reaching
        // Main lets the menu settle before focus is set by hand to Options.
        UsePad();
        StoryScene.Run(() => pause.TogglePause());
        RunUntilState(pause, PauseUI.PauseUIState.Main);
        EngineLoop.Frame();
        GamePadManager.Instance.Current = pause.button[(int)PauseUI.ButtonType.Options];

        // Start while paused resumes the game and clears the focus. Reopening the menu then brings
        // focus back to Options, the button left focused when it closed.
        PressPad("Start_Win");
        Assert.True(EngineLoop.RunUntil(() => !pause.IsPaused, 120));
        Assert.Null(GamePadManager.Instance.Current);
        StoryScene.Run(() => pause.TogglePause());
        RunUntilState(pause, PauseUI.PauseUIState.Main);
        EngineLoop.Frame();

        Assert.Same(pause.button[(int)PauseUI.ButtonType.Options], GamePadManager.Instance.Current);
    }

    [Fact]
    public void AfterTheGamepadHelpClosesThePadCanContinueTheGame()
    {
        PauseUI pause = null;
        Scene(s => pause = Hud.Pause(s));
        UsePad();
        StoryScene.Run(() => pause.TogglePause());
        RunUntilState(pause, PauseUI.PauseUIState.Main);
        // The help panel is opened by the pad accept on the GamePad button, and the test waits up
        // to 120 frames for it to become visible.
        StoryScene.Run(() => pause.button[(int)PauseUI.ButtonType.GamePad].OnGamePadAccept());
        Assert.True(EngineLoop.RunUntil(() => pause.pauseUIGamePad.state == PauseUIGamePad.State.Visible, 120));

        // Cancel closes the help: its object goes inactive and the menu returns to Main before
        // Start is pressed, which must still resume the game.
        PressPad("Cancel_Win");
        Assert.True(EngineLoop.RunUntil(() => !pause.pauseUIGamePad.gameObject.activeSelf, 120));
        RunUntilState(pause, PauseUI.PauseUIState.Main);
        PressPad("Start_Win");

        Assert.True(EngineLoop.RunUntil(() => !pause.IsPaused, 120));
    }

    /// <summary>The player takes the pad: a stick pushed and let go switches the input to it.</summary>
    static void UsePad()
    {
        EngineLoop.SetAxis("Vertical_Win", -1f);
        EngineLoop.Frame();
        EngineLoop.SetAxis("Vertical_Win", 0f);
        EngineLoop.Frame();
        Assert.True(Platform.InputManagerScript.UseGamePad);
    }

    /// <summary>A pad button pressed for one frame and let go.</summary>
    static void PressPad(string button)
    {
        EngineLoop.SetButton(button, true);
        EngineLoop.Frame();
        EngineLoop.SetButton(button, false);
        EngineLoop.Frame();
    }

    [Fact]
    public void J29_ASwipeDownFromTheTopOpensTheInventoryWithTheAmulet()
    {
        // Swipe(700, 600) starts near the top and runs 100 down, which opens the inventory and the
        // amulet together.
        SlimakiScene scene = Scene();
        SuperGui gui = scene.gameUI;

        StoryScene.Run(() => Swipe(700f, 600f));

        Assert.True(gui.inventory.visible);
        Assert.True(gui.amulet.visible);
    }

    /// <summary>
    /// 500 to 300 starts below the top; 700 to 660 starts at the top but moves only 40. Neither
    /// opens the inventory.
    /// </summary>
    [Theory]
    [InlineData(500f, 300f)]
    [InlineData(700f, 660f)]
    public void ASwipeBelowTheTopOrTooShortLeavesTheInventoryClosed(float fromY, float toY)
    {
        SlimakiScene scene = Scene();

        StoryScene.Run(() => Swipe(fromY, toY));

        Assert.False(scene.gameUI.inventory.visible);
    }

    [Fact]
    public void ASwipeWaitsForTheQueuedGuiStepsAndInstantProceedHurriesThemTillTheQueueIsDry()
    {
        SlimakiScene scene = Scene();
        SuperGui gui = scene.gameUI;
        List<string> steps = new List<string>();
        bool released = false;
        // The first task returns true at once. The second keeps returning released, false for now,
        // so the queue stays blocked on it.
        gui.tasks.Add(() => { steps.Add("first"); return true; });
        gui.tasks.Add(() => { steps.Add("second"); return released; });

        // InstantProceed and the swipe happen in one run. The swipe does not open the inventory
        // while the queue holds a waiting task, instant stays set, the first task runs once, and
        // the second is asked again on later frames.
        StoryScene.Run(() => { gui.InstantProceed(); Swipe(700f, 600f); });
        Assert.False(gui.inventory.visible);
        Assert.True(gui.instant);
        Assert.Equal("first", steps[0]);
        Assert.Equal(1, steps.FindAll(x => x == "first").Count);
        Assert.True(steps.Count > 2, "the waiting step is asked again every frame");

        // Letting the second task finish and running one more frame empties the queue, which
        // clears instant; only then does the same swipe open the inventory.
        released = true;
        StoryScene.Run(() => { });
        Assert.False(gui.instant);
        StoryScene.Run(() => Swipe(700f, 600f));
        Assert.True(gui.inventory.visible);
    }

    [Fact]
    public void TheOpenedInventoryAndAmuletHideOnTheirTimersAndTheBackpackReturns()
    {
        SlimakiScene scene = Scene();
        SuperGui gui = scene.gameUI;
        StoryScene.Run(() => gui.backPack.OpenInventory());

        // At 290 frames the inventory is still open; after 20 more, 310 in all, it has closed, so
        // its timer ends between the two checks. Closing also hides the amulet and brings back the
        // backpack and hints.
        StoryScene.Run(() => { }, 5 * 60 - 10);
        Assert.True(gui.inventory.visible);
        StoryScene.Run(() => { }, 20);

        Assert.False(gui.inventory.visible);
        Assert.False(gui.amulet.visible);
        Assert.True(gui.backPack.visible);
        Assert.True(gui.hints.visible);
    }

    [Fact]
    public void BlockingInputSwitchesOnTheBlockerAndOffTheBackpackButton()
    {
        SlimakiScene scene = Scene();
        SuperGui gui = scene.gameUI;

        // SetInput acts at once, with no frame run before the checks. Disabling shows the input
        // blocker and turns off the backpack button's collider; enabling turns the collider back
        // on.
        gui.SetInput(false);
        Assert.False(gui.isInputEnabled);
        Assert.True(gui.InputBlocker.enabled);
        Assert.False(gui.backPack.button.GetCollider.enabled);

        gui.SetInput(true);
        Assert.True(gui.isInputEnabled);
        Assert.True(gui.backPack.button.GetCollider.enabled);
    }

    [Fact]
    public void WhileCutscenesCannotPlayTheBusyIconShowsAndLocksTheCursor()
    {
        SlimakiScene scene = Scene();
        SuperGui gui = scene.gameUI;
        Assert.False(gui.IsBusyIcon);

        // Turning AllowCutscene off shows the busy icon and locks the cursor; turning it back on
        // hides the icon and unlocks the cursor.
        StoryScene.Run(() => scene.AllowCutscene = false);
        Assert.True(gui.IsBusyIcon);
        Assert.True(gui.mobileBusyIcon.gameObject.activeSelf);
        Assert.True(CursorScript.Instance.IsLocked);

        StoryScene.Run(() => scene.AllowCutscene = true);
        Assert.False(gui.mobileBusyIcon.gameObject.activeSelf);
        Assert.False(CursorScript.Instance.IsLocked);
    }
}
