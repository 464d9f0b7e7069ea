/*
 * End-to-end tests for a group of story locations. Each test builds a scene through
 * StoryScene.Start with hand-made objects and a small CutsceneFile, waits for the scene to enter,
 * and taps BroadcastColliders through Tap. It then checks AdventureManager variables, evaluator
 * expressions and object state. The field `hero` is set inside each location helper's setup
 * callback before the test's own setup runs, so that setup can wire the hero into items. A few
 * tests build components on inactive GameObjects and activate them only once every field is
 * filled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>J49–J54 and J56: the locations Slimaki to Samolot, and the film sequence.</summary>
public class LocationsCTests : EngineTest
{
    /// <summary>
    /// Set by the Stalagnat, Wieza, RuryLadder and Samolot helpers while the scene starts. xUnit
    /// creates a new instance for each test, so the value never carries from one test to the next.
    /// </summary>
    AdventureNPC hero;

    /// <summary>
    /// A scene item the player can touch: its collider and broadcast collider on its own object.
    /// The scenes hold no hint manager, so its use and input hints are off.
    /// </summary>
    static T Touchable<T>(int itemId, string name, Transform parent = null) where T : AdventureItem
    {
        // The item comes from StoryScene.Item; the BoxCollider is added before the
        // BroadcastCollider, and tests later tap the item through Colliders[0].
        T item = StoryScene.Item<T>(itemId, name, parent);
        StoryScene.Add<BoxCollider>(item.gameObject);
        StoryScene.Add<BroadcastCollider>(item.gameObject);
        item.allowUseHint = false;
        item.allowInputHint = false;
        return item;
    }

    /// <summary>A press and release on the collider, as TraceCollider delivers a tap, and the frames after.</summary>
    static void Tap(BroadcastCollider collider, int frames = 30)
    {
        // The press runs for one frame and the release for `frames` frames, so the asserts after
        // Tap see the state `frames` frames after release. Tests pass 1 to catch a value the
        // cutscene sets at once and later clears.
        StoryScene.Run(() => collider.AddInputPhase(InputPhase.InputBegan, true), 1);
        StoryScene.Run(() => collider.AddInputPhase(InputPhase.InputEnded, true), frames);
    }

    /// <summary>The OnEnter root that makes item 0 the hero and enables walk surface 0.</summary>
    static Action<GameBinaryWriter> EnterHero()
    {
        // Tests that need the hero preload this root, so it runs on scene entry ahead of the
        // test's own roots. Its two steps each write the index 0, naming item 0 as hero and walk
        // surface 0 as active.
        return CutsceneFile.Root(900, "EnterHero", -1, AdventureCutsceneMode.OnEnter,
            CutsceneFile.Step(CutsceneType.SetHero, CutsceneFile.NoId, CutsceneFlags.Default, w => w.Write(0)),
            CutsceneFile.Step(CutsceneType.SetActiveWalkMesh, CutsceneFile.NoId, CutsceneFlags.Default, w => w.Write(0)));
    }

    /// <summary>A cutscene step calling a (string, int) method of a scene item.</summary>
    static Action<GameBinaryWriter> Invoke(int itemId, string className, string method, int intParam = 0)
    {
        // The fields are written in this order: item id, class name, method name, an empty string
        // field, and the int parameter. The cutscene reader takes them in the same order. Samolot
        // passes -1 as the item id to reach the scene script itself.
        return CutsceneFile.Step(CutsceneType.ItemInvokeMethod, CutsceneFile.NoId, CutsceneFlags.Default, w =>
        {
            w.Write(itemId);
            w.Write(className);
            w.Write(method);
            w.Write("");
            w.Write(intParam);
        });
    }

    /// <summary>The floor the hero walks on: walk surface 0, one collider.</summary>
    static BroadcastCollider Floor(AdventureScene scene)
    {
        GameObject go = StoryScene.Make("Podloga");
        StoryScene.Add<BoxCollider>(go);
        BroadcastCollider floor = StoryScene.Add<BroadcastCollider>(go);
        // This replaces every walk surface with a single one, so index 0, which EnterHero
        // activates, is this floor. The other lists get empty arrays rather than null.
        scene.surfaces = new[]
        {
            new AdventureScene.WalkSurface
            {
                name = "Podloga",
                WalkColliders = new[] { floor },
                UnderColliders = new BroadcastCollider[0],
                propertyMeshes = new NavigationMesh[0],
                wallColliders = new Collider[0],
            }
        };
        return floor;
    }

    /// <summary>The pointer, which the ladder unlocks after a release.</summary>
    static void Cursor(AdventureScene scene)
    {
        GameObject go = StoryScene.Make("Cursor");
        StoryScene.Add<MeshRenderer>(go);
        StoryScene.Add<Sprite>(go);
        // The camera comes from scene.mainCamera, so this must run inside a setup callback, after
        // the scene object exists.
        StoryScene.Add<CursorScript>(go).cam = scene.mainCamera;
    }

    // ---- J49 Slimaki ----

    [Fact]
    public void J49_EachClickOnTheSoupCountsThroughTheSlimakiEvaluatorUntilTheSoupIsDone()
    {
        // Item id of the clickable soup; the OnClick root below is bound to it.
        const int zupa = 1601;
        // Each click evaluates expression 32 into variable 30378. The group guarded by requirement
        // 16 then evaluates expression 10 into 3215. The asserts show the requirement passes on
        // the third click and not before.
        CutsceneFile file = new CutsceneFile().Add(
            CutsceneFile.Root(SlimakiCutscenes.Zupa_16_Click, "Zupa_16_Click", zupa, AdventureCutsceneMode.OnClick,
                CutsceneFile.Evaluate(30378, 32),
                CutsceneFile.Group(CutsceneFile.NoId, CutsceneFlags.Default, new[] { CutsceneFile.Requirements(16) },
                    CutsceneFile.Evaluate(3215, 10))));
        AdventureItem soup = null;
        // `soup` is assigned inside the setup callback, so it stays null until Start has run it.
        StoryScene.Start<SlimakiScene>(Location.Slimaki, file, s => soup = Touchable<AdventureItem>(zupa, "Zupa"));
        // Sixty frames let the scene and the OnEnter roots finish before the first tap.
        EngineLoop.Frames(60);

        Tap(soup.Colliders[0]);
        Tap(soup.Colliders[0]);
        // Two clicks are not enough: 3215 stays 0 while 30378 has been evaluated twice.
        Assert.Equal(0, AdventureManager.Instance.GetVariable(3215));
        Tap(soup.Colliders[0]);

        // Each of the three clicks adds one evaluation of 30378, which is why the expected value
        // is 3.
        Assert.Equal(3, AdventureManager.Instance.GetVariable(30378));
        Assert.Equal(1, AdventureManager.Instance.GetVariable(3215));
    }

    // ---- J50 Stalagnat ----

    StalagnatScene Stalagnat(CutsceneFile file, Action<StalagnatScene> setup = null)
    {
        // The setup places the hero at (0, 0, 5) and adds a CurvePathMover to it. It hands its
        // NPCController to the scene before calling the test's setup, so that setup can read
        // `hero`.
        return StoryScene.Start<StalagnatScene>(Location.Stalagnat, file.Preload(EnterHero()), s =>
        {
            hero = StoryHero.Add(Vector3.zero);
            hero.transform.position = new Vector3(0, 0, 5);
            StoryScene.Add<CurvePathMover>(hero.gameObject);
            s.npcController = hero.GetComponent<NPCController>();
            if (setup != null)
                setup(s);
        });
    }

    /// <summary>
    /// The rung root evaluates expression 88 into 30397 on each take. The ladder root invokes
    /// AddSzczebel on the ladder item.
    /// </summary>
    [Fact]
    public void J50_RungsTheHeroPicksUpAreAddedToTheLadderWhichStoresItsProgress()
    {
        const int drabina = 3420, szczebel = 3421;
        CutsceneFile file = new CutsceneFile().Add(
            CutsceneFile.Root(1, "Szczebel_TAKE", szczebel, AdventureCutsceneMode.OnClick, CutsceneFile.Evaluate(30397, 88)),
            CutsceneFile.Root(2, "Drabina_USE", drabina, AdventureCutsceneMode.OnClick, Invoke(drabina, "StalagnatDrabina_0", "AddSzczebel")));
        AdventureItem rung = null;
        StalagnatDrabina_0 ladder = null;
        Stalagnat(file, s =>
        {
            rung = Touchable<AdventureItem>(szczebel, "Szczebel");
            ladder = Touchable<StalagnatDrabina_0>(drabina, "Drabina");
            // The ladder needs the hero's controller, which works here only because Stalagnat sets
            // `hero` before calling this setup.
            ladder.npcController = hero.GetComponent<NPCController>();
            ladder.szczebel = new GameObject[5];
            // Five rung objects, each given the clip szczebel_hole_show. The asserts read which
            // rung objects are active.
            for (int i = 0; i < 5; i++)
                StoryScene.Clips(ladder.szczebel[i] = StoryScene.Make("Szczebel" + i, ladder.transform), 0.3f, "szczebel_hole_show");
        });
        EngineLoop.Frames(60);
        // Before any rung is added, the first rung object is hidden.
        Assert.False(ladder.szczebel[0].activeSelf);

        Tap(rung.Colliders[0]);
        Tap(rung.Colliders[0]);
        // Ninety frames after release give the ladder time to show the added rungs.
        Tap(ladder.Colliders[0], 90);

        // Two picked-up rungs show exactly the first two of five. Variable 30387 holds that count,
        // and 30397 is back to 0 once the rungs are handed over.
        Assert.Equal(new[] { true, true, false, false, false }, Array.ConvertAll(ladder.szczebel, r => r.activeSelf));
        Assert.Equal(2, AdventureManager.Instance.GetVariable(30387));
        Assert.Equal(0, AdventureManager.Instance.GetVariable(30397));
        Assert.Equal(1, BaseSceneEvaluator.CreateEvaluator(Location.Stalagnat).EvaluateExpression(142));
    }

    // ---- J51 Wieza ----

    WiezaWinda winda;

    /// <summary>
    /// As in Stalagnat, the hero is built first, because Winda() reads `hero` for the lift's
    /// violettNPC. The nine move entries get empty lists and opositeLayer gets nine zeros, so the
    /// scene finds no null entries.
    /// </summary>
    WiezaScene Wieza(CutsceneFile file, Action<WiezaScene> setup = null)
    {
        return StoryScene.Start<WiezaScene>(Location.Wieza, file.Preload(EnterHero()), s =>
        {
            hero = StoryHero.Add(Vector3.zero);
            hero.transform.position = new Vector3(0, 0, 5);
            hero.layerVariableName = "ViolettLayer";
            s.violett = hero;
            s.violettController = hero.GetComponent<NPCController>();
            s.fireControl = StoryScene.Add<WiezaFireControl>(StoryScene.Make("Palniki"));
            s.posibleMoves = new WiezaScene.PosibleWalks[9];
            for (int i = 0; i < 9; i++)
                s.posibleMoves[i] = new WiezaScene.PosibleWalks { canMove = new List<Collider>(), canElevator = new List<Collider>() };
            s.opositeLayer = new int[9];
            s.winda = winda = Winda();
            if (setup != null)
                setup(s);
        });
    }

    /// <summary>
    /// The tower lift on three stops 3 units apart, with its seven levers, engines and wheels.
    /// Levers 0100110 (range 1) keep it standing at stop 0; 1100110 (range 3) runs it between
    /// stops 0 and 1.
    /// </summary>
    WiezaWinda Winda()
    {
        // Item 3800, which the lever cutscene in J51 targets with WajchaChanged.
        WiezaWinda lift = Touchable<WiezaWinda>(3800, "Winda");
        lift.violettNPC = hero;
        lift.range = new WiezaWinda.ElevatorMinMax[7];
        for (int i = 0; i < lift.range.Length; i++)
            lift.range[i] = new WiezaWinda.ElevatorMinMax();
        // Only range entry 3 gets a max of 1; the other six keep their defaults.
        lift.range[3].max = 1;
        // The three stops sit at world y 0, 3 and 6. J51 expects the lift bone at y 3 plus yOffset
        // once it reaches stop 1.
        lift.stop = LocationsCScene.Points("Stop", lift.transform, Vector3.zero, new Vector3(0, 3, 0), new Vector3(0, 6, 0));
        lift.elevatorBone = StoryScene.Make("WindaKosc", lift.transform).transform;
        lift.wariant = StoryScene.Add<WiezaWarianty>(StoryScene.Make("Warianty", lift.transform));
        lift.wajcha = new GameObject[7];
        for (int i = 0; i < 7; i++)
            StoryScene.Clips(lift.wajcha[i] = StoryScene.Make("Wajcha" + i, lift.transform), 0.5f, "wajcha_on", "wajcha_off");
        // Engines and wheels are loose objects whose single looping clip is set as the default.
        lift.engine = new[] { Looping("Maszyna0", "winda_maszyna"), Looping("Maszyna1", "winda_maszyna") };
        lift.wheel = new[] { Looping("Kolo0", "winda_kolo"), Looping("Kolo1", "winda_kolo") };
        GameObject sound = StoryScene.Make("WindaDzwiek", lift.transform);
        lift.windaSound = StoryScene.Add<SoundPlayer>(sound);
        lift.windaSound.audioSource = StoryScene.Add<AudioSource>(sound);
        lift.windaTrigger = StoryScene.Add<WiezaWindaTrigger>(StoryScene.Make("WindaTrigger", lift.transform));
        // Each lever variable 3801..3807 takes one character of the pattern: the character minus
        // '0' gives 0 or 1. For example, i = 0 sets 3801 to 0 and i = 1 sets 3802 to 1, so lever
        // 3801 starts off.
        for (int i = 0; i < 7; i++)
            AdventureManager.Instance.SetVariable(3801 + i, "0100110"[i] - '0');
        return lift;
    }

    /// <summary>
    /// A standalone object whose one clip is also the Animation's default clip, so a Play() call
    /// without a name has a clip to run.
    /// </summary>
    static GameObject Looping(string name, string clip)
    {
        GameObject go = StoryScene.Make(name);
        Animation animation = StoryScene.Clips(go, 1f, clip);
        animation.clip = animation.GetClip(clip);
        return go;
    }

    /// <summary>
    /// The lever root needs requirement 1, evaluates expression 2 into 3801, then calls
    /// WajchaChanged on the lift. The utility root Winda_Stop_1 evaluates expression 2 into 3808.
    /// </summary>
    [Fact]
    public void J51_ALeverTheHeroPullsSendsTheTowerLiftToTheNextStopAndTheStopIsStored()
    {
        const int wajcha = 3801;
        CutsceneFile file = new CutsceneFile().Add(
            CutsceneFile.Root(20, "Wajcha1_CLICK", wajcha, AdventureCutsceneMode.OnClick, new[] { CutsceneFile.Requirements(1) },
                CutsceneFile.Evaluate(3801, 2),
                Invoke(3800, "WiezaWinda", "WajchaChanged", 0)),
            CutsceneFile.Root(WiezaCutscenes.Winda_Stop_1, "Winda_Stop_1", -1, AdventureCutsceneMode.Utility, CutsceneFile.Evaluate(3808, 2)));
        AdventureItem lever = null;
        // The lever is item 3801, the same id as its state variable, which the pattern in Winda()
        // starts at 0.
        Wieza(file, s => lever = Touchable<AdventureItem>(wajcha, "Wajcha1"));
        EngineLoop.Frames(60);
        Assert.Equal(WiezaWinda.ElevatorState.Standing, winda.CurrState);

        Tap(lever.Colliders[0], 60);
        // Right after the tap, 3808 and 30422 already hold the values set when the lift starts.
        Assert.Equal(9, AdventureManager.Instance.GetVariable(3808));
        Assert.Equal(1, AdventureManager.Instance.GetVariable(30422));
        // Waiting is the state the lift reaches at its destination stop; 600 frames bound the run.
        Assert.True(EngineLoop.RunUntil(() => winda.CurrState == WiezaWinda.ElevatorState.Waiting, 600));

        // Lever 3801 is now on, so the pattern reads 1100110, which the Winda summary gives as the
        // run between stops 0 and 1. The stop root has set 3808 to 1.
        Assert.Equal(1, AdventureManager.Instance.GetVariable(3801));
        Assert.Equal(1, AdventureManager.Instance.GetVariable(3808));
        Assert.Equal(3f + winda.yOffset, winda.elevatorBone.position.y, 3);
        Assert.Equal(1, BaseSceneEvaluator.CreateEvaluator(Location.Wieza).EvaluateExpression(71));
    }

    // ---- J52 Rury ----

    /// <summary>Rury with the hero at the middle of three ladder sockets and the sliding ladder, whose
    /// position i may move to the sockets moves[i].</summary>
    ViolettNPCManager RuryLadder(params List<int>[] moves)
    {
        ViolettNPCManager manager = null;
        // Only EnterHero is preloaded. The ladder item 3610 is built in code with three sockets at
        // x 0, 4 and 8; the hero at x 4 stands at the middle one.
        StoryScene.Start<RuryScene>(Location.Rury, new CutsceneFile().Preload(EnterHero()), s =>
        {
            hero = StoryHero.Add(Vector3.zero);
            hero.transform.position = new Vector3(4, 0, 0);
            ControllerRury rury = s.controller = StoryScene.Add<ControllerRury>(hero.gameObject);
            // A single active layer with no moves, enough for the controller to run without
            // entries.
            rury.activeLayers = new[] { new ControllerRury.ActiveLayers { moves = new int[0] } };
            s.follower = StoryScene.Add<SwietlikTheFollower>(StoryScene.Make("Swietlik"));
            s.follower.hole = StoryScene.Make("Dziura", StoryScene.Make("Tlo").transform);
            // The follower follows the hero; its hole sits under a separate background object.
            s.follower.SetFollowTarget(hero.transform, true);

            manager = Touchable<ViolettNPCManager>(3610, "DrabinaPrzesuwana");
            manager.controller = rury;
            // The manager's broadcastCollider is the one Touchable added, and the tests tap it
            // directly.
            manager.broadcastCollider = manager.GetComponent<BroadcastCollider>();
            manager.lookAt = StoryScene.Add<NPCHeadController>(hero.gameObject);
            manager.ladder = StoryScene.Make("Drabina");
            StoryScene.Clips(manager.ladder, 0.5f, "drabina_0_1", "drabina_1_0");
            manager.ghost = StoryScene.Make("Duch");
            StoryScene.Add<MeshRenderer>(manager.ghost);
            StoryScene.Clips(manager.ghost, 0.2f, "ghostShow", "ghostHide");
            // Each socket wraps one of the points; socket i is at x = 4 * i.
            manager.ladderSocket = Array.ConvertAll(LocationsCScene.Points("Gniazdo", null, Vector3.zero, new Vector3(4, 0, 0), new Vector3(8, 0, 0)),
                t => new ViolettNPCManager.LadderSocket { socket = t });
            // One PosibleMoves entry per params list. Entry i lists the sockets the ladder may
            // move to from position i.
            manager.posible = Array.ConvertAll(moves, m => new ViolettNPCManager.PosibleMoves { moves = m });
            manager.defaultPos = StoryScene.Make("DrabinaStart").transform;
            manager.parent_1 = StoryScene.Make("Rury").transform;
            manager.parent_2 = StoryScene.Make("RuryRuch").transform;
            Cursor(s);
        });
        EngineLoop.Frames(60);
        return manager;
    }

    [Fact]
    public void J52_TappingTheLadderMovesItToTheNextSocketTheHeroCanReachAndStoresIt()
    {
        // One entry: from position 0 the ladder may move only to socket 1.
        ViolettNPCManager manager = RuryLadder(new List<int> { 1 });

        Tap(manager.broadcastCollider, 120);

        // Variable 30410 stores the socket the ladder moved to. After the move the ladder hangs
        // under parent_1, and cutscenes are allowed again.
        Assert.Equal(1, AdventureManager.Instance.GetVariable(30410));
        Assert.Equal(manager.parent_1, manager.ladder.transform.parent);
        Assert.True(AdventureScene.Instance.AllowCutscene);
    }

    // ---- J53 Final battle ----

    [Fact]
    public void J53_FinalBattleCastsTheFireballThatSinksTheSpiderAndEndsInTheOutroMovie()
    {
        FinalBattleCutscene battle = null;
        // An empty cutscene file: the battle runs from the FinalBattleCutscene component alone.
        StoryScene.Start<AdventureScene>(Location.Final, new CutsceneFile(), s =>
        {
            // The camera's flight clip is its default clip, as with the other looping objects.
            Animation cameraFlight = StoryScene.Clips(s.mainCamera.gameObject, 1f, "kamera");
            cameraFlight.clip = cameraFlight.GetClip("kamera");
            battle = StoryScene.Add<FinalBattleCutscene>(StoryScene.Make("FinalBattle"));
            battle.Violett = StoryScene.Make("Violett");
            StoryScene.Clips(battle.Violett, 1f, FinalBattleCutscene.WALK_IN, FinalBattleCutscene.WALK_OUT, FinalBattleCutscene.WALK,
                FinalBattleCutscene.GROWTH, FinalBattleCutscene.HIT, FinalBattleCutscene.IDLE1, FinalBattleCutscene.IDLE2, FinalBattleCutscene.STRONG_CAST);
            battle.Pajeczyca = StoryScene.Make("Pajeczyca");
            StoryScene.Clips(battle.Pajeczyca, 0.5f, "Taunt", "Idle2", "Down", "Dazzed");
            battle.Punkty = LocationsCScene.Points("Punkt", null, new Vector3(-2, 0, 0), new Vector3(-1, 0, 0));
            battle.WalkPoints = LocationsCScene.Points("Sciezka", null, new Vector3(-1, 0, 0), new Vector3(-0.55f, 0, 0.1f));
            battle.CamFollow = StoryScene.Make("CamFollow").transform;
            battle.Wyladowanie = StoryScene.Make("Wyladowanie");
            battle.ViolettFireballHit = StoryScene.Make("Trafienie");
            // The fireball prefab is a plain inactive object with a flight clip and a child
            // transform, which the battle can clone.
            battle.ViolettFireballPrefab = new GameObject("KulaOgnia");
            battle.ViolettFireballPrefab.SetActive(false);
            Animation flight = StoryScene.Clips(battle.ViolettFireballPrefab, 0.5f, "lot");
            flight.clip = flight.GetClip("lot");
            new GameObject("Czolo").transform.parent = battle.ViolettFireballPrefab.transform;
            battle.audioSrc = StoryScene.Add<AudioSource>(battle.gameObject);
            // Seven empty clips fill every audio slot.
            battle.clips = new AudioClip[7];
            for (int i = 0; i < battle.clips.Length; i++)
                battle.clips[i] = new AudioClip();
        });
        // Both effects are hidden after setup, so the later assert on Wyladowanie shows that the
        // battle itself turned it on.
        battle.Wyladowanie.SetActive(false);
        battle.ViolettFireballHit.SetActive(false);

        // The battle ends by loading the "loading" scene; up to 1800 frames are allowed.
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "loading", 1800));

        // The spider has sunk to y -1.2 or below, and the hero stands at the last walk point,
        // (-0.55, 0, 0.1).
        Assert.True(battle.Pajeczyca.transform.position.y <= -1.2f);
        Assert.True(battle.Wyladowanie.activeSelf);
        Assert.Equal(battle.WalkPoints[1].position, battle.Violett.transform.position);
        // The next location is the Outro movie, returning to the menu.
        Assert.Equal(Location.Movie, AdventureManager.Instance.currentLocation);
        Assert.Equal(Location.Menu, AdventureManager.Instance.backLocation);
        Assert.Equal("Outro", AdventureManager.Instance.MovieName);
    }

    // ---- J54 Samolot ----

    /// <summary>Samolot with the hero, the bell that calls the pink gulls, five beams of four perches,
    /// gulls 4301 on of the given colours and as many flight paths.</summary>
    SamolotMewa[] Samolot(int paths, out AdventureItem bell, params MewaColor[] colors)
    {
        // Item id of the bell. Its OnClick root calls DzwonBimBam on the scene (item -1) with the
        // Pink colour as the int parameter.
        const int dzwon = 4320;
        CutsceneFile file = new CutsceneFile().Add(
            CutsceneFile.Root(1, "Dzwon_CLICK", dzwon, AdventureCutsceneMode.OnClick, Invoke(-1, "SamolotScene", "DzwonBimBam", (int)MewaColor.Pink)));
        SamolotMewa[] gulls = new SamolotMewa[colors.Length];
        // An out parameter cannot be used inside a lambda, so the bell is kept in this local and
        // copied to `bell` after the scene starts.
        AdventureItem dzwonItem = null;
        StoryScene.Start<SamolotScene>(Location.Samolot, file, s =>
        {
            hero = StoryHero.Add(Vector3.zero);
            s.violett = hero.GetComponent<NPCController>();
            s.violettNPC = hero;
            dzwonItem = Touchable<AdventureItem>(dzwon, "Dzwon");
            SamolotMewy mewy = s.samolotMewy = StoryScene.Add<SamolotMewy>(StoryScene.Make("Mewy"));
            mewy.belka = new SamolotBelka[5];
            // Beam b has four perches at x 0..3 and y 2b, so beam 0 lies on y = 0 and beam 1 on y
            // = 2.
            for (int b = 0; b < 5; b++)
                mewy.belka[b] = new SamolotBelka
                {
                    transform = LocationsCScene.Points("Belka" + b + "_", mewy.transform, new Vector3(0, 2 * b, 0), new Vector3(1, 2 * b, 0), new Vector3(2, 2 * b, 0), new Vector3(3, 2 * b, 0)),
                    isOccupy = new bool[4],
                };
            // Gull i gets item id 4301 + i and the colour at index i.
            for (int i = 0; i < colors.Length; i++)
                gulls[i] = Gull(4301 + i, colors[i], mewy.transform);
            mewy.mewa = gulls;
            mewy.paths = new CurvePaths[paths];
            for (int i = 0; i < paths; i++)
                mewy.paths[i] = FlightPath("Lot" + i, mewy.transform);
        });
        EngineLoop.Frames(60);
        bell = dzwonItem;
        return gulls;
    }

    /// <summary>
    /// A gull (adventure item and variable 4301..4303, holding its perch as beam * 4 + place) with
    /// its clips, idle controller and curve mover.
    /// </summary>
    static SamolotMewa Gull(int itemId, MewaColor color, Transform parent)
    {
        SamolotMewa gull = StoryScene.Item<SamolotMewa>(itemId, "Mewa" + itemId, parent);
        gull.color = color;
        StoryScene.Clips(gull.gameObject, 0.5f, "start", "fly", "dziobie", "Idle2");
        StoryScene.Add<NPCIdleController>(gull.gameObject);
        gull.pathMover = StoryScene.Add<CurvePathMover>(gull.gameObject);
        gull.pathMover.looker = StoryScene.Add<CurveLook>(gull.gameObject);
        return gull;
    }

    /// <summary>A four-waypoint flight path (the gull bends it from its perch to the new one), handles as the editor gives them.</summary>
    static CurvePaths FlightPath(string name, Transform parent)
    {
        // Each of the four waypoints gets an operations component and is added to the path's list
        // in order.
        CurvePaths path = StoryScene.Add<CurvePaths>(StoryScene.Make(name, parent));
        for (int i = 0; i < 4; i++)
        {
            GameObject go = StoryScene.Make(name + "WP" + i, path.transform);
            WayPoint waypoint = StoryScene.Add<WayPoint>(go);
            // Reset is called by hand, so the waypoint gets the defaults the editor gives a newly
            // added component.
            waypoint.Reset();
            waypoint.operations = StoryScene.Add<WayPointOperations>(go);
            path.waypoints.Add(waypoint);
        }
        return path;
    }

    /// <summary>
    /// Two pink gulls and one green, with two flight paths, one for each gull of the bell's colour.
    /// </summary>
    [Fact]
    public void J54_TheBellSendsTheGullsOfItsColourToFreePerchesOnTheFullestBeamAndStoresThem()
    {
        AdventureItem bell;
        SamolotMewa[] gulls = Samolot(2, out bell, MewaColor.Pink, MewaColor.Pink, MewaColor.Green);
        Assert.Equal(new Vector3(1, 0, 0), gulls[1].transform.position);

        // One frame after release, 30439 is already 1. The run then waits until the flight ends
        // and it returns to 0.
        Tap(bell.Colliders[0], 1);
        Assert.Equal(1, AdventureManager.Instance.GetVariable(30439));
        Assert.True(EngineLoop.RunUntil(() => AdventureManager.Instance.GetVariable(30439) == 0, 1200));

        // With one gull per value, perches 0 to 3 are all on beam 0. For example, perch 2 means
        // beam 0, place 2, at (2, 0, 0).
        int first = AdventureManager.Instance.GetVariable(4301), second = AdventureManager.Instance.GetVariable(4302);
        // The first gull moves to a free place 2 or 3; the second may also take place 0, left by
        // the first gull, but never the same place.
        Assert.Contains(first, new[] { 2, 3 });
        Assert.Contains(second, new[] { 0, 2, 3 });
        Assert.NotEqual(first, second);
        // The green gull is not called. It stays on perch 4, which is beam 1, place 0.
        Assert.Equal(4, AdventureManager.Instance.GetVariable(4303));
        Assert.Equal(new Vector3(first, 0, 0), gulls[0].transform.position);
        Assert.Equal(new Vector3(second, 0, 0), gulls[1].transform.position);
    }

    // ---- J56 film sequence ----

    [Fact]
    public void J56_FilmPlaysItsTakesInOrderOverlappingEachEndAndWrapsToTheFirst()
    {
        // The film stays inactive until its three takes are set, so the controller starts only
        // once they are filled.
        GameObject film = new GameObject("Film");
        film.SetActive(false);
        CutsceneController controller = film.AddComponent<CutsceneController>();
        controller.takes = new Take[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject root = new GameObject("Take" + i);
            // Take i has one clip, named ujecie plus i, a camera on its root and one material.
            controller.takes[i] = new Take
            {
                root = root,
                animtionObject = StoryScene.Clips(root, 1f + i, "ujecie" + i),
                animationName = "ujecie" + i,
                cam = root.AddComponent<Camera>(),
                materials = new[] { new Material() },
            };
        }
        // `played` records each change of currentTake. `mostShown` is the largest number of take
        // roots active in the same frame.
        List<int> played = new List<int>();
        int mostShown = 0;
        film.SetActive(true);
        EngineLoop.Frame();

        // The run stops once four takes are recorded, i.e. 0, 1, 2 and the wrap back to 0.
        EngineLoop.RunUntil(() =>
        {
            if (played.Count == 0 || played[played.Count - 1] != controller.currentTake)
                played.Add(controller.currentTake);
            mostShown = Math.Max(mostShown, Array.FindAll(controller.takes, t => t.root.activeSelf).Length);
            return played.Count == 4;
        }, 600);

        Assert.Equal(new[] { 0, 1, 2, 0 }, played);
        // Two roots are active together where one take overlaps the start of the next, never
        // three.
        Assert.Equal(2, mostShown);
        Assert.True(controller.takes[0].root.activeSelf);
        Assert.False(controller.takes[2].root.activeSelf);
        // The wrap resets the controller's global time to 0.
        Assert.Equal(0f, controller.globalTime);

        // The take after the wrap starts from its beginning and is shown.
        Assert.True(EngineLoop.RunUntil(() => controller.currentTake == 1, 600));
        // One more frame is needed before the take's root shows as active.
        EngineLoop.Frame();
        Assert.True(controller.takes[1].root.activeSelf);
    }

    // ---- slips ----

    [Fact]
    public void ATouchedCrabFallsFromItsStartToItsTargetInThePond()
    {
        // The pond sits at x 10, so the crab's start is at world (10, 1, 0) and its target at (10,
        // -2, 1).
        Transform pond = new GameObject("Staw").transform;
        pond.position = new Vector3(10, 0, 0);
        GameObject go = new GameObject("Krab");
        // The crab stays inactive until both transforms are set.
        go.SetActive(false);
        go.transform.parent = pond;
        Collider collider = go.AddComponent<BoxCollider>();
        BroadcastCollider broadcast = go.AddComponent<BroadcastCollider>();
        Crab crab = go.AddComponent<Crab>();
        crab.sourcePosition = new GameObject("KrabStart").transform;
        crab.sourcePosition.parent = pond;
        crab.sourcePosition.localPosition = new Vector3(0, 1, 0);
        crab.fallingTarget = new GameObject("KrabWoda").transform;
        crab.fallingTarget.parent = pond;
        crab.fallingTarget.localPosition = new Vector3(0, -2, 1);
        go.SetActive(true);
        EngineLoop.Frame();

        Tap(broadcast);

        // After the tap and 30 frames, the crab can no longer be touched and lies exactly on its
        // target.
        Assert.False(collider.enabled);
        Assert.Equal(crab.fallingTarget.position, go.transform.position);
    }

    [Theory]
    [InlineData(Location.Stalagnat)]
    [InlineData(Location.Wieza)]
    public void TappingTheFloorWalksTheHero(Location location)
    {
        BroadcastCollider floor = null;
        // Floor is built in setup for either location, so EnterHero's walk surface 0 is this
        // floor.
        if (location == Location.Stalagnat)
            Stalagnat(new CutsceneFile(), s => floor = Floor(s));
        else
            Wieza(new CutsceneFile(), s => floor = Floor(s));
        EngineLoop.Frames(60);

        // One frame after the release, the hero is already walking on the navmesh.
        Tap(floor, 1);

        Assert.Equal(NPCController.State.NavmeshWalk, hero.NPCController.state);
    }


    /// <summary>
    /// A page lying in Slimaki: taking it shows it over the paused game (ShowPage step), and a
    /// bestiary page is stored in the settings as found.
    /// </summary>
    [Theory]
    [InlineData(5, true)]
    [InlineData(25, false)]
    public void ATakenPageIsShownOverThePausedGameAndStoredWhenTheBestiaryHoldsIt(int pageId, bool stored)
    {
        // Item id of the page. Its OnClick root has one ShowPage step writing the page id.
        const int kartka = 1660;
        CutsceneFile file = new CutsceneFile().Add(
            CutsceneFile.Root(SlimakiCutscenes.Kartka_16_TAKE_1, "Kartka_16_TAKE_1", kartka, AdventureCutsceneMode.OnClick,
                CutsceneFile.Step(CutsceneType.ShowPage, CutsceneFile.NoId, CutsceneFlags.Default, w => w.Write(pageId))));
        AdventureItem page = null;
        // For the stored case, the page is first marked as not found, so taking it raises the
        // found count by one.
        if (stored)
            ViolettPlayerPrefs.SetBestiaryPageAvailability(pageId, false);
        StoryScene.Start<SlimakiScene>(Location.Slimaki, file, s =>
        {
            page = Touchable<AdventureItem>(kartka, "Kartka");
            // The page UI is built in code. Its input blocker is the BroadcastCollider on the
            // child object Blokada, which is looked up by name after it is made.
            FlyingPage flying = s.gameUI.pageScript = StoryScene.Add<FlyingPage>(StoryScene.Make("Strona"));
            flying.Page = StoryScene.Make("Papier", flying.transform);
            StoryScene.Clips(flying.Page, 0.5f, "ShowPage", "HidePage");
            StoryScene.Add<AnimationPlayer>(flying.Page);
            flying.mat = new Material();
            StoryScene.Add<BoxCollider>(StoryScene.Make("Blokada", flying.transform));
            flying.InputBlocker = StoryScene.Add<BroadcastCollider>(flying.transform.Find("Blokada").gameObject);
            flying.fade = s.fade;
            Cursor(s);
        });
        EngineLoop.Frames(60);

        int found = FoundPages();

        // Only one frame after release: the page is shown and the game is paused.
        Tap(page.Colliders[0], 1);

        Assert.True(AdventureScene.Instance.gameUI.pageScript.Status);
        Assert.Equal(0f, Time.timeScale);
        // The found count rises by one only for the stored page. For page 25, the final assert
        // needs it to be either beyond the bestiary or not marked found.
        Assert.Equal(found + (stored ? 1 : 0), FoundPages());
        Assert.Equal(stored, pageId < ViolettPlayerPrefs.BestiaryPageCount && ViolettPlayerPrefs.IsBestiaryPageAvailable(pageId));
    }

    /// <summary>
    /// Counts the bestiary pages marked found, from 0 to BestiaryPageCount - 1.
    /// </summary>
    static int FoundPages()
    {
        int found = 0;
        for (int i = 0; i < ViolettPlayerPrefs.BestiaryPageCount; i++)
            if (ViolettPlayerPrefs.IsBestiaryPageAvailable(i))
                found++;
        return found;
    }


    /// <summary>
    /// In a storm (read from the save) the island's weather fires random bolts; each grows to its
    /// peak scale over its induction time (peak, seconds): (3.5, 0.5), (3, 0.45), (1.5, 0.175),
    /// (1.8, 0.2). The weather asks the island scene only whether the swans, gone already, block
    /// the pass.
    /// </summary>
    [Fact]
    public void AStormBoltGrowsAtTheRateOfItsInductionTime()
    {
        // Peak scale and induction seconds of bolt i, in the order of Thunderbolts.
        float[] peak = { 3.5f, 3f, 1.5f, 1.8f }, induction = { 0.5f, 0.45f, 0.175f, 0.2f };
        GameObject island = new GameObject("Wyspa");
        // The island stays inactive, so its scene script and swans are only data holders. The
        // swans are already sent away before the weather asks.
        island.SetActive(false);
        WyspaScene wyspa = island.AddComponent<WyspaScene>();
        wyspa.Swans = island.AddComponent<Swans>();
        wyspa.Swans.OnGoAwayClipFinished();

        GameObject go = new GameObject("Pogoda");
        go.SetActive(false);
        // The weather object is kept inactive while its fields are filled, then activated.
        WeatherChanger weather = go.AddComponent<WeatherChanger>();
        weather.Scene = wyspa;
        weather.wiatrakAnimation = StoryScene.Clips(new GameObject("Wiatrak"), 1f, "wiatrak");
        weather.wiatrakAnimation.clip = weather.wiatrakAnimation.GetClip("wiatrak");
        weather.Thunderbolts = new Piorun[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject bolt = new GameObject("Piorun" + i);
            bolt.AddComponent<MeshRenderer>();
            weather.Thunderbolts[i] = bolt.AddComponent<Piorun>();
        }
        weather.pogoda = new GameObject[5];
        for (int i = 0; i < 5; i++)
            StoryScene.Clips(weather.pogoda[i] = new GameObject("Pogoda" + i), 1f, "pogoda_show", "pogoda_hide");
        weather.AmbientMaterial = new Material();
        // Empty arrays rather than null for the materials, lights and extra bolts the test does
        // not need.
        weather.materialSources = new Renderer[0];
        weather.Lights = new Light[0];
        weather.ViolettLight = new GameObject("SwiatloViolett").AddComponent<Light>();
        weather.piorun = new GameObject[0];
        StoryScene.Clips(weather.Altar = new GameObject("Oltarz"), 1f, "Kamienie_rozbicie");
        weather.RainParticleEmitterDeszczowa = new GameObject("Deszcz").AddComponent<ParticleEmitter>();
        weather.RainParticleEmitterBurzowa = new GameObject("Burza").AddComponent<ParticleEmitter>();
        go.SetActive(true);
        // The save holds two weather ints, Burzowa first; Read takes them back from a fresh stream
        // over the bytes.
        MemoryStream save = new MemoryStream();
        using (GameBinaryWriter w = new GameBinaryWriter(save))
        {
            w.Write((int)WyspaPogoda.Burzowa);
            w.Write((int)WyspaPogoda.Sloneczna);
        }
        weather.Read(new GameBinaryReader(new MemoryStream(save.ToArray())));
        StoryScene.Run(() => weather.OnBeforeEnter());

        // Bolts fire at random, so the test waits for any bolt's renderer to be enabled and
        // measures that one.
        Assert.True(EngineLoop.RunUntil(() => Array.Exists(weather.Thunderbolts, b => b.GetComponent<Renderer>().enabled), 600));
        int struck = Array.FindIndex(weather.Thunderbolts, b => b.GetComponent<Renderer>().enabled);
        float before = weather.Thunderbolts[struck].transform.localScale.x;
        EngineLoop.Frames(2);

        // The scale gain over two frames, halved, is the gain per frame.
        float perFrame = (weather.Thunderbolts[struck].transform.localScale.x - before) / 2f;
        // At 60 frames per second the gain per frame is peak / induction / 60. For bolt 0 that is
        // 3.5 / 0.5 / 60 ≈ 0.117, checked to three decimals.
        Assert.Equal(peak[struck] / induction[struck] / 60f, perFrame, 3);
    }

    [Fact]
    public void AGullThatTheHeroWalksIntoAsItTakesOffStillFliesToItsNewPerch()
    {
        AdventureItem bell;
        // A single pink gull and one flight path.
        SamolotMewa gull = Samolot(1, out bell, MewaColor.Pink)[0];

        Tap(bell.Colliders[0], 1);
        // The trigger fires one frame after the bell, while the gull is taking off.
        StoryScene.Run(() => gull.OnTrigger());

        Assert.True(EngineLoop.RunUntil(() => AdventureManager.Instance.GetVariable(30439) == 0, 1200));
        // With one gull, the perch is on beam 0, so the gull ends at (perch, 0, 0).
        int perch = AdventureManager.Instance.GetVariable(4301);
        Assert.Equal(new Vector3(perch, 0, 0), gull.transform.position);
    }

    [Fact]
    public void ATapOnALadderThatCannotMoveLeavesItForTheNextTap()
    {
        // From position 0 no move is allowed; from position 1 the ladder may move to socket 1.
        ViolettNPCManager manager = RuryLadder(new List<int>(), new List<int> { 1 });

        // The first tap finds no move from position 0.
        Tap(manager.broadcastCollider, 120);
        // ViolettPosition is called with 1 and run for 120 frames. After that, 30410 still holds
        // 0, so the first tap did not move the ladder.
        StoryScene.Run(() => manager.ViolettPosition("", 1), 120);
        Assert.Equal(0, AdventureManager.Instance.GetVariable(30410));

        // The second tap uses the move list of position 1 and sends the ladder to socket 1.
        Tap(manager.broadcastCollider, 120);
        Assert.Equal(1, AdventureManager.Instance.GetVariable(30410));
    }
}

/// <summary>
/// Scene pieces the locations Slimaki to Samolot and the island carriers share: small objects with
/// legacy clips, and points.
/// </summary>
public static class LocationsCScene
{

    /// <summary>Inactive scene transforms at the given positions, under the parent.</summary>
    public static Transform[] Points(string name, Transform parent, params Vector3[] positions)
    {
        // Each point is named `name` plus its index. Its world position is set after
        // StoryScene.Make gives it the parent, so it lands exactly at the given position whatever
        // the parent's transform.
        Transform[] points = new Transform[positions.Length];
        for (int i = 0; i < positions.Length; i++)
        {
            points[i] = StoryScene.Make(name + i, parent).transform;
            points[i].position = positions[i];
        }
        return points;
    }
}
