/*
 * Drives the Slimaki location with a HUD built in code to check help, use, input and gamepad
 * hints, the hint panel's charges and experience, power tutorial pop-ups and the tutorial finger.
 * Each test starts the scene through Scene, whose setup callback adds items and UI pieces, then
 * waits out the opening fade. The builders below attach the placeholders, prefab assets, clips and
 * colliders those scripts look up. Timings are checked in game seconds by running frames through
 * EngineLoop, and results are read back from AdventureManager variables and component state.
 */
using System;
using System.Collections.Generic;
using io;
using UnityEngine;
using Xunit;

/// <summary>J30 hints and J31 tutorials, in a location with the HUD.</summary>
public class HintTutorialTests : EngineTest
{
    const int Mucha = 403;
    /// <summary>
    /// The item id that the cutscene's InvokeMethod step targets in J31, so the PowerTutorial item
    /// must be made with it.
    /// </summary>
    const int TutorialId = 9001;
    const int TutorialOnScreen = 30032, HintSystemOn = 30033, HintCharges = 30034, HintExperience = 30035, SlimakiHints = 31025;


    /// <summary>
    /// Runs after EngineTest's constructor has reset the world, so each test starts with help hints
    /// allowed and swiping on; single tests change these after the scene start.
    /// </summary>
    public HintTutorialTests()
    {
        Platform.Initialize();
        ViolettPlayerPrefs.AllowHelpHints = true;
        ViolettPlayerPrefs.NoSwipe = false;
    }


    /// <summary>A location with the HUD and the hint manager, run until its opening fade is over.</summary>
    static SlimakiScene Scene(Action<SlimakiScene> setup = null, CutsceneFile file = null)
    {
        SlimakiScene scene = StoryScene.Start<SlimakiScene>(Location.Slimaki, file ?? new CutsceneFile(), s =>
        {
            // Hud.Add comes first because HintPanel later finds the "Hints" object it made under
            // the GUI.
            Hud.Add(s);
            HintManager(s.gameUI);
            if (setup != null)
                setup(s);
        });
        // Waits up to 300 frames for the opening fade to end, so the timings measured in the tests
        // start from a scene that is already playing.
        Assert.True(EngineLoop.RunUntil(() => !scene.fade.IsFading, 300));
        return scene;
    }

    /// <summary>
    /// The hint manager with its named input hints (Drag, Swipe), its three placeholders and the
    /// use, help and gamepad hint prefabs.
    /// </summary>
    static GuiHintManager HintManager(SuperGui gui)
    {
        // The Drag and Swipe hints are moved under the manager, where the input hint test finds
        // them with transform.Find.
        GameObject[] inputHints = { InputHint("Drag"), InputHint("Swipe") };
        GameObject go = StoryScene.Make("HintManager", gui.transform);
        foreach (GameObject hint in inputHints)
            hint.transform.parent = go.transform;
        GuiHintManager manager = StoryScene.Add<GuiHintManager>(go);
        // The order sets the indexes: 0 input, 1 use, 2 help; Hints<T>(manager, 1) and (manager,
        // 2) read these, and gamepad hints also show under index 2.
        manager.hintsParent = new[] { StoryScene.Make("InputHints", go.transform), StoryScene.Make("UseHints", go.transform), StoryScene.Make("HelpHints", go.transform) };
        manager.useHintPrefab = HintPrefab<GuiUseHint>("UseHint");
        manager.helpHintPrefab = HintPrefab<GuiHelpHint>("HelpHint");
        manager.gamepadHintPrefab = HintPrefab<GuiGamepadHint>("GamepadHint");
        gui.hintManager = manager;
        return manager;
    }

    static GameObject InputHint(string name)
    {
        GameObject go = StoryScene.Make(name);
        StoryScene.Add<MeshRenderer>(go);
        Animation animation = StoryScene.Add<Animation>(go);
        animation.playAutomatically = false;
        // The clip is named after the hint in lower case, "drag" or "swipe", with a length of one
        // second.
        animation.clip = Hud.Clip(animation, name.ToLower(), 1f);
        StoryScene.Add<GuiInputHint>(go);
        return go;
    }

    /// <summary>A hint prefab asset: a picture with its one-second animation and the hint script.</summary>
    static GameObject HintPrefab<T>(string name) where T : GuiUseHint
    {
        // Objects made while CreatingAsset is set are assets that the manager instantiates; the
        // finally clears the flag even if building fails.
        EngineLoop.CreatingAsset = true;
        try
        {
            GameObject prefab = new GameObject(name);
            prefab.AddComponent<MeshRenderer>();
            prefab.AddComponent<Sprite>();
            Animation animation = prefab.AddComponent<Animation>();
            animation.playAutomatically = false;
            animation.clip = Hud.Clip(animation, "hint", 1f);
            prefab.AddComponent<T>();
            return prefab;
        }
        finally
        {
            EngineLoop.CreatingAsset = false;
        }
    }

    /// <summary>A scene item on its own collider, in front of the main camera.</summary>
    static AdventureItem Item(int id, string name, Vector3 position)
    {
        AdventureItem item = StoryScene.Item<AdventureItem>(id, name);
        item.transform.position = position;
        StoryScene.Add<BoxCollider>(item.gameObject);
        StoryScene.Add<BroadcastCollider>(item.gameObject);
        return item;
    }

    static T[] Hints<T>(GuiHintManager manager, int parent) where T : GuiUseHint
    {
        // Finds hint scripts anywhere under one placeholder, so a hint counts only once it sits
        // under the expected index.
        return manager.hintsParent[parent].GetComponentsInChildren<T>();
    }

    [Fact]
    public void J30_AfterAMinuteWithoutProgressAHelpHintShowsOverAnItemOnScreen()
    {
        AdventureItem mucha = null;
        SlimakiScene scene = Scene(s => mucha = Item(Mucha, "Mucha", new Vector3(0f, 0f, 10f)));
        GuiHintManager manager = scene.gameUI.hintManager;
        float start = Time.time;

        // The 0.1 passed with 1000 frames lets the run cover the minute the help hint waits for,
        // which a one-second-per-60-frames run of that length could not.
        Assert.True(EngineLoop.RunUntil(() => manager.HasHint(AdventureItemHintType.Help), 1000, 0.1f));

        Assert.InRange(Time.time - start, 55f, 65f);
        GuiHelpHint hint = Assert.Single(Hints<GuiHelpHint>(manager, 2));
        Assert.Same(mucha, hint.item);
        // The scene counts this first help hint as one shown in a row.
        Assert.Equal(1, scene.hintShownInARow);
        // The help hint hides again by itself within 120 frames and leaves its placeholder empty.
        Assert.True(EngineLoop.RunUntil(() => !manager.HasHint(AdventureItemHintType.Help), 120));
        Assert.Empty(Hints<GuiHelpHint>(manager, 2));
    }

    /// <summary>
    /// Each row turns off exactly one of the three: the player setting, the item's icon (Ignore) or
    /// the item's own flag; any one of them makes RequestHelpHint return false.
    /// </summary>
    [Theory]
    [InlineData(false, AdventureItemHintIcon.Hand, true)]
    [InlineData(true, AdventureItemHintIcon.Ignore, true)]
    [InlineData(true, AdventureItemHintIcon.Hand, false)]
    public void NoHelpHintWhenTheSettingIsOffOrTheItemTakesNone(bool allowHints, AdventureItemHintIcon icon, bool itemAllows)
    {
        SlimakiScene scene = Scene(s =>
        {
            AdventureItem item = Item(Mucha, "Mucha", new Vector3(0f, 0f, 10f));
            item.hint = icon;
            item.allowHelpHint = itemAllows;
        });
        // The setting is changed after the scene has started, just before the request that must
        // read it.
        ViolettPlayerPrefs.AllowHelpHints = allowHints;

        Assert.False(scene.RequestHelpHint());
        Assert.False(scene.gameUI.hintManager.HasHint(AdventureItemHintType.Help));
    }

    [Fact]
    public void AUseHintReplacesTheHelpHintOfItsItemAndKeepsNewHelpHintsOff()
    {
        AdventureItem mucha = null;
        SlimakiScene scene = Scene(s => mucha = Item(Mucha, "Mucha", new Vector3(0f, 0f, 10f)));
        GuiHintManager manager = scene.gameUI.hintManager;
        // The help hint is shown first so that the use hint has one to replace.
        Assert.True(mucha.RequestHint(AdventureItemHintType.Help));

        Assert.True(mucha.RequestHint(AdventureItemHintType.Use));
        // While the use hint is up, a new help hint for the same item is refused.
        Assert.False(mucha.RequestHint(AdventureItemHintType.Help));

        Assert.Empty(Hints<GuiHelpHint>(manager, 2));
        Assert.Same(mucha, Assert.Single(Hints<GuiUseHint>(manager, 1)).item);
    }

    [Fact]
    public void AnInputHintWaitsUntilTheOneOnScreenHasHidden()
    {
        SlimakiScene scene = Scene();
        GuiHintManager manager = scene.gameUI.hintManager;
        GuiInputHint drag = manager.transform.Find("Drag").GetComponent<GuiInputHint>();
        GuiInputHint swipe = manager.transform.Find("Swipe").GetComponent<GuiInputHint>();
        // No "Tap" input hint exists under the manager, so the request fails.
        Assert.False(manager.SetInputHint("Tap"));

        // Thirty frames let the Drag hint finish showing.
        StoryScene.Run(() => scene.RequestVisualHint(SuperGui.DragHint), 30);
        Assert.Equal(GuiInputHint.InputHintState.Visible, drag.state);
        // Swipe is asked while Drag is on screen, so it stays hidden for now.
        StoryScene.Run(() => scene.RequestVisualHint(SuperGui.SwipeHint));
        Assert.Equal(GuiInputHint.InputHintState.Hidden, swipe.state);

        // Within 60 frames Drag has hidden and been deactivated, and only then does Swipe become
        // visible.
        Assert.True(EngineLoop.RunUntil(() => swipe.state == GuiInputHint.InputHintState.Visible, 60));
        Assert.False(drag.gameObject.activeSelf);
    }

    [Fact]
    public void KeyJShowsHintStarsOnTheItemsForThreeSeconds()
    {
        AdventureItem mucha = null;
        SlimakiScene scene = Scene(s => mucha = Item(Mucha, "Mucha", new Vector3(0f, 0f, 10f)));
        GuiHintManager manager = scene.gameUI.hintManager;

        // J is held for one frame and then released, so the shortcut fires on a single press.
        EngineLoop.SetKey(KeyCode.J, true);
        StoryScene.Run(() => { });
        EngineLoop.SetKey(KeyCode.J, false);
        StoryScene.Run(() => { }, 60);
        Assert.Same(mucha, Assert.Single(Hints<GuiGamepadHint>(manager, 2)).item);

        // With the 60 frames before, another 2 * 60 + 10 frames carry the check past the three
        // seconds in the test's name.
        StoryScene.Run(() => { }, 2 * 60 + 10);
        Assert.False(manager.HasHint(AdventureItemHintType.GamePadShortcut));
        Assert.Empty(Hints<GuiGamepadHint>(manager, 2));
    }

    /// <summary>
    /// A tutorial pop-up item: its panel with the show and hide clips, whose ends send animation
    /// events 0 and 1, and the click-to-close collider.
    /// </summary>
    static T Tutorial<T>(int id, string name) where T : PowerTutorial
    {
        T tutorial = StoryScene.Item<T>(id, name);
        GameObject panel = StoryScene.Make("Panel", tutorial.transform);
        Animation animation = StoryScene.Add<Animation>(panel);
        animation.playAutomatically = false;
        PanelClip(animation, "tutorial_on", 0);
        PanelClip(animation, "tutorial_off", 1);
        StoryScene.Add<OnAnimationEvent>(panel);
        tutorial.powerParent = panel;
        GameObject under = StoryScene.Make("Under", tutorial.transform);
        StoryScene.Add<BoxCollider>(under);
        tutorial.underCollider = StoryScene.Add<BroadcastCollider>(under);
        // The dialog name is what J31 later finds as the "speech/power_tutorial" sound clip.
        tutorial.dialogName = "power_tutorial";
        return tutorial;
    }

    static void PanelClip(Animation animation, string name, int eventId)
    {
        AnimationClip clip = Hud.Clip(animation, name, 0.5f);
        // The event sits at 0.5 s, the clip's full length, so PlayEvent reaches OnAnimationEvent
        // only when the clip ends: 0 after showing, 1 after hiding.
        clip.AddEvent(new AnimationEvent { functionName = "PlayEvent", time = 0.5f, intParameter = eventId });
    }

    /// <summary>The hint panel Hud.Add made, given its hint buttons with their pop-ups and ten charge segments.</summary>
    static GuiHints HintPanel(SuperGui gui, int count)
    {
        // Relies on Hud.Add having run earlier in the same setup.
        GuiHints hints = gui.transform.Find("Hints").GetComponent<GuiHints>();
        hints.hintButtons = new Button[count];
        for (int i = 0; i < count; i++)
        {
            hints.hintButtons[i] = StoryScene.Button<Button>(StoryScene.Make("HintButton" + i, hints.transform));
            // Each button i gets a pop-up item with id 9100 + i named "Hint" + i; for i = 1 that
            // is 9101 and "Hint1", which the ask test finds by name.
            Tutorial<HintPopup>(9100 + i, "Hint" + i);
        }
        // Ten segments, one per charge; the ask test reads segments 8 and 9 after the charges fall
        // to 9.
        hints.hintUseBar = new GameObject[10];
        for (int i = 0; i < hints.hintUseBar.Length; i++)
        {
            hints.hintUseBar[i] = StoryScene.Make("Charge" + i, hints.transform);
            StoryScene.Add<MeshRenderer>(hints.hintUseBar[i]);
        }
        return hints;
    }

    [Fact]
    public void TheAskButtonSpendsAChargeToUnlockTheNextHintAndOpenItsPopup()
    {
        GuiHints hints = null;
        Scene(s => hints = HintPanel(s.gameUI, 4));
        // Sets the Slimaki hint variable to 8, which the ask button raises to 12.
        AdventureManager.Instance.SetVariable(SlimakiHints, 8);
        // Only the first hint is unlocked, so the ask button must open the second one.
        hints.hintButtons[0].SetEnable(true);
        HintPopup second = GameObject.Find("Hint1").GetComponent<HintPopup>();

        StoryScene.Run(() => MenuScene.Press(hints.askButton), 5);

        Assert.True(hints.hintButtons[1].IsButtonEnabled);
        Assert.False(hints.hintButtons[2].IsButtonEnabled);
        Assert.True(second.powerParent.activeSelf);
        Assert.Equal(1, AdventureManager.Instance.GetVariable(TutorialOnScreen));
        Assert.Equal(12, AdventureManager.Instance.GetVariable(SlimakiHints));
        // Nine charges leave segments 0 to 8 lit, so index 9 is off and index 8 is on.
        Assert.Equal(9, AdventureManager.Instance.GetVariable(HintCharges));
        Assert.False(hints.hintUseBar[9].GetComponent<Renderer>().enabled);
        Assert.True(hints.hintUseBar[8].GetComponent<Renderer>().enabled);
    }

    /// <summary>
    /// Each row adds 10. From 5 charges, 295 + 10 = 305 gives a sixth charge and keeps 5; from 8,
    /// it gives a ninth and leaves 0; at 10 nothing changes; 100 + 10 = 110 gives no charge.
    /// </summary>
    [Theory]
    [InlineData(5, 295, 6, 5)]
    [InlineData(8, 295, 9, 0)]
    [InlineData(5, 100, 5, 110)]
    [InlineData(10, 295, 10, 295)]
    public void ExperiencePastAFullBarGivesACharge(int charges, int experience, int chargesAfter, int experienceAfter)
    {
        GuiHints hints = null;
        Scene(s =>
        {
            hints = HintPanel(s.gameUI, 0);
            // The hint system variable is switched on so that HintExpPlus acts; the charges and
            // experience are set in the same setup.
            AdventureManager.Instance.SetVariable(HintSystemOn, 1);
            AdventureManager.Instance.SetVariable(HintCharges, charges);
            AdventureManager.Instance.SetVariable(HintExperience, experience);
        });

        hints.HintExpPlus(10);

        Assert.Equal(chargesAfter, AdventureManager.Instance.GetVariable(HintCharges));
        Assert.Equal(experienceAfter, AdventureManager.Instance.GetVariable(HintExperience));
    }

    [Fact]
    public void J31_APowerTutorialShowsWithItsSpeechAndHidesAfterItsTime()
    {
        // Root 1 belongs to the scene (item -1) in Utility mode, and its single step calls
        // PowerShow("", 0) on the tutorial item.
        CutsceneFile file = new CutsceneFile().Add(
            CutsceneFile.Root(1, "Tutorial", -1, AdventureCutsceneMode.Utility, CutsceneFile.InvokeMethod(TutorialId, "PowerShow", "", 0)));
        PowerTutorial tutorial = null;
        Scene(s => tutorial = Tutorial<PowerTutorial>(TutorialId, "PowerTutorial"), file);
        Collider closer = tutorial.underCollider.GetComponent<Collider>();
        Assert.False(tutorial.powerParent.activeSelf);

        // Two frames after queueing, the panel is already active and the on-screen flag is 1,
        // before the show clip has ended.
        StoryScene.Run(() => CutsceneManager.Instance.QueueCutscene(1), 2);
        Assert.True(tutorial.powerParent.activeSelf);
        Assert.Equal(1, AdventureManager.Instance.GetVariable(TutorialOnScreen));
        Assert.True(EngineLoop.RunUntil(() => tutorial.IsVisible, 60));
        Assert.True(closer.enabled);
        // The speech clip name is built from "speech/" and the tutorial's dialog name.
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<SoundPlayer>(), p => p.ClipName == "speech/power_tutorial");
        float shown = Time.time;

        Assert.True(EngineLoop.RunUntil(() => !tutorial.powerParent.activeSelf, 600));
        // The hide must come at waitTime after the tutorial became visible, within 0.6 s more,
        // which covers the 0.5 s hide clip and frame steps.
        Assert.InRange(Time.time - shown, tutorial.waitTime, tutorial.waitTime + 0.6f);
        Assert.False(closer.enabled);
        Assert.Equal(0, AdventureManager.Instance.GetVariable(TutorialOnScreen));
    }

    [Fact]
    public void AClickClosesATutorialOnlyOnceItHasShown()
    {
        PowerTutorial tutorial = null;
        Scene(s => tutorial = Tutorial<PowerTutorial>(TutorialId, "PowerTutorial"));
        StoryScene.Run(() => tutorial.PowerShow("", 0));

        // This click comes while the show clip is still running; the tutorial still becomes
        // visible afterwards, so the click was ignored.
        StoryScene.Run(() => tutorial.underCollider.AddInputPhase(InputPhase.InputBegan, true));
        Assert.True(EngineLoop.RunUntil(() => tutorial.IsVisible, 60));
        StoryScene.Run(() => tutorial.underCollider.AddInputPhase(InputPhase.InputBegan, true));

        // Once shown, a click makes it invisible at once, and the panel deactivates after the hide
        // clip.
        Assert.False(tutorial.IsVisible);
        Assert.True(EngineLoop.RunUntil(() => !tutorial.powerParent.activeSelf, 60));
    }

    [Theory]
    [InlineData(false, "hint", "hint_noswipe")]
    [InlineData(true, "hint_noswipe", "hint")]
    public void AHintPopupPlaysTheTapVariantOfItsPictureWhenSwipingIsOff(bool noSwipe, string played, string notPlayed)
    {
        HintPopup popup = null;
        Scene(s =>
        {
            popup = Tutorial<HintPopup>(9100, "Hint0");
            GameObject picture = StoryScene.Make("Picture", popup.powerParent.transform);
            popup.elemAnim = StoryScene.Add<Animation>(picture);
            popup.elemAnim.playAutomatically = false;
            popup.elemAnim.clip = Hud.Clip(popup.elemAnim, "hint", 1f);
            // A second clip is added but not made the default, so only the NoSwipe setting picks
            // which one plays.
            Hud.Clip(popup.elemAnim, "hint_noswipe", 1f);
        });
        ViolettPlayerPrefs.NoSwipe = noSwipe;

        StoryScene.Run(() => popup.PowerShow("", 0));

        Assert.True(popup.elemAnim.IsPlaying(played));
        Assert.False(popup.elemAnim.IsPlaying(notPlayed));
    }

    /// <summary>The first location's tutorial finger with its four clips and three targets.</summary>
    static Tutorial Finger(SlimakiScene scene)
    {
        Tutorial tutorial = StoryScene.Add<Tutorial>(StoryScene.Make("Tutorial"));
        GameObject finger = StoryScene.Make("Finger", scene.gameUI.transform);
        Animation animation = StoryScene.Add<Animation>(finger);
        animation.playAutomatically = false;
        Hud.Clip(animation, "palec_on", 0.5f);
        // The click and swipe gestures loop until the finger is told to hide.
        Hud.Clip(animation, "palec_click", 1f).wrapMode = WrapMode.Loop;
        Hud.Clip(animation, "palec_swipe", 1f).wrapMode = WrapMode.Loop;
        Hud.Clip(animation, "palec_off", 0.5f);
        StoryScene.Add<AnimationPlayer>(finger).endTime = -1f;
        tutorial.finger = finger;
        tutorial.finger_pos1 = StoryScene.Make("Swipe here").transform;
        tutorial.finger_pos2 = StoryScene.Make("Click here").transform;
        tutorial.finger_pos3 = StoryScene.Make("Button here").transform;
        tutorial.finger_pos2.position = new Vector3(1f, 0f, 10f);
        return tutorial;
    }

    [Fact]
    public void TheClickFingerWaitsForQuietThenShowsBlockingCutscenesUntilItHides()
    {
        Tutorial tutorial = null;
        SlimakiScene scene = Scene(s => tutorial = Finger(s));
        // Marks a cutscene as just ended, so the finger's four-second wait for quiet starts from
        // here.
        CutsceneManager.Instance.SetLastCutsceneTime();
        float asked = Time.time;

        StoryScene.Run(() => tutorial.StartCoroutine("ShowKartkaClickFinger"));
        Assert.True(EngineLoop.RunUntil(() => tutorial.finger.activeSelf, 600));
        Assert.InRange(Time.time - asked, 4f, 4.1f);
        // While the finger shows, the scene holds back cutscenes.
        Assert.False(scene.AllowCutscene);

        Assert.True(EngineLoop.RunUntil(() => !tutorial.finger.activeSelf, 600));
        // The finger hides after 4 + 0.5 + 2.75 = 7.25 s, within 0.6 s more; it then allows
        // cutscenes again and stamps the last cutscene time, compared to one decimal place.
        Assert.InRange(Time.time - asked, 4f + 0.5f + 2.75f, 4f + 0.5f + 2.75f + 0.6f);
        Assert.True(scene.AllowCutscene);
        Assert.Equal(Time.time, CutsceneManager.Instance.LastCutsceneTime, 1);
    }

    [Fact]
    public void ATapStopsTheSwipeFingersGestureAndItHides()
    {
        Tutorial tutorial = null;
        BroadcastCollider screen = null;
        SlimakiScene scene = Scene(s =>
        {
            tutorial = Finger(s);
            GameObject go = StoryScene.Make("TapToHide");
            StoryScene.Add<BoxCollider>(go);
            screen = StoryScene.Add<BroadcastCollider>(go);
            TutorialHide hide = StoryScene.Add<TutorialHide>(go);
            hide.broadcastCollider = screen;
            hide.player = tutorial.finger.GetComponent<AnimationPlayer>();
        });
        // Forty frames let the swipe finger appear before the tap.
        StoryScene.Run(() => tutorial.StartCoroutine("ShowSwipeFinger"), 40);
        Assert.True(tutorial.finger.activeSelf);
        Assert.False(scene.AllowCutscene);
        float tapped = Time.time;

        StoryScene.Run(() => screen.AddInputPhase(InputPhase.InputBegan, true));

        Assert.True(EngineLoop.RunUntil(() => !tutorial.finger.activeSelf, 120));
        // The finger is gone within 0.4 to 0.6 s of the tap, a window around the 0.5 s length of
        // the "palec_off" clip.
        Assert.InRange(Time.time - tapped, 0.4f, 0.6f);
        Assert.True(scene.AllowCutscene);
    }
}
