using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Does the main menu scene's part: the menu object with ViolettMenuScene and its nine screens,
/// each with the buttons, texts, fades and slot list its inspector names, and the managers the
/// scene holds (pad, pointer, trace collider, sound). Everything hangs under one inactive root,
/// given its fields, then activated, so every Awake sees the whole scene; the first frame starts it.
/// </summary>
public class MenuScene
{
    /// <summary>
    /// The ViolettMenuScene on the root object; tests read CurrentScreen, IsInputEnabled, SaveGames
    /// and SwitchScreen through it.
    /// </summary>
    public ViolettMenuScene scene;
    /// <summary>
    /// The six built screens, kept as typed fields so tests can reach their parts; they are the
    /// same objects placed at indexes 0 to 5 of scene.menuScreen.
    /// </summary>
    public MenuScreen_1 main;
    public MenuScreen_2 options;
    public MenuScreen_3 load;
    public MenuScreen_4 credits;
    public MenuScreen_5 theEnd;
    public MenuScreen_6 gamePad;
    /// <summary>
    /// The orthographic UI camera; the one CameraData entry, the pad manager and the cursor all
    /// point at this camera.
    /// </summary>
    public Camera camera;
    /// <summary>
    /// Created inactive by Build and activated only by Start, so no component wakes before every
    /// field is assigned.
    /// </summary>
    GameObject root;

    /// <summary>
    /// Constructs, builds, activates and runs one frame, so the menu's first-frame work is done
    /// before a test presses anything.
    /// </summary>
    public static MenuScene Start()
    {
        MenuScene menu = new MenuScene();
        menu.Build();
        // Activation comes after Build has set every field, so each Awake and OnEnable finds its
        // references in place.
        menu.root.SetActive(true);
        EngineLoop.Frame();
        return menu;
    }

    /// <summary>A press on the button's collider, as TraceCollider delivers a click or tap.</summary>
    public static void Press(ButtonBase button)
    {
        // Sends only the begin phase; buttons that act on press react to this alone, while Click
        // adds the release for those that wait for it.
        button.broadCollider.AddInputPhase(InputPhase.InputBegan, true);
    }

    /// <summary>A press and release on the button's collider: a click or tap.</summary>
    public static void Click(ButtonBase button)
    {
        Press(button);
        // The release is queued straight after the press with no frame between, as a very short
        // tap.
        button.broadCollider.AddInputPhase(InputPhase.InputEnded, true);
    }

    /// <summary>Runs frames until the screen is current and its fade-in has given input back.</summary>
    public void RunUntilScreen(ViolettMenuScene.MenuScreens screen)
    {
        // Gives the screen up to 600 frames; waiting for IsInputEnabled as well covers the fade
        // that locks input during a switch, and the Assert fails the test if the limit is reached
        // first.
        Assert.True(EngineLoop.RunUntil(() => scene.CurrentScreen == screen && scene.IsInputEnabled(), 600));
    }

    /// <summary>
    /// Compares only the active scene's name, polled for up to 600 frames after the press that
    /// should trigger the load.
    /// </summary>
    public static void RunUntilScene(string name)
    {
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == name, 600), "scene " + name + " is loaded");
    }

    /// <summary>A save slot file with the header the menu reads: version, date, location.</summary>
    public static void WriteSave(int slot, Location location, int version = AdventureManager.Version)
    {
        // The header is built in memory and written with one WriteFile call through the platform
        // layer, the same path the game uses for save files.
        using (MemoryStream ms = new MemoryStream())
        using (GameBinaryWriter writer = new GameBinaryWriter(ms))
        {
            // The version comes first; callers pass a version other than AdventureManager.Version
            // to make the menu reject the file.
            writer.Write(version);
            // A fixed timestamp, stored in DateTime.ToBinary form, keeps the file bytes identical
            // between runs.
            writer.Write(new DateTime(2020, 5, 1, 12, 0, 0).ToBinary());
            // The saved location, then Location.Menu and the Normal save mode as ints, in the
            // order the menu reads the header back.
            writer.Write((int)location);
            writer.Write((int)Location.Menu);
            writer.Write((int)AdventureManager.SaveMode.Normal);
            // Flushes so every value written reaches the MemoryStream before ToArray copies its
            // contents.
            writer.Flush();
            Platform.Current.WriteFile(Platform.Current.GetSaveGameFilePath(slot, false), ms.ToArray());
        }
    }

    /// <summary>A device without saves: every slot file removed.</summary>
    public static void ClearSaves()
    {
        // The platform is initialized first so Platform.Current exists before any path is asked
        // for.
        Platform.Initialize();
        // Covers slots 0 to 30, 31 in all; the tests write into slots 0, 2, 3, 4 and 12, which
        // fall inside this range.
        for (int slot = 0; slot < 31; slot++)
        {
            Platform.Current.DeleteFile(Platform.Current.GetSaveGameFilePath(slot, false));
        }
    }

    /// <summary>
    /// Puts a new object with one component under root unless another parent is given, so it
    /// activates together with the whole menu.
    /// </summary>
    T Add<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent != null ? parent : root.transform;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A bare child object with no components; static so MenuTests can build pause UI parts under a
    /// root that is not this menu's.
    /// </summary>
    internal static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>A button on its collider; a text or background, when asked, on a renderer.</summary>
    internal static T MakeButton<T>(string name, Transform parent, bool withText = false) where T : Button
    {
        GameObject go = Child(name, parent);
        // The box collider is the button's hit area; the BroadcastCollider added two lines below
        // is the one Press and Click inject input into.
        go.AddComponent<BoxCollider>();
        T button = go.AddComponent<T>();
        button.broadCollider = go.AddComponent<BroadcastCollider>();
        // The label is a child object named Text, so options and popup code can set
        // button.text.Text.
        if (withText)
            button.text = Text("Text", go.transform);
        return button;
    }

    /// <summary>
    /// Plain Button version of the generic builder, used for most buttons here.
    /// </summary>
    internal static Button MakeButton(string name, Transform parent, bool withText = false)
    {
        return MakeButton<Button>(name, parent, withText);
    }

    /// <summary>
    /// A SpriteText with a MeshRenderer on the same object, used for every label the screens fill
    /// from Localization.
    /// </summary>
    internal static SpriteText Text(string name, Transform parent)
    {
        GameObject go = Child(name, parent);
        go.AddComponent<MeshRenderer>();
        return go.AddComponent<SpriteText>();
    }

    /// <summary>
    /// With an end event, the clip fires that function at its last moment with the given int, e.g.
    /// Clip("fadeIn", 1f, "OnFinished", 0) calls OnFinished(0) at 1 s; without one it is a silent
    /// clip of that length.
    /// </summary>
    internal static AnimationClip Clip(string name, float length, string endEvent = null, int parameter = 0)
    {
        if (endEvent == null)
            return StoryScene.Clip(name, length);
        return StoryScene.Clip(name, length, new AnimationEvent { functionName = endEvent, time = length, intParameter = parameter });
    }

    /// <summary>
    /// Reuses an Animation already on the object or adds one; needs at least one clip because the
    /// first becomes the default.
    /// </summary>
    internal static Animation Clips(GameObject go, params AnimationClip[] clips)
    {
        Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        // Nothing plays on activation, so each clip starts only when the menu code asks for it.
        animation.playAutomatically = false;
        foreach (AnimationClip clip in clips)
            animation.AddClip(clip, clip.name);
        animation.clip = clips[0];
        return animation;
    }

    /// <summary>
    /// Orthographic size 10 shows 20 units of height; at z -10 looking along +z, objects at z 0 are
    /// in view.
    /// </summary>
    Camera MakeCamera(string name)
    {
        Camera cam = Add<Camera>(name);
        cam.orthographic = true;
        cam.orthographicSize = 10f;
        cam.transform.position = new Vector3(0f, 0f, -10f);
        return cam;
    }

    void Build()
    {
        // The root is made inactive before any component is added, so the scene's Awake waits for
        // Start's SetActive call.
        root = new GameObject("Menu");
        root.SetActive(false);
        scene = root.AddComponent<ViolettMenuScene>();
        camera = MakeCamera("CameraUI");
        // One CameraData with an empty layer list; the same array is given to the playing and
        // credits slots and to TraceCollider, so all three share it.
        CameraData[] cameras = { new CameraData { camera = camera, layerData = new LayerData[0] } };
        scene.playingCameraData = cameras;
        scene.creditsCameraData = cameras;
        Add<TraceCollider>("TraceCollider").cameras = cameras;
        Add<GamePadManager>("GamePadManager").uicam = camera;
        SoundSystem sound = Add<SoundSystem>("SoundSystem");
        // Empty but non-null arrays give the sound system nothing to play or preload.
        sound.ambientSounds = new SoundPlayer[0];
        sound.dynamicSounds = new SoundPlayer[0];
        sound.preloadedClips = new string[0];
        // The cursor needs a renderer, a Sprite and the UI camera for CursorScript.
        GameObject cursor = Child("Cursor", root.transform);
        cursor.AddComponent<MeshRenderer>();
        cursor.AddComponent<Sprite>();
        cursor.AddComponent<CursorScript>().cam = camera;

        // The fade object carries both fade clips; fadeIn ends with OnFinished(0) and fadeOut with
        // OnFinished(1), each after one second.
        GameObject fade = Child("Fade", root.transform);
        fade.AddComponent<MeshRenderer>();
        // The Animation is added here, before AnimationPlayer and Fade are put on the same object.
        Clips(fade, Clip("fadeIn", 1f, "OnFinished", 0), Clip("fadeOut", 1f, "OnFinished", 1));
        fade.AddComponent<AnimationPlayer>();
        scene.fade = fade.AddComponent<Fade>();

        // Bare colliders and objects for the scene's logo, music and service buttons; no test
        // presses them, but the scene has them assigned.
        scene.feLogo = Add<BroadcastCollider>("FELogo");
        scene.buyMusic = Add<BroadcastCollider>("BuyMusic");
        scene.gamecenter = Add<BroadcastCollider>("GameCenter");
        scene.googlePlayButton = Add<BroadcastCollider>("GooglePlay");
        scene.googlePlayAchievments = Add<BroadcastCollider>("GooglePlayAchievements");
        scene.googlePlayLogin = Add<BroadcastCollider>("GooglePlayLogin");
        // A panel with one half-second clip, handed to the scene as an Animation.
        scene.googlePlayAnimation = Clips(Child("GooglePlayPanel", root.transform), Clip("GameCenterOn", 0.5f));
        MeshRenderer onOff = Add<MeshRenderer>("GooglePlayOnOff");
        // Reads the renderer's material, so the scene is given a material object it can change.
        scene.googlePlayOnOff = onOff.material;
        scene.mask = Child("Mask", root.transform);

        // Each Build method returns its screen with all of its parts wired; they run before
        // menuScreen is filled.
        main = BuildMain();
        options = BuildOptions();
        load = BuildLoad();
        credits = BuildCredits();
        theEnd = BuildTheEnd();
        gamePad = BuildGamePad();
        // Main through gamePad fill the first six slots in this order, followed by three plain
        // MenuScreen objects with no parts of their own.
        scene.menuScreen = new MenuScreen[]
        {
            main, options, load, credits, theEnd, gamePad,
            Add<MenuScreen>("Bestie"), Add<MenuScreen>("Loading"), Add<MenuScreen>("Exiting"),
        };
        // Every screen, placeholders included, gets its back reference to the scene before
        // activation.
        foreach (MenuScreen screen in scene.menuScreen)
            screen.menuScene = scene;
    }

    MenuScreen_1 BuildMain()
    {
        MenuScreen_1 screen = Add<MenuScreen_1>("Screen_Main");
        screen.buttonCenter = Child("ButtonCenter", screen.transform);
        screen.buyFullVersionCenter = Child("BuyFullVersion", screen.transform);
        // The button index is what tests use: 0 new game, 1 load, 2 the bestiary scene, 3 options,
        // 4 credits, 5 continue.
        string[] names = { "NewGame", "LoadGame", "GameLog", "Options", "Credits", "Continue" };
        screen.button = new Button[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            screen.button[i] = MakeButton(names[i], screen.buttonCenter.transform, true);
            // Buttons are stacked two units apart downward, so button i sits at y = -2i and
            // Continue, at i = 5, sits at y = -10.
            screen.button[i].transform.localPosition = new Vector3(0f, -2f * i, 0f);
        }
        // The pad may visit every main button, in the same order as the button array.
        screen.AllowedGamePadButtons = screen.button;
        return screen;
    }

    MenuScreen_2 BuildOptions()
    {
        MenuScreen_2 screen = Add<MenuScreen_2>("Screen_Options");
        Transform t = screen.transform;
        Button back = MakeButton("Back", t, true);
        Button apply = MakeButton("Apply", t, true);
        Button lang = MakeButton("Lang", t, true);
        // Lang and Control carry the same pair of 0.2 s clips; LangIcon gets its own flag clips
        // and a flag renderer.
        Clips(lang.gameObject, Clip("lang_change", 0.2f), Clip("lang_change2", 0.2f));
        Button langIcon = MakeButton("LangIcon", t);
        langIcon.background = Child("Flag", langIcon.transform).AddComponent<MeshRenderer>();
        langIcon.background.gameObject.AddComponent<Sprite>();
        Clips(langIcon.gameObject, Clip("flag_change", 0.2f), Clip("flag_change2", 0.2f));
        Button hints = MakeButton("Hints", t, true);
        Button control = MakeButton("Control", t, true);
        Clips(control.gameObject, Clip("lang_change", 0.2f), Clip("lang_change2", 0.2f));
        LinkedButton language = MakeButton<LinkedButton>("Language", t);
        LinkedButton music = MakeButton<LinkedButton>("Music", t);
        LinkedButton sfx = MakeButton<LinkedButton>("Sfx", t);
        LinkedButton controlMain = MakeButton<LinkedButton>("ControlMainButton", t);
        Button pad = MakeButton("GamePad", t, true);
        LinkedButton gfx = MakeButton<LinkedButton>("Gfx", t);
        Button fullScreen = MakeButton("FullScreen", t, true);
        LinkedButton resolution = MakeButton<LinkedButton>("Resolution", t);
        screen.keepResolution = Child("KeepResolution", t);
        Button keepYes = MakeButton("KeepYes", screen.keepResolution.transform, true);
        Button keepNo = MakeButton("KeepNo", screen.keepResolution.transform, true);
        // This order fixes the indexes the tests press: 0 back, 1 apply, 2 lang, 4 hints, 6
        // language, 7 music, 8 sfx, 12 fullScreen, 15 keepNo.
        screen.button = new Button[] { back, apply, lang, langIcon, hints, control, language, music, sfx, controlMain, pad, gfx, fullScreen, resolution, keepYes, keepNo };
        // Ten music balls, ten sfx balls and three quality balls, each row built by Row.
        screen.kulki = Row("MusicBall", 10, t);
        screen.kulkiSfx = Row("SfxBall", 10, t);
        screen.kulkiQuality = Row("QualityBall", 3, t);
        screen.musicSlider = MakeButton("MusicSlider", t);
        screen.sfxSlider = MakeButton("SfxSlider", t);
        screen.gfxSlider = MakeButton("GfxSlider", t);
        // The music and sfx hit areas are the sliders' own BroadcastColliders, so input on a
        // slider reaches the screen through these fields.
        screen.musicBtn = screen.musicSlider.broadCollider;
        screen.sfxBtn = screen.sfxSlider.broadCollider;
        screen.hintCheckbox = Child("HintCheckbox", t);
        // Nine buttons the pad may move through on the options page, in pad order; the keep dialog
        // has its own two-button set below.
        screen.AllowedButtons = new ButtonBase[] { language, music, sfx, gfx, hints, controlMain, apply, pad, back };
        screen.AllowedButtonsKeepScreen = new ButtonBase[] { keepYes, keepNo };
        screen.controlText = Text("ControlText", t);
        // The countdown text sits under keepResolution, so it shows and hides with that dialog.
        screen.keepResTimer = Text("KeepResTimer", screen.keepResolution.transform);
        screen.fullScreenCheckbox = Child("FullScreenCheckbox", t);
        screen.resolutionText = Text("ResolutionText", t);
        return screen;
    }

    /// <summary>
    /// Objects named name plus index, placed one unit apart along x; Row("MusicBall", 10, t) gives
    /// MusicBall0 to MusicBall9 at x 0 to 9.
    /// </summary>
    GameObject[] Row(string name, int count, Transform parent)
    {
        GameObject[] row = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            row[i] = Child(name + i, parent);
            row[i].transform.localPosition = new Vector3(i, 0f, 0f);
        }
        return row;
    }

    MenuScreen_3 BuildLoad()
    {
        MenuScreen_3 screen = Add<MenuScreen_3>("Screen_Load");
        Transform t = screen.transform;
        // Index 0 is back and 1 and 2 are the scroll arrows; the slots themselves are not in this
        // array.
        screen.button = new Button[] { MakeButton("Back", t, true), MakeButton("ArrowUp", t), MakeButton("ArrowDown", t) };
        // MakeCamera uses Add, so the slot camera hangs under the menu root rather than under the
        // screen.
        screen.slotCamera = MakeCamera("SlotCamera");
        screen.selection = Child("Selection", t).transform;
        screen.selection.gameObject.AddComponent<MeshRenderer>();
        screen.arrows = new GameObject[] { Child("UpArrow", t), Child("DownArrow", t) };
        screen.titleText = new SpriteText[] { Text("Title", t) };
        screen.separator1 = Child("Separator1", t);
        screen.separator2 = Child("Separator2", t);
        screen.separator1.AddComponent<MeshRenderer>();
        screen.separator2.AddComponent<MeshRenderer>();
        screen.separatorColor1 = screen.separator1.AddComponent<LoadSeparatorColor>();
        screen.separatorColor2 = screen.separator2.AddComponent<LoadSeparatorColor>();
        screen.slotPosition = Child("Slots", t).transform;
        screen.slotSliderParent = MakeButton("SlotSlider", t);
        // Only one slot is built here, under slotPosition, as the template; tests read slotData[4]
        // and slotSlider[12] once the screen is running.
        screen.slotData = new SlotData[] { Slot(screen.slotPosition) };
        screen.loadGame = Popup(t);
        // The popup reports back to this screen; the pause menu wires the same popup type to its
        // list instead.
        screen.loadGame.menuScreen = screen;
        return screen;
    }

    /// <summary>The slot prefab: a button with its picture, location and date texts.</summary>
    internal static SlotData Slot(Transform parent)
    {
        // Named SLOT_0 with a 0.2 s show clip, a SlotData component, and picture, location and
        // date children.
        Button button = MakeButton("SLOT_0", parent);
        Clips(button.gameObject, Clip("slot_show", 0.2f));
        SlotData slot = button.gameObject.AddComponent<SlotData>();
        GameObject picture = Child("Picture", button.transform);
        picture.AddComponent<MeshRenderer>();
        slot.slotSprite = picture.AddComponent<Sprite>();
        // The picture gets a new sprite asset holding five sprite names for it to switch between.
        slot.slotSprite.spriteAsset = ScriptableObject.CreateInstance<SpriteAsset>();
        slot.slotSprite.spriteAsset.spriteNames = new[] { "3_SLOTPUSTY", "3_LOC_0", "3_LOC_1", "3_LOC_2", "3_LOC_3" };
        slot.locationText = Text("Location", button.transform);
        slot.dateText = Text("Date", button.transform);
        return slot;
    }

    /// <summary>The yes/no popup over a slot; its buttons play a short click before acting.</summary>
    internal static GuiLoadGame Popup(Transform parent)
    {
        // The popup component sits on its own child; callers wire its owner afterwards, menuScreen
        // for the menu and menu plus pauseUI for the pause screen.
        GuiLoadGame popup = Child("LoadGame", parent).AddComponent<GuiLoadGame>();
        popup.upSprite = Child("Up", popup.transform);
        popup.downSprite = Child("Down", popup.transform);
        popup.dataText = Text("Question", popup.transform);
        popup.buttonYes = MakeButton("Yes", popup.transform, true);
        popup.buttonNo = MakeButton("No", popup.transform, true);
        // Both answers get a 0.3 s click clip and an AnimationPlayer to play it.
        foreach (Button b in new[] { popup.buttonYes, popup.buttonNo })
        {
            Clips(b.gameObject, Clip("yesno_click", 0.3f));
            b.gameObject.AddComponent<AnimationPlayer>();
        }
        return popup;
    }

    MenuScreen_4 BuildCredits()
    {
        MenuScreen_4 screen = Add<MenuScreen_4>("Screen_Credits");
        Transform t = screen.transform;
        // One back button, which is also the only one the pad may visit.
        screen.button = new Button[] { MakeButton("Back", t, true) };
        screen.AllowedGamePadButtons = screen.button;
        screen.creditsCam = MakeCamera("CreditsCamera");
        screen.kameraObj = Child("CreditsCameraRig", t);
        // The camera rig's single clip lasts six seconds.
        Clips(screen.kameraObj, Clip("credits_camera", 6f));
        // Three captions, each with a 1.5 s clip and its own AnimationPlayer; J27 expects them to
        // appear in index order.
        screen.animNapisy = new AnimationPlayer[3];
        for (int i = 0; i < screen.animNapisy.Length; i++)
        {
            GameObject caption = Child("Caption" + i, t);
            Clips(caption, Clip("caption" + i, 1.5f));
            screen.animNapisy[i] = caption.AddComponent<AnimationPlayer>();
            screen.animNapisy[i].endTime = -1f;
        }
        screen.fotki = new GameObject[] { Child("Photo0", t) };
        // Added under the screen's transform, not the root, like the three secret colliders.
        screen.slider = Add<BroadcastCollider>("Slider", t);
        // Three colliders, Secret0 to Secret2; the secret code test taps them by index.
        screen.secredPassword = new BroadcastCollider[3];
        for (int i = 0; i < 3; i++)
            screen.secredPassword[i] = Add<BroadcastCollider>("Secret" + i, t);
        return screen;
    }

    MenuScreen_5 BuildTheEnd()
    {
        MenuScreen_5 screen = Add<MenuScreen_5>("Screen_TheEnd");
        // The end card needs a renderer so its material's alpha can be faded and read back.
        screen.theEnd = Child("TheEnd", screen.transform);
        screen.theEnd.AddComponent<MeshRenderer>();
        screen.black = Child("Black", screen.transform);
        // An empty array, so this screen has no buttons at all.
        screen.button = new Button[0];
        return screen;
    }

    MenuScreen_6 BuildGamePad()
    {
        MenuScreen_6 screen = Add<MenuScreen_6>("Screen_GamePad");
        Transform t = screen.transform;
        // Index 0 is back, 1 in-game, 2 menu help, 3 inventory.
        screen.button = new Button[]
        {
            MakeButton("Back", t, true), MakeButton("Ingame", t, true), MakeButton("MenuHelp", t, true), MakeButton("Inventory", t, true),
        };
        // The pad visits the three help pages first and back last.
        screen.AllowedButtons = new ButtonBase[] { screen.button[1], screen.button[2], screen.button[3], screen.button[0] };
        screen.opcie_text = new SpriteText[] { Text("Title", t) };
        // Eleven texts, which the screen fills with the labels of the focused page; tests read
        // entries 0 and 10.
        screen.buttonText = new SpriteText[11];
        for (int i = 0; i < 11; i++)
            screen.buttonText[i] = Text("PadText" + i, t);
        return screen;
    }
}

/// <summary>J23 splash, J24 main menu, J25 save slots, J26 options and pad help, J27 credits.</summary>
public class MenuTests : EngineTest
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this reset runs before every one of them.
    /// </summary>
    public MenuTests()
    {
        MenuScene.ClearSaves();
        // -1 stands for no last save, which the scene reads when deciding whether Continue has a
        // slot to load.
        ViolettPlayerPrefs.LastSaveGameSlot = -1;
        ViolettMenuScene.IsTheEnd = false;
        AdventureManager._ISDEVELOPER = false;
        // Windowed 1280 by 720, so the full screen test starts from a known windowed state.
        Screen.SetResolution(1280, 720, false);
    }

    /// <summary>
    /// A splash node with a bare one-second clip whose OnFinished event fires at its end; built
    /// without StoryScene.Clip.
    /// </summary>
    static SplashNode SplashNode(string name)
    {
        GameObject go = new GameObject(name);
        AnimationClip clip = new AnimationClip();
        clip.name = name;
        clip.length = 1f;
        clip.AddEvent(new AnimationEvent { functionName = "OnFinished", time = 1f });
        Animation animation = go.AddComponent<Animation>();
        animation.clip = clip;
        return go.AddComponent<SplashNode>();
    }

    [Fact]
    public void J23_SplashPlaysItsNodesInTurnThenLoadsTheMenu()
    {
        GameObject splash = new GameObject("Splash");
        // Inactive until its fields are set, for the same reason as the menu root.
        splash.SetActive(false);
        SplashScene scene = splash.AddComponent<SplashScene>();
        scene.logoAnim = SplashNode("Logo").GetComponent<Animation>();
        // The error object starts hidden; the test checks it is still hidden once the menu loads.
        scene.error = new GameObject("Error");
        scene.error.SetActive(false);
        // This array only lets the test watch the nodes; the splash scene is not given it.
        SplashNode[] nodes = { scene.logoAnim.GetComponent<SplashNode>(), SplashNode("Studio") };
        splash.SetActive(true);
        List<string> shown = new List<string>();

        // Records each node's name the first frame it is seen active, giving the order of
        // appearance, while polling for the menu scene for up to 600 frames.
        EngineLoop.RunUntil(() =>
        {
            foreach (SplashNode node in nodes)
                if (node && node.gameObject.activeSelf && !shown.Contains(node.name))
                    shown.Add(node.name);
            return SceneManager.GetActiveScene().name == "menu";
        }, 600);

        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "Logo", "Studio" }, shown);
        // The load must land between 3 and 3.2 seconds of game time.
        Assert.InRange(Time.time, 3f, 3.2f);
        Assert.False(scene.error.activeSelf);
    }

    [Fact]
    public void J24_ContinueLoadsTheLastSaveThroughTheLoadingScreen()
    {
        // A valid save in slot 3 plus the last slot pref pointing at it is what makes Continue
        // visible.
        MenuScene.WriteSave(3, Location.Kuchnia);
        ViolettPlayerPrefs.LastSaveGameSlot = 3;
        MenuScene menu = MenuScene.Start();
        Button continueButton = menu.main.button[5];
        Assert.True(continueButton.gameObject.activeSelf);

        // A press alone is enough for Continue; the loading scene follows without a release.
        MenuScene.Press(continueButton);
        MenuScene.RunUntilScene("loading");

        // The location comes from the slot file's header, so Kuchnia here proves slot 3 was read.
        Assert.Equal(Location.Kuchnia, AdventureManager.Instance.currentLocation);
        Assert.Equal(3, ViolettPlayerPrefs.LastSaveGameSlot);
    }

    [Theory]
    [InlineData(0, ViolettMenuScene.MenuScreens.Load, MenuScreen_3.Mode.NewGame)]
    [InlineData(1, ViolettMenuScene.MenuScreens.Load, MenuScreen_3.Mode.Load)]
    [InlineData(3, ViolettMenuScene.MenuScreens.Options, MenuScreen_3.Mode.Load)]
    [InlineData(4, ViolettMenuScene.MenuScreens.Credits, MenuScreen_3.Mode.Load)]
    public void MainMenuButtonsOpenTheirScreens(int button, ViolettMenuScene.MenuScreens screen, MenuScreen_3.Mode slotMode)
    {
        MenuScene menu = MenuScene.Start();

        MenuScene.Press(menu.main.button[button]);
        menu.RunUntilScreen(screen);

        // The main screen disables itself once another screen has taken over.
        Assert.False(menu.main.enabled);
        Assert.Equal(slotMode, menu.load.mode);
    }

    [Fact]
    public void TheBestiaryButtonLoadsTheBestiaryScene()
    {
        MenuScene menu = MenuScene.Start();

        // Button 2 leaves the menu scene instead of switching screens.
        MenuScene.Press(menu.main.button[2]);

        MenuScene.RunUntilScene("bestiariusz");
    }

    [Fact]
    public void BackOnTheMainMenuQuitsOnAndroid()
    {
        MenuScene.Start();

        // Escape is held for exactly one frame and then released, as a single back press.
        EngineLoop.SetKey(KeyCode.Escape, true);
        EngineLoop.Frame();
        EngineLoop.SetKey(KeyCode.Escape, false);

        // EngineLoop records the quit request, so the test process keeps running.
        Assert.True(EngineLoop.RunUntil(() => EngineLoop.QuitRequested, 600));
    }

    [Fact]
    public void ASaveOfAnUnknownVersionIsDeletedAndContinueIsHidden()
    {
        // Written with version 2 in place of AdventureManager.Version, with the last slot pref
        // pointing at it.
        MenuScene.WriteSave(2, Location.Kuchnia, 2);
        ViolettPlayerPrefs.LastSaveGameSlot = 2;

        MenuScene menu = MenuScene.Start();

        // The slot is both marked absent and removed from disk during the menu's start-up.
        Assert.False(menu.scene.SaveGames[2].exists);
        Assert.False(File.Exists(Platform.Current.GetSaveGameFilePath(2, false)));
        Assert.False(menu.main.button[5].gameObject.activeSelf);
        // With Continue hidden, the scene moves the button column to a local y of 2.
        Assert.Equal(2f, menu.main.buttonCenter.transform.localPosition.y);
    }

    [Fact]
    public void J25_NewGameInTheFirstFreeSlotStartsAtTheFirstLocation()
    {
        // Slot 0 is taken, so slot 1 is the first free slot, and the popup opens there by itself.
        MenuScene.WriteSave(0, Location.Kuchnia);
        MenuScene menu = MenuScene.Start();
        MenuScene.Press(menu.main.button[0]);
        menu.RunUntilScreen(ViolettMenuScene.MenuScreens.Load);
        GuiLoadGame popup = menu.load.loadGame;
        Assert.True(popup.gameObject.activeSelf, "the popup opens on the first free slot");
        Assert.Equal(1, menu.load.focusedId);
        Assert.Equal(Localization.current["M_UseSlot"], popup.dataText.Text);

        MenuScene.Press(popup.buttonYes);
        MenuScene.RunUntilScene("loading");

        // A new game starts at Poczatek, and the slot it was given becomes the last save slot.
        Assert.Equal(Location.Poczatek, AdventureManager.Instance.currentLocation);
        Assert.Equal(1, ViolettPlayerPrefs.LastSaveGameSlot);
    }

    /// <summary>
    /// Opens the slot screen through the load button, so it runs in Load mode.
    /// </summary>
    static MenuScene OpenLoadScreen()
    {
        MenuScene menu = MenuScene.Start();
        MenuScene.Press(menu.main.button[1]);
        menu.RunUntilScreen(ViolettMenuScene.MenuScreens.Load);
        return menu;
    }

    [Fact]
    public void LoadingASavedSlotLoadsItsLocation()
    {
        MenuScene.WriteSave(4, Location.Biblioteka);
        MenuScene menu = OpenLoadScreen();
        SlotData slot = menu.load.slotData[4];
        // The location label is the LEVEL text, a colon and space, then the text keyed LEVEL
        // followed by the location's int value.
        Assert.Equal(Localization.current["LEVEL"] + ": " + Localization.current["LEVEL" + (int)Location.Biblioteka], slot.locationText.Text);

        // Slots use Click, a press and a release, while the popup buttons react to a press alone.
        MenuScene.Click(menu.load.slotSlider[4]);
        Assert.Equal(Localization.current["M_LoadQuestion"], menu.load.loadGame.dataText.Text);
        MenuScene.Press(menu.load.loadGame.buttonYes);
        MenuScene.RunUntilScene("loading");

        Assert.Equal(Location.Biblioteka, AdventureManager.Instance.currentLocation);
        Assert.Equal(4, ViolettPlayerPrefs.LastSaveGameSlot);
    }

    [Fact]
    public void AnEmptySlotOpensNoPopupInLoadMode()
    {
        MenuScene menu = OpenLoadScreen();

        // Slot 4 has no file, so in Load mode the click does nothing; focusedId -1 means no slot
        // is focused.
        MenuScene.Click(menu.load.slotSlider[4]);

        Assert.False(menu.load.loadGame.gameObject.activeSelf);
        Assert.Equal(-1, menu.load.focusedId);
    }

    [Fact]
    public void NoClosesThePopupAndGivesTheSlotsBack()
    {
        MenuScene.WriteSave(0, Location.Kuchnia);
        MenuScene menu = OpenLoadScreen();
        MenuScene.Click(menu.load.slotSlider[0]);
        // While the popup is open, the slot sliders stop taking input.
        Assert.False(menu.load.AreSlidersEnabled());

        MenuScene.Press(menu.load.loadGame.buttonNo);
        // Thirty frames leave room for the 0.3 s click clip and the popup closing.
        EngineLoop.Frames(30);

        Assert.False(menu.load.loadGame.gameObject.activeSelf);
        Assert.Equal(-1, menu.load.focusedId);
        Assert.True(menu.load.AreSlidersEnabled());
        Assert.True(menu.scene.IsInputEnabled());
        Assert.Equal(ViolettMenuScene.MenuScreens.Load, menu.scene.CurrentScreen);
    }

    [Fact]
    public void ACheckpointIsCopiedIntoAFreeSlotAndLoadedFromThere()
    {
        MenuScene.WriteSave(0, Location.Kuchnia);
        // Slot 12 holds a save; slot 0 is taken, so slot 1 is the first free one.
        MenuScene.WriteSave(12, Location.Wieza);
        MenuScene menu = OpenLoadScreen();
        MenuScene.Click(menu.load.slotSlider[12]);
        MenuScene.Press(menu.load.loadGame.buttonYes);

        // Confirming slot 12 moves the screen to NewGame mode on the first free slot, where a
        // second yes is needed.
        Assert.True(EngineLoop.RunUntil(() => menu.load.focusedId == 1 && menu.scene.IsInputEnabled(), 600));
        Assert.Equal(MenuScreen_3.Mode.NewGame, menu.load.mode);
        MenuScene.Press(menu.load.loadGame.buttonYes);
        MenuScene.RunUntilScene("loading");

        // The new slot's file must be byte for byte the same as slot 12's.
        Assert.Equal(File.ReadAllBytes(Platform.Current.GetSaveGameFilePath(12, false)), File.ReadAllBytes(Platform.Current.GetSaveGameFilePath(1, false)));
        Assert.Equal(Location.Wieza, AdventureManager.Instance.currentLocation);
        Assert.Equal(1, ViolettPlayerPrefs.LastSaveGameSlot);
    }

    /// <summary>The pause screen's slot list with its popup, as the in-game GUI holds it.</summary>
    static GuiLoadSave PauseSlotList(AdventureScene scene)
    {
        GameObject root = new GameObject("LoadSave");
        // Inactive so every field is set before the list wakes; it hangs under the game UI of the
        // running story scene.
        root.SetActive(false);
        root.transform.parent = scene.gameUI.transform;
        Transform t = root.transform;
        GuiLoadSave list = root.AddComponent<GuiLoadSave>();
        list.pauseUI = scene.gameUI.pause;
        list.Sloty = MenuScene.Child("Sloty", t);
        list.selection = MenuScene.Child("Selection", t).transform;
        list.selection.gameObject.AddComponent<MeshRenderer>();
        // Only the two scroll arrows; unlike the menu's slot screen there is no back button in
        // this list.
        list.buttons = new Button[] { MenuScene.MakeButton("ArrowUp", t), MenuScene.MakeButton("ArrowDown", t) };
        list.arrows = new GameObject[] { MenuScene.Child("UpArrow", t), MenuScene.Child("DownArrow", t) };
        list.titleText = new SpriteText[] { MenuScene.Text("Title", t) };
        list.separator1 = MenuScene.Child("Separator1", t);
        list.separator2 = MenuScene.Child("Separator2", t);
        list.separator1.AddComponent<MeshRenderer>();
        list.separator2.AddComponent<MeshRenderer>();
        list.separatorColor1 = list.separator1.AddComponent<LoadSeparatorColor>();
        list.separatorColor2 = list.separator2.AddComponent<LoadSeparatorColor>();
        list.slotSliderParent = MenuScene.MakeButton("SlotSlider", t);
        // The slot template goes under Sloty, and the popup is wired to the list and the pause UI
        // rather than to a menu screen.
        list.slotData = new SlotData[] { MenuScene.Slot(list.Sloty.transform) };
        list.loadGame = MenuScene.Popup(t);
        list.loadGame.menu = list;
        list.loadGame.pauseUI = scene.gameUI.pause;
        root.SetActive(true);
        return list;
    }

    [Fact]
    public void ThePauseScreenLoadsASavedSlotThroughTheLoadingScene()
    {
        MenuScene.WriteSave(4, Location.Biblioteka);
        // Starts a running story scene at Slimaki with an empty cutscene file, so the pause UI
        // exists.
        SlimakiScene scene = StoryScene.Start<SlimakiScene>(Location.Slimaki, new CutsceneFile());
        GuiLoadSave list = PauseSlotList(scene);
        // One frame after PauseSlotList's activation, so the list's first-frame work runs before
        // the rescan.
        EngineLoop.Frame();
        // The rescan picks up the slot 4 file written before the scene started.
        list.RescanSaveGamesInfo();
        list.mode = GuiLoadSave.Mode.LoadGame;
        list.MoveIn();
        // MoveIn animates the list in; it takes input only once its state reaches Playing, allowed
        // up to 300 frames.
        Assert.True(EngineLoop.RunUntil(() => list.state == GuiLoadSave.LoadSaveState.Playing, 300));

        MenuScene.Click(list.slotSlider[4]);
        Assert.True(list.loadGame.gameObject.activeSelf);
        Assert.Equal(Localization.current["M_LoadQuestion"], list.loadGame.dataText.Text);
        MenuScene.Press(list.loadGame.buttonYes);
        MenuScene.RunUntilScene("loading");

        Assert.Equal(Location.Biblioteka, AdventureManager.Instance.currentLocation);
        Assert.Equal(4, ViolettPlayerPrefs.LastSaveGameSlot);
    }

    /// <summary>The settings file as ViolettPlayerPrefs lays it out: version, language, flags, music, sfx.</summary>
    static (int language, ViolettPlayerPrefsFlags flags, float music, float sfx) ReadSettingsFile()
    {
        // The reader is disposed with the file stream, so later reads and writes of the settings
        // file are not blocked.
        using (BinaryReader reader = new BinaryReader(File.OpenRead(Platform.Current.GetViolettPrefsPath(false))))
        {
            // The version field must match VERSION_CURRENT before the remaining fields are read in
            // order.
            Assert.Equal(ViolettPlayerPrefs.VERSION_CURRENT, reader.ReadInt32());
            return (reader.ReadInt32(), (ViolettPlayerPrefsFlags)reader.ReadInt32(), reader.ReadSingle(), reader.ReadSingle());
        }
    }

    static MenuScene OpenOptions()
    {
        // The three values are set inside one commit group, so the file is written once with music
        // 0.5, sfx 0.5 and hints on, the baseline the options tests compare against.
        ViolettPlayerPrefs.BeginCommitGroup();
        ViolettPlayerPrefs.MusicVolume = 0.5f;
        ViolettPlayerPrefs.SfxVolume = 0.5f;
        ViolettPlayerPrefs.AllowHelpHints = true;
        ViolettPlayerPrefs.EndCommitGroup();
        MenuScene menu = MenuScene.Start();
        MenuScene.Press(menu.main.button[3]);
        menu.RunUntilScreen(ViolettMenuScene.MenuScreens.Options);
        return menu;
    }

    [Fact]
    public void J26_OptionsApplyWritesTheSettingsFile()
    {
        MenuScene menu = OpenOptions();
        // Apply starts disabled since nothing has been edited yet.
        Assert.False(menu.options.button[1].IsButtonEnabled, "nothing to apply yet");

        // Pressing music (7) raises it from 0.5 to 0.6, and pressing hints (4) turns hints off.
        MenuScene.Press(menu.options.button[7]);
        MenuScene.Press(menu.options.button[4]);
        Assert.True(menu.options.button[1].IsButtonEnabled);
        // The edit is heard at once through the sound system while the file still holds 0.5 until
        // Apply is pressed.
        Assert.Equal(0.6f, SoundSystem.Instance.MusicVolume, 3);
        Assert.Equal(0.5f, ReadSettingsFile().music, 3);
        MenuScene.Press(menu.options.button[1]);
        // Forty frames for Apply to write the file and settle.
        EngineLoop.Frames(40);

        var file = ReadSettingsFile();
        Assert.Equal(0.6f, file.music, 3);
        Assert.Equal(0.5f, file.sfx, 3);
        // The hints flag is cleared in the written flags, and Apply is disabled again.
        Assert.Equal((ViolettPlayerPrefsFlags)0, file.flags & ViolettPlayerPrefsFlags.AllowHelpHints);
        Assert.False(menu.options.button[1].IsButtonEnabled);
    }

    [Fact]
    public void BackFromOptionsRevertsTheEdits()
    {
        MenuScene menu = OpenOptions();
        // Pressing sfx (8) raises it to 0.6 in the sound system only.
        MenuScene.Press(menu.options.button[8]);
        Assert.Equal(0.6f, SoundSystem.Instance.SfxVolume, 3);

        // Back (0) goes to the main screen and restores 0.5, while the file keeps the values it
        // had before the edit.
        MenuScene.Press(menu.options.button[0]);
        menu.RunUntilScreen(ViolettMenuScene.MenuScreens.Main);

        Assert.Equal(0.5f, SoundSystem.Instance.SfxVolume, 3);
        Assert.Equal(0.5f, ReadSettingsFile().sfx, 3);
        Assert.True(ViolettPlayerPrefs.AllowHelpHints);
    }

    [Fact]
    public void AnAppliedFullScreenSwitchAsksToKeepItAndNoRevertsIt()
    {
        MenuScene menu = OpenOptions();
        // FullScreen (12) only ticks the checkbox; the screen mode changes once Apply is pressed.
        MenuScene.Press(menu.options.button[12]);
        Assert.True(menu.options.fullScreenCheckbox.activeSelf);

        MenuScene.Press(menu.options.button[1]);
        EngineLoop.Frames(40);
        Assert.True(Screen.fullScreen);
        Assert.True(menu.options.keepResolution.activeSelf);
        // After Apply the keep dialog opens with its countdown at 10.
        Assert.Equal("10", menu.options.keepResTimer.Text);
        // KeepNo (15) puts the screen back to the windowed mode set in the constructor.
        MenuScene.Press(menu.options.button[15]);
        EngineLoop.Frames(2);

        Assert.False(Screen.fullScreen);
        Assert.False(menu.options.keepResolution.activeSelf);
    }

    [Fact]
    public void AnAppliedLanguageIsForcedAndRelabelsTheMenu()
    {
        // Language and the forced flag are global and not reset by the constructor, so this test
        // sets them here and puts them back at its end.
        Localization.Instance.ChangeLanguage(Localization.LanguageID.English);
        ViolettPlayerPrefs.LanguageForced = false;
        MenuScene menu = OpenOptions();
        LinkedButton language = (LinkedButton)menu.options.button[6];

        // A right step on the language LinkedButton selects German, which Apply then makes current
        // and forced.
        language.OnGamePadDirection(new Vector2(1f, 0f));
        MenuScene.Press(menu.options.button[1]);
        EngineLoop.Frames(40);

        Assert.Equal(Localization.LanguageID.German, Localization.current.languageId);
        Assert.True(ViolettPlayerPrefs.LanguageForced);
        // The Lang button's label is relabelled to the German language name.
        Assert.Equal(Localization.current["M_Lang_DE"], menu.options.button[2].text.Text);
        Localization.Instance.ChangeLanguage(Localization.LanguageID.English);
        ViolettPlayerPrefs.LanguageForced = false;
    }

    [Fact]
    public void ThePadHelpScreenShowsTheTextsOfTheFocusedPage()
    {
        MenuScene menu = MenuScene.Start();
        // SwitchScreen is called directly, skipping the main menu buttons.
        menu.scene.SwitchScreen(ViolettMenuScene.MenuScreens.GamePad);
        Assert.Equal(Localization.current["M_GamePad"], menu.gamePad.opcie_text[0].Text);

        // Focusing Inventory (3) fills the texts with the inventory page's labels.
        menu.gamePad.button[3].OnFocusOn();

        Assert.Equal(Localization.current["M_PADINV_A"], menu.gamePad.buttonText[0].Text);
        Assert.Equal(Localization.current["M_PADINV_DPAD"], menu.gamePad.buttonText[10].Text);
    }

    [Fact]
    public void ThePausePadHelpSlidesInWithTheInGameTextsAndFollowsTheFocus()
    {
        SlimakiScene scene = StoryScene.Start<SlimakiScene>(Location.Slimaki, new CutsceneFile());
        // A bare GamePadManager so GamePadManager.Instance exists for the focus check below.
        new GameObject("GamePadManager").AddComponent<GamePadManager>();
        PauseUI pause = scene.gameUI.pause;
        pause.cameraUI = scene.gameUI.cam;
        GameObject root = new GameObject("PauseGamePad");
        root.SetActive(false);
        PauseUIGamePad help = root.AddComponent<PauseUIGamePad>();
        help.pauseUI = pause;
        // The same four buttons as the menu's pad screen, all allowed in that order, with eleven
        // texts.
        help.button = new ButtonBase[4];
        string[] names = { "Back", "Ingame", "MenuHelp", "Inventory" };
        for (int i = 0; i < names.Length; i++)
            help.button[i] = MenuScene.MakeButton(names[i], root.transform, true);
        help.AllowedButtons = help.button;
        help.buttonText = new SpriteText[11];
        for (int i = 0; i < help.buttonText.Length; i++)
            help.buttonText[i] = MenuScene.Text("PadText" + i, root.transform);
        root.SetActive(true);
        // Activation leaves the panel inactive, so it stays hidden until Show is called.
        Assert.False(root.activeSelf, "the panel starts hidden");

        help.Show();
        // Show sets the in-game labels straight away, before the panel has finished sliding in.
        Assert.Equal(Localization.current["M_PADGAME_A"], help.buttonText[0].Text);
        Assert.True(EngineLoop.RunUntil(() => help.state == PauseUIGamePad.State.Visible, 60));
        Assert.Equal(PauseUI.PauseUIState.GamePad, pause.state);
        // Once visible, the pause UI is in its GamePad state and the pad focus is on Back.
        Assert.Same(help.button[0], GamePadManager.Instance.Current);
        help.button[3].OnFocusOn();

        Assert.Equal(Localization.current["M_PADINV_A"], help.buttonText[0].Text);
        Assert.Equal(Localization.current["M_PADINV_DPAD"], help.buttonText[10].Text);
    }

    [Fact]
    public void J27_CreditsShowTheirCaptionsInTurnThenReturnToTheMainMenu()
    {
        MenuScene menu = MenuScene.Start();
        MenuScene.Press(menu.main.button[4]);
        menu.RunUntilScreen(ViolettMenuScene.MenuScreens.Credits);
        AnimationPlayer[] captions = menu.credits.animNapisy;
        List<int> shown = new List<int>();

        // Records a caption index each frame it is active, skipping it when it equals the last
        // recorded one, so a caption that stays up counts once; polls for the return to main for
        // up to 900 frames.
        Assert.True(EngineLoop.RunUntil(() =>
        {
            for (int i = 0; i < captions.Length; i++)
                if (captions[i].gameObject.activeSelf && (shown.Count == 0 || shown[shown.Count - 1] != i))
                    shown.Add(i);
            return menu.scene.CurrentScreen == ViolettMenuScene.MenuScreens.Main;
        }, 900));

        Assert.Equal(new[] { 0, 1, 2 }, shown);
        // The return to main is followed by a wait for its fade to give input back.
        menu.RunUntilScreen(ViolettMenuScene.MenuScreens.Main);
    }

    [Theory]
    [InlineData(new[] { 2, 1, 0, 0, 2 }, true)]
    [InlineData(new[] { 2, 1, 1, 0, 0, 2 }, false)]
    public void TheSecretCodeOnTheCreditsTogglesDeveloperMode(int[] taps, bool developer)
    {
        MenuScene menu = MenuScene.Start();
        menu.scene.SwitchScreen(ViolettMenuScene.MenuScreens.Credits);

        foreach (int tap in taps)
            menu.credits.secredPassword[tap].AddInputPhase(InputPhase.InputBegan, true);

        Assert.Equal(developer, AdventureManager._ISDEVELOPER);
    }

    [Fact]
    public void HoldingTheCreditsSlowsTime()
    {
        MenuScene menu = MenuScene.Start();
        menu.scene.SwitchScreen(ViolettMenuScene.MenuScreens.Credits);

        // Time scale is global; holding the slider sets it to 0.01 and releasing sets it back to
        // 1.
        menu.credits.slider.AddInputPhase(InputPhase.InputBegan, true);
        Assert.Equal(0.01f, Time.timeScale);
        menu.credits.slider.AddInputPhase(InputPhase.InputEnded, true);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheEndCardFadesInAndHandsOverToTheCredits()
    {
        // Set before Start, so the menu opens on the end card instead of the main screen.
        ViolettMenuScene.IsTheEnd = true;
        MenuScene menu = MenuScene.Start();
        Assert.Equal(ViolettMenuScene.MenuScreens.TheEnd, menu.scene.CurrentScreen);
        // Reads the card's material so its alpha can be watched as it fades in.
        Material card = menu.theEnd.theEnd.GetComponent<Renderer>().material;

        Assert.True(EngineLoop.RunUntil(() => card.color.a >= 1f, 600));
        // The end card is still current at full alpha, and the move to the credits follows after
        // it.
        Assert.Equal(ViolettMenuScene.MenuScreens.TheEnd, menu.scene.CurrentScreen);
        menu.RunUntilScreen(ViolettMenuScene.MenuScreens.Credits);

        // Reaching the credits clears IsTheEnd and starts the first caption.
        Assert.False(ViolettMenuScene.IsTheEnd);
        Assert.True(menu.credits.animNapisy[0].IsPlaying);
    }

    [Fact]
    public void TheSplashLoadsTheMenuWhenThePlatformIsReadyOnlyAfterItsLastNode()
    {
        Platform.Initialize();
        // Shutting the platform down makes the splash wait; the finally block restores it even
        // when an assert fails.
        Platform.Current.Shutdown();
        try
        {
            GameObject splash = new GameObject("Splash");
            splash.SetActive(false);
            SplashScene scene = splash.AddComponent<SplashScene>();
            scene.logoAnim = SplashNode("Logo").GetComponent<Animation>();
            // Unlike J23, the error object is left active here.
            scene.error = new GameObject("Error");
            splash.SetActive(true);
            // 240 frames is well past the one-second logo, yet the menu must not load while the
            // platform is down.
            EngineLoop.Frames(240);
            Assert.False(scene.logoAnim.gameObject.activeSelf);
            Assert.NotEqual("menu", SceneManager.GetActiveScene().name);

            Platform.Current.Initialize();

            // Once the platform is ready, the menu loads within 10 frames, without replaying the
            // splash.
            Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "menu", 10));
        }
        finally
        {
            // Later tests expect a running platform, so it is restarted however this test ends.
            Platform.Current.Initialize();
        }
    }
}
