/*
 * Exercises puzzles from five locations. Inside each scene's setup callback the tests build the
 * objects the puzzle's code reads, then drive it through BroadcastCollider input, cutscenes played
 * by id and scene methods. Results are read from AdventureManager variables, scene fields and the
 * location evaluator's expressions. Shared helpers make cutscene steps and scene pieces, and each
 * location has a builder that returns its started scene. Story variables are set on the manager
 * before the scene starts, so its entry code sees them. Physics.gravity is saved per test and
 * restored on dispose.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// J44–J48: the locations Wulkan, Wyspa, Wieliczka, Budowa and Termity. Each job test builds, as the
/// location's scene holds them, the objects one of its puzzles needs, drives the puzzle through the
/// scene's input handlers and cutscene hooks, and reads the story variables the location's
/// evaluator answers on.
/// </summary>
public class LocationsBTests : EngineTest, IDisposable
{
    /// <summary>
    /// Captured when the fixture is constructed, before any scene runs. Entering Wulkan sets
    /// gravity to (0,-2,0), and Dispose puts this value back so later tests see the default.
    /// </summary>
    readonly Vector3 gravityBefore = Physics.gravity;

    public LocationsBTests()
    {
        // xUnit constructs the class once per test, so each test starts from slot 0.
        ViolettPlayerPrefs.LastSaveGameSlot = 0;
    }

    void IDisposable.Dispose()
    {
        Dispose();
        Physics.gravity = gravityBefore;
    }

    static AdventureManager Manager
    {
        get { return AdventureManager.Instance; }
    }

    // ---- scene pieces ----

    /// <summary>A cutscene step that calls a public (string, int) method of a scene item (ItemInvokeMethod).</summary>
    static Action<GameBinaryWriter> Invoke(int itemId, string method, int intParam = 0)
    {
        // Writes the item id, an empty string, the method name, another empty string and the int
        // parameter, in that order.
        return CutsceneFile.Step(CutsceneType.ItemInvokeMethod, CutsceneFile.NoId, CutsceneFlags.Default, w =>
        {
            w.Write(itemId);
            w.Write("");
            w.Write(method);
            w.Write("");
            w.Write(intParam);
        });
    }

    /// <summary>A scene cutscene (Utility, played by id) that lasts a while, so a test sees it playing.</summary>
    static Action<GameBinaryWriter> Played(int id)
    {
        // The 30-second wait keeps the cutscene playing across the frames that follow, so
        // IsPlayingCut can still see it when asserted.
        return CutsceneFile.Root(id, "Cut" + id, -1, AdventureCutsceneMode.Utility, CutsceneFile.WaitForSeconds(CutsceneFile.NoId, 30f));
    }

    /// <summary>A scene cutscene (Utility, played by id) that sets a variable to an expression of the location's evaluator.</summary>
    static Action<GameBinaryWriter> Evaluates(int id, int variableId, int expressionId)
    {
        // Lets a test read an evaluator result through GetVariable. For example, Evaluates(31,
        // 30368, 211) stores expression 211 in variable 30368 when cutscene 31 plays.
        return CutsceneFile.Root(id, "Cut" + id, -1, AdventureCutsceneMode.Utility, CutsceneFile.Evaluate(variableId, expressionId));
    }

    /// <summary>The event an OnAnimationEvent relays: PlayEvent(id) at the given time of the clip.</summary>
    static AnimationEvent PlayEvent(float time, int id)
    {
        // On a one-second clip, PlayEvent(0.5f, 1) fires event id 1 halfway through.
        return new AnimationEvent { functionName = "PlayEvent", time = time, intParameter = id };
    }

    /// <summary>A tappable scene object: a collider with its BroadcastCollider.</summary>
    static BroadcastCollider Tappable(GameObject go)
    {
        StoryScene.Add<BoxCollider>(go);
        return StoryScene.Add<BroadcastCollider>(go);
    }

    /// <summary>A curve path through the points, its handles on the waypoints.</summary>
    static CurvePaths Path(string name, params Vector3[] points)
    {
        // Each waypoint is a child object at its point with two handle children. The list keeps
        // the points' order, so the index passed to Operation counts from the first point.
        CurvePaths path = StoryScene.Add<CurvePaths>(StoryScene.Make(name));
        for (int i = 0; i < points.Length; i++)
        {
            GameObject go = StoryScene.Make(name + "_" + i, path.transform);
            go.transform.position = points[i];
            WayPoint waypoint = StoryScene.Add<WayPoint>(go);
            waypoint.h1 = StoryScene.Make("Holder1", go.transform);
            waypoint.h2 = StoryScene.Make("Holder2", go.transform);
            path.waypoints.Add(waypoint);
        }
        return path;
    }

    static T Operation<T>(CurvePaths path, int waypoint) where T : WayPointOperations
    {
        // The operation is added to that waypoint's object and assigned as its operations; on a
        // two-point path, index 1 is the end.
        T operation = StoryScene.Add<T>(path.waypoints[waypoint].gameObject);
        path.waypoints[waypoint].operations = operation;
        return operation;
    }

    /// <summary>A sound player on the object with the audio source it plays through.</summary>
    static SoundPlayer Sound(GameObject go)
    {
        SoundPlayer player = StoryScene.Add<SoundPlayer>(go);
        // Reuses an AudioSource already on the object and adds one only when there is none.
        player.audioSource = go.GetComponent<AudioSource>() ?? StoryScene.Add<AudioSource>(go);
        return player;
    }

    /// <summary>
    /// The plane the scene's camera moves in, which it needs once it follows a target, the pointer
    /// the game UI holds, which the cutscene manager locks while no cutscene may play, and the UI's
    /// hint manager (holding no input hints).
    /// </summary>
    static void CameraAndPointer(AdventureScene scene)
    {
        scene.adventureCamera.cameraPlane = StoryScene.Make("CameraPlane").transform;
        GameObject pointer = StoryScene.Make("Cursor");
        StoryScene.Add<MeshRenderer>(pointer);
        StoryScene.Add<Sprite>(pointer);
        StoryScene.Add<CursorScript>(pointer).cam = scene.gameUI.cam;
        // The hint manager sits under the game UI with one empty InputHints parent.
        GuiHintManager hints = scene.gameUI.hintManager = StoryScene.Add<GuiHintManager>(StoryScene.Make("Hints", scene.gameUI.transform));
        hints.hintsParent = new[] { StoryScene.Make("InputHints", hints.transform) };
    }

    /// <summary>The scene's walk surfaces, as many as given, each without colliders.</summary>
    static AdventureScene.WalkSurface[] Surfaces(int count)
    {
        // Every list is an empty array rather than null, so code that iterates a surface's
        // colliders or meshes finds nothing.
        AdventureScene.WalkSurface[] surfaces = new AdventureScene.WalkSurface[count];
        for (int i = 0; i < count; i++)
            surfaces[i] = new AdventureScene.WalkSurface
            {
                name = "Surface" + i,
                WalkColliders = new BroadcastCollider[0],
                UnderColliders = new BroadcastCollider[0],
                propertyMeshes = new NavigationMesh[0],
                wallColliders = new Collider[0]
            };
        return surfaces;
    }


    // ---- J44 Wulkan ----

    const int Posag = 2226;

    /// <summary>
    /// The volcano's lava run: a shooter whose bomb spits a lava ball (a clone of its path mover)
    /// along a gutter to a Y junction, which the statue's facing steers on to the cannon's loader
    /// (the finish operation) once the statue faces 90°; the statue (item 2226) is tapped to turn it.
    /// </summary>
    WulkanScene Wulkan(CutsceneFile file, out BroadcastCollider statueTap, out WulkanPosagRotator rotator)
    {
        // Filled inside the setup lambda and copied to the out parameters after Start returns,
        // because C# does not let a lambda assign an out parameter.
        BroadcastCollider tap = null;
        WulkanPosagRotator turn = null;
        WulkanScene scene = StoryScene.Start<WulkanScene>(Location.Wulkan, file, s =>
        {
            WulkanPosag statue = StoryScene.Item<WulkanPosag>(Posag, "Posag");
            statue.allowUseHint = false;
            tap = Tappable(statue.gameObject);
            // The rotator is a child of the statue and is also the junction's crossPath, so the
            // statue's facing is what the junction consults.
            statue.rotator = turn = StoryScene.Add<WulkanPosagRotator>(StoryScene.Make("PosagRotator", statue.transform));
            turn.violett = StoryScene.Item<AdventureNPC>(0, "Violett");

            // The gutter runs from (0,5,0) to (2,4,0). Its second waypoint holds the junction, and
            // pathA starts at that same point, (2,4,0).
            CurvePaths gutter = Path("Rynna", new Vector3(0, 5, 0), new Vector3(2, 4, 0));
            WulkanYShapeOperation junction = Operation<WulkanYShapeOperation>(gutter, 1);
            junction.crossPath = turn;
            // Only the Dir_90 facing sends the ball onto pathA, whose end holds the finish
            // operation.
            junction.directionForA = WulkanPosagRotator.Direction.Dir_90;
            junction.pathA = Path("DoArmaty", new Vector3(2, 4, 0), new Vector3(4, 3, 0));
            Operation<WulkanBallFinishOperation>(junction.pathA, 1);

            GameObject shooterObject = StoryScene.Make("Wulkan");
            WulkanLavaShooter shooter = StoryScene.Add<WulkanLavaShooter>(shooterObject);
            GameObject bomb = StoryScene.Make("Bomba", shooterObject.transform);
            StoryScene.Add<Animation>(bomb).clip = StoryScene.Clip("wybuch", 1f);
            // The only bomb is also the good bomb, so whichever bomb fires is the good one.
            shooter.bombs = new[] { bomb };
            shooter.goodBomb = bomb;
            shooter.moverOrginal = StoryScene.Add<CurvePathMover>(StoryScene.Make("Kula"));
            shooter.startPath = gutter;
        });
        statueTap = tap;
        rotator = turn;
        return scene;
    }

    [Fact]
    public void J44_TurningTheStatueSendsTheLavaBallOnToTheCannonLoader()
    {
        // Cutscene 1 plays on a click of item 2226 and invokes RotateMe on it. Cutscene 21 is the
        // long cutscene the test expects once the ball arrives.
        CutsceneFile file = new CutsceneFile().Add(
            CutsceneFile.Root(1, "Posag_Click", Posag, AdventureCutsceneMode.OnClick, Invoke(Posag, "RotateMe")),
            Played(21));
        Wulkan(file, out BroadcastCollider statueTap, out WulkanPosagRotator rotator);
        Manager.SetVariable(30292, 1);

        // One press and release turns the statue once. The 120 frames let the turn finish before
        // the direction is read.
        StoryScene.Run(() => { statueTap.OnInputBegan(); statueTap.OnInputEnded(); }, 120);
        Assert.Equal(WulkanPosagRotator.Direction.Dir_90, rotator.direction);
        // The statue's own variable records the new facing as 1.
        Assert.Equal(1, Manager.GetVariable(Posag));

        // The ball must then reach the loader within 600 frames, which sets 30291 to 1.
        Assert.True(EngineLoop.RunUntil(() => Manager.GetVariable(30291) == 1, 600));
        Assert.True(CutsceneManager.Instance.IsPlayingCut(21));
    }

    // ---- J44 slips ----

    [Fact]
    public void LeavingTheVolcanoRestoresTheGravityItLowered()
    {
        // The gravity before entering. Wulkan lowers it, and leaving through SetLocation must
        // restore exactly this value by the time the loading scene is active.
        Vector3 gravity = Physics.gravity;
        WulkanScene scene = StoryScene.Start<WulkanScene>(Location.Wulkan, new CutsceneFile());
        Assert.Equal(new Vector3(0, -2, 0), Physics.gravity);

        scene.SetLocation(Location.Wyspa);
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "loading", 120));

        Assert.Equal(gravity, Physics.gravity);
    }

    // ---- J45 Wyspa ----

    const int Muchy = 2418, AllFlies = 2419, Fly1 = 2420, MotorBoat = 2417;

    /// <summary>
    /// The island as far as its scene's entry, the fly game and the motor boat need it: the heroine
    /// with her WyspaController, the motor boat (with its arrival, idle and departure clips), the
    /// rowing boat and the lift; the weather (sunny) with
    /// its four thunderbolts, five weather objects, altar, windmill and the flies' buzz; the grouped
    /// flies item, the three flies (each with its flight and second-level animations and the place
    /// it falls to) and the flies' collider item.
    /// </summary>
    WyspaScene Wyspa(CutsceneFile file)
    {
        return StoryScene.Start<WyspaScene>(Location.Wyspa, file, s =>
        {
            CameraAndPointer(s);
            AdventureNPC hero = StoryHero.Add(Vector3.zero);
            // Violett and MyController both sit on the same hero object.
            s.Violett = hero.GetComponent<NPCController>();
            WyspaController controller = s.MyController = StoryScene.Add<WyspaController>(hero.gameObject);
            controller.Scene = s;
            controller.grasshopperBoat = Boat("Statek", BoatType.Grasshopper);
            GrasshopperBoatAnimations motor = StoryScene.Add<GrasshopperBoatAnimations>(controller.grasshopperBoat.gameObject);
            // The arrival, idle and departure clips last two seconds each. The boat test below
            // gives the call 180 frames and the boarding 480.
            motor.HandledAnimation = StoryScene.Clips(motor.gameObject, 2f, GrasshopperBoatAnimations.CLIP_PRZYPLYWA, GrasshopperBoatAnimations.CLIP_IDLE, GrasshopperBoatAnimations.CLIP_ODPLYWA);
            motor.Controller = controller;
            motor.MotorekSound = Sound(motor.gameObject);
            motor.KliwaterParticles = motor.gameObject;
            StoryScene.Add<ParticleEmitter>(motor.gameObject);
            // An AdventureItem with id 2417 on the boat object makes it the MotorBoat scene item.
            StoryScene.Add<AdventureItem>(motor.gameObject).ItemId = MotorBoat;
            controller.smallBoat = Boat("Lodka", BoatType.Small);
            controller.elevator = StoryScene.Add<Elevator>(StoryScene.Make("Winda"));
            controller.elevator.Anim = StoryScene.Clips(StoryScene.Make("WindaAnim", controller.elevator.transform), 2f, "Winda_w_gore", "Winda_w_dol");

            WeatherChanger weather = s.Weather = StoryScene.Add<WeatherChanger>(StoryScene.Make("Pogoda"));
            weather.Scene = s;
            weather.AmbientMaterial = new Material();
            weather.ViolettLight = StoryScene.Add<Light>(hero.gameObject);
            weather.SoundBzyczenieMuch = Sound(weather.gameObject);
            weather.Thunderbolts = new Piorun[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject bolt = StoryScene.Make("Piorun" + i, weather.transform);
                StoryScene.Add<MeshRenderer>(bolt);
                weather.Thunderbolts[i] = StoryScene.Add<Piorun>(bolt);
            }
            weather.pogoda = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                // Each weather object gets one-second show and hide clips and its own
                // MaterialRenderQueue.
                weather.pogoda[i] = StoryScene.Clips(StoryScene.Make("Pogoda" + i, weather.transform), 1f, "pogoda_show", "pogoda_hide").gameObject;
                StoryScene.Add<MaterialRenderQueue>(weather.pogoda[i]);
            }
            weather.Altar = StoryScene.Clips(StoryScene.Make("Oltarz"), 2f, "Kamienie_rozbicie").gameObject;
            weather.wiatrakAnimation = StoryScene.Add<Animation>(StoryScene.Make("Wiatrak"));
            weather.wiatrakAnimation.clip = StoryScene.Clip("kreci", 1f);

            // Both grouped items get colliders, so the telekinesis test can check that the two
            // colliders are off when the game ends.
            s.muchyItem = StoryScene.Item<AdventureItem>(Muchy, "MUCHY");
            Tappable(s.muchyItem.gameObject);
            s.AllFlies = StoryScene.Item<AdventureItem>(AllFlies, "Muchy");
            Tappable(s.AllFlies.gameObject);
            // The three flies take ids 2420, 2421 and 2422 from Fly1 + index.
            s.Fly1 = Fly(s, 0);
            s.Fly2 = Fly(s, 1);
            s.Fly3 = Fly(s, 2);
        });
    }

    /// <summary>A boat with its seat and three-node in and out paths.</summary>
    static Boat Boat(string name, BoatType type)
    {
        Boat boat = StoryScene.Add<Boat>(StoryScene.Make(name));
        boat.boatType = type;
        // The seat is a child of the boat. Each of the four paths is three points at (0,0,0),
        // (1,0,0) and (2,0,0), because Points sets world positions.
        boat.TransformForViolett = StoryScene.Make(name + "Siedzenie", boat.transform).transform;
        boat.InPathPart0 = Points(name + "In0_", boat.transform, 3, Vector3.zero);
        boat.InPathPart1 = Points(name + "In1_", boat.transform, 3, Vector3.zero);
        boat.OutPathPart0 = Points(name + "Out0_", boat.transform, 3, Vector3.zero);
        boat.OutPathPart1 = Points(name + "Out1_", boat.transform, 3, Vector3.zero);
        return boat;
    }

    static FlyItem Fly(WyspaScene scene, int index)
    {
        FlyItem fly = StoryScene.Item<FlyItem>(Fly1 + index, "Mucha" + index);
        fly.Scene = scene;
        Tappable(fly.gameObject);
        fly.PositionAnimations = FlyAnimations(fly, "Lot" + index);
        fly.Level2Animations = FlyAnimations(fly, "Lot2_" + index);
        fly.fallingEndPos = StoryScene.Make("Upadek" + index, fly.transform).transform;
        return fly;
    }

    static FlyPositionAnimations FlyAnimations(FlyItem fly, string name)
    {
        GameObject go = StoryScene.Make(name, fly.transform);
        FlyPositionAnimations animations = StoryScene.Add<FlyPositionAnimations>(go);
        // Five one-second clips sit on one Animation shared by the flight object.
        animations.HandledAnimation = StoryScene.Clips(go, 1f, "Wlatuje", "Pozycja 1", "Pozycja 2", "Pozycja 3", "Pozycja 4");
        animations.Fly = fly;
        return animations;
    }

    [Fact]
    public void J45_CatchingAllThreeFliesInTheTelekinesisGameCountsThemAndEndsTheGame()
    {
        // The catch count starts at 0 and must reach 3.
        Manager.SetVariable(30300, 0);
        // Cutscene 1 starts the game, and 2 to 4 each tell one fly it was caught. Cutscenes 50, 55
        // and 57 each store expression 227 in 30300.
        WyspaScene scene = Wyspa(new CutsceneFile().Add(
            CutsceneFile.Root(1, "telekinesis_started", -1, AdventureCutsceneMode.Utility, Invoke(-1, "OnTelekinesisGameStarted")),
            CutsceneFile.Root(2, "Mucha0_Telekineza", Fly1, AdventureCutsceneMode.Utility, Invoke(Fly1, "OnFlyTelekinesed")),
            CutsceneFile.Root(3, "Mucha1_Telekineza", Fly1 + 1, AdventureCutsceneMode.Utility, Invoke(Fly1 + 1, "OnFlyTelekinesed")),
            CutsceneFile.Root(4, "Mucha2_Telekineza", Fly1 + 2, AdventureCutsceneMode.Utility, Invoke(Fly1 + 2, "OnFlyTelekinesed")),
            Evaluates(50, 30300, 227), Evaluates(55, 30300, 227), Evaluates(57, 30300, 227)));

        StoryScene.Run(() => CutsceneManager.Instance.PlayCutscene(1));
        // Starting the game sets 30320 to 1; catching all three must set it back to 0.
        Assert.Equal(1, Manager.GetVariable(30320));
        // All three catches are played in one Run of 150 frames.
        StoryScene.Run(() =>
        {
            CutsceneManager.Instance.PlayCutscene(2);
            CutsceneManager.Instance.PlayCutscene(3);
            CutsceneManager.Instance.PlayCutscene(4);
        }, 150);

        Assert.Equal(3, Manager.GetVariable(30300));
        Assert.Equal(0, Manager.GetVariable(30320));
        // After the game both grouped fly items have their colliders off, and expression 228 is 1.
        Assert.False(scene.AllFlies.IsColliderActive);
        Assert.False(scene.muchyItem.IsColliderActive);
        Assert.Equal(1, scene.sceneEvaluator.EvaluateExpression(228));
    }

    [Fact]
    public void J45_TheMotorBoatLeavesWithTheHeroineForTheGarden()
    {
        WyspaScene scene = Wyspa(new CutsceneFile());
        // The assert inside Run checks that SaveGameNow succeeds on the island before the boat is
        // called.
        StoryScene.Run(() => Assert.True(scene.SaveGameNow(true), "a save on the island"));

        // After calling and boarding, the current location is Ogrod and the loading scene follows.
        StoryScene.Run(() => scene.OnGrashopperBoatCall("", 0), 60 * 3);
        StoryScene.Run(() => scene.GoIntoGrasshopperBoat("", 0), 60 * 8);

        Assert.Equal(Location.Ogrod, Manager.currentLocation);
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "loading", 120));
    }

    // ---- J46 Wieliczka ----

    /// <summary>
    /// The chamber with its water organ: six tanks, each fed by a drop that grows (its clip calls
    /// Ready), falls (its clip relays events 1, catch the drop, and 2, fill the tank) and is replaced,
    /// and six organ mouths; the bug controller holds the given bugs, each a stack of one.
    /// </summary>
    WieliczkaScene Wieliczka(CutsceneFile file, int bugs = 0)
    {
        return StoryScene.Start<WieliczkaScene>(Location.Wieliczka, file, s =>
        {
            s.surfaces = Surfaces(6);
            AdventureNPC hero = StoryHero.Add(Vector3.zero);
            WieliczkaRobaki robaki = s.robaki = StoryScene.Add<WieliczkaRobaki>(StoryScene.Make("Robaki"));
            robaki.wieliczka = s;
            robaki.violett = hero.GetComponent<NPCController>();
            robaki.robalTrigger = StoryScene.Make("RobalTrigger", robaki.transform);
            // bugs defaults to 0, so only the bug test builds any. Each bug has a collider and six
            // clips of 1.25 seconds.
            robaki.robak = new WieliczkaBug[bugs];
            for (int i = 0; i < bugs; i++)
            {
                WieliczkaBug bug = robaki.robak[i] = StoryScene.Add<WieliczkaBug>(StoryScene.Make("Robak" + i, robaki.transform));
                bug.bCollider = Tappable(bug.gameObject);
                bug.bugAnimation = StoryScene.Clips(StoryScene.Make("RobakMesh" + i, bug.transform), 1.25f, "Idle1", "Idle2", "Idle3", "Show", "Hide", "Attack");
            }

            WieliczkaOrgany organy = s.organy = StoryScene.Add<WieliczkaOrgany>(StoryScene.Make("Organy"));
            // One delay and one stop time for each of the six mouths, both indexed like tanks and
            // mouths.
            organy.delayTimes = new float[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
            organy.stopTimes = new float[] { 0.4f, 0.4f, 0.4f, 0.4f, 0.4f, 0.4f };
            organy.tanks = new WieliczkaOrganyTanks[6];
            organy.mouths = new WieliczkaOrganyMouth[6];
            for (int i = 0; i < 6; i++)
            {
                organy.tanks[i] = Tank(i, organy.transform);
                organy.mouths[i] = Mouth(i, organy.transform);
            }
        });
    }

    static WieliczkaOrganyTanks Tank(int id, Transform parent)
    {
        WieliczkaOrganyTanks tank = StoryScene.Add<WieliczkaOrganyTanks>(StoryScene.Make("Zbiornik" + id, parent));
        tank.waterPluskParticle = StoryScene.Add<ParticleSystem>(StoryScene.Make("Plusk", tank.transform));
        tank.catchUpAnimation = StoryScene.Clips(StoryScene.Make("Lapie", tank.transform), 0.5f, "Catch", "Idle");
        // Five water segments; the drained-tank test expects segment 0 inactive at level 0.
        tank.tankObj = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            tank.tankObj[i] = StoryScene.Make("Woda" + i, tank.transform);
            StoryScene.Add<MeshRenderer>(tank.tankObj[i]);
        }

        // The drop template stays inactive (the tank clones it), its fall animation active beneath it.
        GameObject drop = tank.kroplaOrigin = new GameObject("Kropla");
        drop.SetActive(false);
        drop.transform.parent = tank.transform;
        StoryScene.Add<Animation>(drop).clip = StoryScene.Clip("kropla_rosnie", 0.5f, new AnimationEvent { functionName = "Ready", time = 0.5f });
        WieliczkaKropla kropla = StoryScene.Add<WieliczkaKropla>(drop);
        GameObject fall = new GameObject("Spadanie");
        fall.transform.parent = drop.transform;
        kropla.dropAnimation = StoryScene.Add<Animation>(fall);
        // Off, so the fall plays only when started rather than as soon as a drop is cloned.
        kropla.dropAnimation.playAutomatically = false;
        kropla.dropAnimation.clip = StoryScene.Clip("kropla_spada", 1f, PlayEvent(0.5f, 1), PlayEvent(1f, 2));
        // The relay sits on the same object as the fall Animation, so events 1 and 2 from its clip
        // reach it.
        kropla.dropEvent = StoryScene.Add<OnAnimationEvent>(fall);
        return tank;
    }

    static WieliczkaOrganyMouth Mouth(int id, Transform parent)
    {
        WieliczkaOrganyMouth mouth = StoryScene.Add<WieliczkaOrganyMouth>(StoryScene.Make("Paszcza" + id, parent));
        mouth.mouthAnimation = StoryScene.Add<Animation>(mouth.gameObject);
        // The 0.4-second singing clip matches the 0.4 stop times above.
        mouth.mouthAnimation.clip = StoryScene.Clip("spiewa", 0.4f);
        mouth.particles = StoryScene.Add<ParticleSystem>(StoryScene.Make("Babelki", mouth.transform));
        mouth.numberObject = StoryScene.Make("Numer", mouth.transform);
        mouth.numberAnimator = StoryScene.Add<Animator>(mouth.numberObject);
        mouth.numberText = StoryScene.Add<SpriteText>(mouth.numberObject);
        return mouth;
    }

    [Fact]
    public void J46_ADropFillsTheLastTankAndTheOrganPlaysTheLoveTheme()
    {
        // Levels 0, 1, 1, 2, 3, 3 go into variables 30335 to 30340. A drop into tank 5, at level
        // 3, makes it 4.
        int[] levels = { 0, 1, 1, 2, 3, 3 };
        for (int i = 0; i < 6; i++)
            Manager.SetVariable(30335 + i, levels[i]);
        Manager.SetVariable(30342, 1);
        WieliczkaScene scene = Wieliczka(new CutsceneFile().Add(
            CutsceneFile.Root(1, "Kropla_Click", -1, AdventureCutsceneMode.Utility, Invoke(-1, "KroplaClick", 5)),
            CutsceneFile.Root(2, "Organy_Play", -1, AdventureCutsceneMode.Utility, Invoke(-1, "OrganyPlayMusic"))));

        // KroplaClick with 5 targets the sixth tank. The 120 frames cover the drop's half-second
        // growth and its one-second fall, whose event 2 fills the tank.
        StoryScene.Run(() => CutsceneManager.Instance.PlayCutscene(1), 120);
        Assert.Equal(4, Manager.GetVariable(30340));
        Assert.Equal(4, scene.organy.tanks[5].Level);

        // Playing the organ within 300 frames sets 30059, and expressions 96 and 92 both become 1.
        StoryScene.Run(() => CutsceneManager.Instance.PlayCutscene(2), 300);
        Assert.Equal(1, Manager.GetVariable(30059));
        Assert.Equal(1, scene.sceneEvaluator.EvaluateExpression(96));
        Assert.Equal(1, scene.sceneEvaluator.EvaluateExpression(92));
    }

    // ---- J46 slips ----

    [Fact]
    public void EnteringTheChamberKeepsEachBugsSavedFlagsUnderItsOwnVariables()
    {
        // Four variables cover the two bugs. With these values bug 0 starts hidden and bug 1
        // visible, and entering must leave all four unchanged.
        Manager.SetVariable(30062, 1);
        Manager.SetVariable(30063, 0);
        Manager.SetVariable(30064, 1);
        Manager.SetVariable(30065, 1);

        WieliczkaScene scene = Wieliczka(new CutsceneFile(), 2);

        Assert.False(scene.robaki.robak[0].IsVisible);
        Assert.True(scene.robaki.robak[1].IsVisible);
        Assert.Equal(new[] { 1, 0, 1, 1 }, new[] { Manager.GetVariable(30062), Manager.GetVariable(30063), Manager.GetVariable(30064), Manager.GetVariable(30065) });
    }

    // ---- J47 Budowa ----

    const int Korki = 2871, Uchwyty = 2874, Odwaznik = 2875, Winda = 2878;

    /// <summary>
    /// The construction site's water routing as its scene holds it: two plugs over nine sockets,
    /// three weights that hang on ten taps (sockets one unit apart along x, a weight's "down" clip
    /// relaying its end to OnAnimationEvent), the seventeen water streams with the gutters, pipe
    /// and winch they feed, the clone template that animates a change, and the lift the winch
    /// drives (its clips relay 0 at the top and 1 at the bottom).
    /// </summary>
    BudowaScene Budowa(CutsceneFile file)
    {
        return StoryScene.Start<BudowaScene>(Location.Budowa, file, s =>
        {
            CameraAndPointer(s);
            AdventureNPC hero = StoryHero.Add(Vector3.zero);
            s.npcController = hero.GetComponent<NPCController>();
            // The head controller on the hero is what each weight looks at.
            NPCHeadController head = StoryScene.Add<NPCHeadController>(hero.gameObject);

            BudowaKorki korki = s.korki = StoryScene.Item<BudowaKorki>(Korki, "Korki");
            korki.scene = s;
            // Nine plug sockets run from (0,3,0) one unit apart along x; each hole id equals its
            // index.
            korki.korekSocket = Points("KorekSocket", korki.transform, 9, new Vector3(0, 3, 0));
            korki.dziuraId = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            korki.korek = new GameObject[2];
            korki.korekScr = new BudowaKorek[2];
            for (int i = 0; i < 2; i++)
            {
                // The plugs are items 2872 and 2873, right after the Korki item.
                BudowaKorek korek = korki.korekScr[i] = StoryScene.Item<BudowaKorek>(Korki + 1 + i, "Korek" + i);
                korek.main = korki;
                korek._id = i;
                korki.korek[i] = korek.gameObject;
            }

            BudowaUchwyty uchwyty = s.uchwyty = StoryScene.Item<BudowaUchwyty>(Uchwyty, "Uchwyty");
            uchwyty.scene = s;
            uchwyty.violettHead = hero.transform;
            // The ten tap sockets sit at x = 0 to 9. kranSocket[i] is tap i, and its pipe id is i.
            uchwyty.kranSocket = Points("KranSocket", uchwyty.transform, 10, Vector3.zero);
            uchwyty.ruryId = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            uchwyty.kran = new GameObject[10];
            for (int i = 0; i < 10; i++)
                uchwyty.kran[i] = StoryScene.Clips(StoryScene.Make("Kran" + i, uchwyty.transform), 0.5f, "down", "up").gameObject;
            uchwyty.odwaznik = new GameObject[3];
            uchwyty.odwaznikScr = new BudowaOdwaznik[3];
            for (int i = 0; i < 3; i++)
            {
                // The weights are items 2875, 2876 and 2877.
                BudowaOdwaznik weight = uchwyty.odwaznikScr[i] = StoryScene.Item<BudowaOdwaznik>(Odwaznik + i, "Odwaznik" + i);
                uchwyty.odwaznik[i] = weight.gameObject;
                weight.allowUseHint = false;
                Tappable(weight.gameObject);
                StoryScene.Add<OnAnimationEvent>(weight.gameObject);
                // down is added separately so that it carries PlayEvent 0 at its end, which the
                // relay on the same object passes on. idle loops so a hanging weight keeps playing
                // it.
                StoryScene.Clips(weight.gameObject, 0.5f, "idle", "show", "idle_dragg").AddClip(StoryScene.Clip("down", 0.5f, PlayEvent(0.5f, 0)), "down");
                weight.GetComponent<Animation>()["idle"].wrapMode = WrapMode.Loop;
                weight.main = uchwyty;
                weight._id = i;
                weight.lookAt = head;
                weight.defaultPos = StoryScene.Make("OdwaznikPoz" + i, uchwyty.transform).transform;
                weight.renderQeue = StoryScene.Add<MaterialRenderQueue>(weight.gameObject);
                weight.pathMover = StoryScene.Add<CurvePathMover>(weight.gameObject);
                // Three points all at the origin; the operation sits on the last waypoint.
                weight.path = Path("OdwaznikDroga" + i, Vector3.zero, Vector3.zero, Vector3.zero);
                Operation<WayPointOperations>(weight.path, 2);
            }

            // Seventeen streams indexed 0 to 16. The values in waterPoz and activeWater (5, 8, 15,
            // 16) index into this array.
            s.water = new GameObject[17];
            for (int i = 0; i < 17; i++)
                s.water[i] = Water("Woda" + i);
            s.waterRynna = new[] { Water("WodaRynna0"), Water("WodaRynna1") };
            s.waterWyplyw = Water("Wyplyw");
            s.waterRura15 = StoryScene.Clips(StoryScene.Make("Rura15"), 1f, "Take 001").gameObject;
            s.kolowrotek = StoryScene.Clips(StoryScene.Make("Kolowrotek"), 1f, "Take 001").gameObject;
            s.rynna = StoryScene.Make("Rynna").transform;
            s.rynna_child = StoryScene.Make("RynnaChild");
            s.kurtynaOrigin = StoryScene.Make("Kurtyna");
            // The curtain template carries the coroutine and is also given the outflow stream.
            BudowaWaterCoroutine curtain = StoryScene.Add<BudowaWaterCoroutine>(s.kurtynaOrigin);
            curtain.budowa = s;
            curtain.waterWyplyw = s.waterWyplyw;
            // Five camera targets at x = 0 to 4, without a parent.
            s.cameraTarget = Points("CameraTarget", null, 5, Vector3.zero);
            s.mlotek = StoryScene.Add<CurvePathMover>(StoryScene.Make("Mlotek"));
            StoryScene.Add<Animation>(s.mlotek.gameObject);
            s.waterFallSound = Sound(StoryScene.Make("Wodospad"));
            // The particle holders have empty arrays, so there is nothing to emit.
            s.waterFallParticles = new WaterParticleSystem { particles = new ParticleSystem[0] };
            s.waterFallEvent = StoryScene.Add<OnAnimationEvent>(s.waterFallSound.gameObject);
            s.holeParticleEvent = new OnAnimationEvent[6];
            s.holeParticles = new WaterParticleSystem[6];
            for (int i = 0; i < 6; i++)
            {
                s.holeParticleEvent[i] = StoryScene.Add<OnAnimationEvent>(StoryScene.Make("Dziura" + i));
                s.holeParticles[i] = new WaterParticleSystem { particles = new ParticleSystem[0] };
            }

            // The lift is item 2878. Its basket child holds both clips and the event relay.
            BudowaWinda winda = s.elevator = StoryScene.Item<BudowaWinda>(Winda, "Winda");
            winda.main = s;
            winda.violettNPC = hero;
            winda._audio = Sound(winda.gameObject);
            winda.winda = StoryScene.Make("WindaKosz", winda.transform);
            StoryScene.Add<OnAnimationEvent>(winda.winda);
            Animation lift = StoryScene.Add<Animation>(winda.winda);
            // Each four-second clip relays its id at its end. The load test reads windaUp's time
            // after 120 frames.
            lift.AddClip(StoryScene.Clip("windaUp", 4f, PlayEvent(4f, 0)), "windaUp");
            lift.AddClip(StoryScene.Clip("windaDown", 4f, PlayEvent(4f, 1)), "windaDown");
        });
    }

    /// <summary>Scene transforms one unit apart along x from the first.</summary>
    static Transform[] Points(string name, Transform parent, int count, Vector3 first)
    {
        // Positions are set in world space whatever the parent. For example, first (0,3,0) with
        // count 3 gives (0,3,0), (1,3,0) and (2,3,0).
        Transform[] points = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            points[i] = StoryScene.Make(name + i, parent).transform;
            points[i].position = first + new Vector3(i, 0, 0);
        }
        return points;
    }

    /// <summary>A water stream: its renderer's tiling, its fall clip and its hide clip, which ends by switching the stream off.</summary>
    static GameObject Water(string name)
    {
        GameObject go = StoryScene.Make(name);
        StoryScene.Add<MeshRenderer>(go);
        StoryScene.Add<BudowaWaterDeactivator>(go);
        // water_fall is the default clip; water_hide is added with its event at 0.5 s.
        StoryScene.Clips(go, 0.5f, "water_fall").AddClip(StoryScene.Clip("water_hide", 0.5f, new AnimationEvent { functionName = "WaterHide", time = 0.5f }), "water_hide");
        return go;
    }

    /// <summary>
    /// Plugs in sockets 0 and 1, taps 0 to 2 down (7) and 3 to 8 up (8), the moved pipe that feeds
    /// the winch (2816 = 21), weight 0 on tap 9 (down, or up when it hangs elsewhere) and weights 1
    /// and 2 not yet found (99). The water runs 5, 8 and then 16, or 15 into the winch once tap 9 is up.
    /// </summary>
    static void BudowaState(int weight0 = 9)
    {
        // 2809 and 2810 hold the plugs' sockets, 0 and 1. 2811 to 2813 hold the weights' taps,
        // with 99 for a weight not found.
        Manager.SetVariable(2809, 0);
        Manager.SetVariable(2810, 1);
        Manager.SetVariable(2811, weight0);
        Manager.SetVariable(2812, 99);
        Manager.SetVariable(2813, 99);
        // The taps are variables 2818 to 2827. Tap i is down (7) when i < 3 or weight 0 hangs on
        // it, and up (8) otherwise. The default of 9 sets 2827 to 7; BudowaState(3) sets 2821 to 7
        // and 2827 to 8.
        for (int i = 0; i < 10; i++)
            Manager.SetVariable(2818 + i, i < 3 || i == weight0 ? 7 : 8);
        // 2816 is the moved pipe that feeds the winch.
        Manager.SetVariable(2816, 21);
    }

    /// <summary>
    /// The heroine on the bike over the pipes (SetCameraOnPipes) drags the weight from where it hangs
    /// onto the given tap: a press (cutscene 14 lets her drag), a hold past the click frames, drag
    /// events to the tap, then the release.
    /// </summary>
    static void DragWeight(BudowaScene scene, int weight, int tap)
    {
        BudowaOdwaznik odwaznik = scene.uchwyty.odwaznikScr[weight];
        BroadcastCollider collider = odwaznik.GetComponent<BroadcastCollider>();
        // The camera must be on the pipes before the weight is pressed.
        StoryScene.Run(() => scene.SetCameraOnPipes("", 0));
        // The 20 held frames make this a drag. AQuickDragHangsTheWeightOnTheTapItWasDroppedOn
        // shows that 2 frames also work when drag events follow.
        StoryScene.Run(() => collider.OnInputBegan(), 20);
        StoryScene.Run(() =>
        {
            // The first drag event is at the weight's own position, the second at the target tap's
            // socket.
            odwaznik.AdventureItem_Drag(odwaznik.transform.position, collider);
            odwaznik.AdventureItem_Drag(scene.uchwyty.kranSocket[tap].position, collider);
        }, 30);
        // The 60 frames after release let the down clip and the water change finish before the
        // asserts.
        StoryScene.Run(() => collider.OnInputEnded(), 60);
    }

    static CutsceneFile BikeCutscenes()
    {
        // Cutscene 14 invokes CanDragg with 1. Cutscene 17 is long enough to be seen playing once
        // the lift starts.
        return new CutsceneFile().Add(
            CutsceneFile.Root(14, "Violett_RynnyOperacjaOn", -1, AdventureCutsceneMode.Utility, Invoke(-1, "CanDragg", 1)),
            Played(17));
    }

    [Fact]
    public void J47_DraggingTheWeightOffTheLastTapSendsTheWaterToTheWinchThatDrivesTheLift()
    {
        BudowaState();
        BudowaScene scene = Budowa(BikeCutscenes());
        // With taps 0 to 2 and tap 9 down, the water runs through 5, 8 and 16, and the lift is
        // off.
        Assert.Equal(new[] { 5, 8, 16 }, scene.waterPoz);
        Assert.False(scene.IsWindaOn);

        // Moving weight 0 from tap 9 to tap 3 sets 2811 to 3, puts tap 3 down (7) and tap 9 up
        // (8). The last stream then switches from 16 to 15, into the winch.
        DragWeight(scene, 0, 3);

        Assert.Equal(3, Manager.GetVariable(2811));
        Assert.Equal(7, Manager.GetVariable(2821));
        Assert.Equal(8, Manager.GetVariable(2827));
        Assert.Equal(new[] { 5, 8, 15 }, scene.waterPoz);
        Assert.True(scene.IsWindaOn);
        Assert.True(CutsceneManager.Instance.IsPlayingCut(17));
        Assert.Equal(1, Manager.GetVariable(30347));
        Assert.Equal(1, scene.sceneEvaluator.EvaluateExpression(253));
        Assert.Equal(1, scene.sceneEvaluator.EvaluateExpression(245));
    }

    // ---- J47 slips ----

    [Fact]
    public void AClickAfterADragTakesTheWeightOffTheTapItHangsOn()
    {
        BudowaState();
        BudowaScene scene = Budowa(BikeCutscenes());
        DragWeight(scene, 0, 3);
        BroadcastCollider collider = scene.uchwyty.odwaznik[0].GetComponent<BroadcastCollider>();

        // A click on the hanging weight takes it off tap 3, and it must settle on tap 4 within 600
        // frames. Tap 3 then reads up while taps 2 and 4 read down, and the water path is
        // unchanged.
        StoryScene.Run(() => { collider.OnInputBegan(); collider.OnInputEnded(); });
        Assert.True(EngineLoop.RunUntil(() => Manager.GetVariable(2811) == 4, 600));

        Assert.Equal(new[] { 7, 8, 7 }, new[] { Manager.GetVariable(2820), Manager.GetVariable(2821), Manager.GetVariable(2822) });
        Assert.Equal(new[] { 5, 8, 15 }, scene.waterPoz);
    }

    [Fact]
    public void AWeightPutBackBeforeTheWaterHidesKeepsTheStreamRunning()
    {
        BudowaState();
        BudowaScene scene = Budowa(BikeCutscenes());
        BudowaOdwaznik weight = scene.uchwyty.odwaznikScr[0];
        BroadcastCollider collider = weight.GetComponent<BroadcastCollider>();
        Vector3 tap9 = scene.uchwyty.kranSocket[9].position;
        StoryScene.Run(() => scene.SetCameraOnPipes("", 0));
        StoryScene.Run(() => collider.OnInputBegan(), 20);

        // Within 5 frames the weight goes from tap 9 to tap 7 and back to tap 9. Tap 9 stays down
        // and stream 16 stays active, because the weight returned before the hide clip ended.
        StoryScene.Run(() =>
        {
            weight.AdventureItem_Drag(tap9, collider);
            weight.AdventureItem_Drag(scene.uchwyty.kranSocket[7].position, collider);
            weight.AdventureItem_Drag(tap9, collider);
        }, 5);
        StoryScene.Run(() => collider.OnInputEnded(), 120);

        Assert.Equal(7, Manager.GetVariable(2827));
        Assert.Equal(new[] { 5, 8, 16 }, scene.activeWater);
        Assert.True(scene.water[16].activeSelf);
    }

    [Fact]
    public void AFoundWeightHungOnATapGoesFromItsDownClipToIdle()
    {
        BudowaState();
        BudowaScene scene = Budowa(new CutsceneFile().Add(
            CutsceneFile.Root(1, "Odwaznik_1", -1, AdventureCutsceneMode.Utility, Invoke(Uchwyty, "Odwaznik_1_OnPlace", 5))));
        Animation weight = scene.uchwyty.odwaznik[1].GetComponent<Animation>();

        StoryScene.Run(() => CutsceneManager.Instance.PlayCutscene(1));
        // down plays first; 60 frames later its end event has switched the weight to idle.
        Assert.True(EngineLoop.RunUntil(() => weight.IsPlaying("down"), 600));
        EngineLoop.Frames(60);

        Assert.Equal(5, Manager.GetVariable(2812));
        Assert.True(weight.IsPlaying("idle"));
    }

    [Fact]
    public void ALoadedGameRestartsTheLiftWhereItWasSaved()
    {
        // Weight 0 is on tap 3, so the lift runs from entry.
        BudowaState(3);
        BudowaScene scene = Budowa(new CutsceneFile());
        AnimationState up = scene.elevator.winda.GetComponent<Animation>()["windaUp"];
        Assert.True(scene.IsWindaOn);
        // 120 frames into windaUp, its time is noted and the game is saved to slot 4.
        EngineLoop.Frames(120);
        float saved = up.time;
        scene.SaveGame(4);

        // Loading goes through the loading scene. The scene is then rebuilt with Budowa, as on a
        // fresh entry.
        scene.LoadGame(4);
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "loading", 120));
        scene = Budowa(new CutsceneFile());
        up = scene.elevator.winda.GetComponent<Animation>()["windaUp"];

        Assert.True(up.enabled);
        // The restored time must lie within 0.2 s after the saved one.
        Assert.InRange(up.time, saved, saved + 0.2f);
    }

    // ---- J48 Termity ----

    const int Zawor = 3002;

    /// <summary>
    /// The termite mound's valve game: one valve (item 3002, valve 0) on the pipes from the three
    /// start nodes, which its first and second positions lead to the end nodes 4 and 5; the spout 0
    /// hangs on end node 5. Variable 30025 says the heroine holds what the game needs (16), 3017 that
    /// the guard has let her in (13), and 3014 that the game is on.
    /// </summary>
    TermityScene Termity(CutsceneFile file, out BroadcastCollider valveTap)
    {
        BroadcastCollider tap = null;
        TermityScene scene = StoryScene.Start<TermityScene>(Location.Termity, file, s =>
        {
            CameraAndPointer(s);
            AdventureNPC hero = StoryHero.Add(Vector3.zero);
            // The minigame is item 3013; it gets seven follow targets.
            TermityMinigraZawory game = s.zawory = StoryScene.Item<TermityMinigraZawory>(3013, "Minigra");
            game.advCamera = s.adventureCamera;
            game.violett = hero.gameObject;
            game.controller = game.violettController = hero.GetComponent<NPCController>();
            game.ruryCollider = Tappable(StoryScene.Make("Rury", game.transform));
            game.sceneCollider = Tappable(StoryScene.Make("Scena", game.transform));
            game.followTarget = new Transform[7];
            for (int i = 0; i < 7; i++)
                game.followTarget[i] = StoryScene.Make("Cel" + i, game.transform).transform;

            TermityZawor valve = StoryScene.Item<TermityZawor>(Zawor, "Zawor_0");
            valve.allowUseHint = false;
            tap = Tappable(valve.gameObject);
            valve.main = game;
            // Four valve positions at 0 to 270 degrees, turned at speed 180.
            valve.angles = new float[] { 0, 90, 180, 270 };
            valve.speed = 180;
            game.valve = new[] { valve };

            TermityRury pipes = StoryScene.Add<TermityRury>(StoryScene.Make("Rurki"));
            pipes.nodes = new TermityRury.PipeNode[6];
            for (int i = 0; i < 6; i++)
                pipes.nodes[i] = new TermityRury.PipeNode { isStart = i < 3, isEnd = i > 3, lines = new int[0] };
            pipes.nodes[3].valve = valve;
            pipes.nodes[3].lines = new[] { 3, 4, 3, 4 };
            pipes.lines = new[] { Line(0, 3), Line(1, 3), Line(2, 3), Line(3, 4), Line(3, 5) };

            TermitySpluwaczka spout = StoryScene.Item<TermitySpluwaczka>(3008, "Psikawka_0");
            spout.main = game;
            spout.pipes = pipes;
            // The spout hangs on node 5, which the valve reaches only in positions 1 and 3.
            spout.nodeId = 5;
            spout.water = StoryScene.Make("Strumien", spout.transform);
            StoryScene.Add<MeshRenderer>(spout.water);
            StoryScene.Add<MaterialRenderQueue>(spout.water);
            StoryScene.Add<OnAnimationEvent>(spout.water);
            StoryScene.Clips(spout.water, 1f, "strumien_start", "strumien_idle", "strumien_stop");
            spout.particle = new ParticleSystem[2];
            for (int i = 0; i < 2; i++)
            {
                GameObject particle = StoryScene.Make("Krople" + i, spout.transform);
                spout.particle[i] = StoryScene.Add<ParticleSystem>(particle);
                StoryScene.Add<MaterialRenderQueue>(particle);
            }
            spout.waterSound = Sound(spout.gameObject);
            game.psikawka = new[] { spout };
        });
        valveTap = tap;
        return scene;
    }

    static TermityRury.PipeLine Line(params int[] nodes)
    {
        return new TermityRury.PipeLine { nodes = nodes };
    }

    [Fact]
    public void J48_TurningTheValveSendsTheWaterToTheSpoutItsPipesNowReach()
    {
        Manager.SetVariable(30025, 16);
        Manager.SetVariable(3017, 13);
        Manager.SetVariable(3014, 1);
        TermityScene scene = Termity(new CutsceneFile().Add(Played(80)), out BroadcastCollider valveTap);
        Assert.True(scene.zawory.IsPlaying);

        // One tap turns the valve from position 0 to 1. Its variable then reads 1, the spout's
        // 3008 becomes 10 and cutscene 80 plays.
        StoryScene.Run(() => { valveTap.OnInputBegan(); valveTap.OnInputEnded(); }, 120);

        Assert.Equal(1, Manager.GetVariable(Zawor));
        Assert.Equal(10, Manager.GetVariable(3008));
        Assert.True(CutsceneManager.Instance.IsPlayingCut(80));
        Assert.True(scene.AllowCutscene);
    }

    // ---- J48 slips ----

    [Fact]
    public void ATapOnAValveIsHandledOnce()
    {
        Manager.SetVariable(30025, 16);
        Manager.SetVariable(30368, 0);
        // Cutscene 31 stores expression 211 in 30368, which must read 1 after one press and
        // release.
        Termity(new CutsceneFile().Add(Evaluates(31, 30368, 211)), out BroadcastCollider valveTap);

        StoryScene.Run(() => { valveTap.OnInputBegan(); valveTap.OnInputEnded(); });

        Assert.Equal(1, Manager.GetVariable(30368));
    }

    [Fact]
    public void AQuickDragHangsTheWeightOnTheTapItWasDroppedOn()
    {
        BudowaState();
        BudowaScene scene = Budowa(BikeCutscenes());
        BudowaOdwaznik weight = scene.uchwyty.odwaznikScr[0];
        BroadcastCollider collider = weight.GetComponent<BroadcastCollider>();
        StoryScene.Run(() => scene.SetCameraOnPipes("", 0));
        // Only 2 held frames pass before the drag events.
        StoryScene.Run(() => collider.OnInputBegan(), 2);

        StoryScene.Run(() =>
        {
            weight.AdventureItem_Drag(weight.transform.position, collider);
            weight.AdventureItem_Drag(scene.uchwyty.kranSocket[3].position, collider);
        }, 5);
        StoryScene.Run(() => collider.OnInputEnded(), 120);

        Assert.Equal(3, Manager.GetVariable(2811));
        // Tap 3 is down and tap 4 up: the weight hangs where it was dropped.
        Assert.Equal(new[] { 7, 8 }, new[] { Manager.GetVariable(2821), Manager.GetVariable(2822) });
    }

    [Fact]
    public void ADrainedTankIsRestoredEmptyNextTime()
    {
        int[] levels = { 0, 1, 1, 2, 3, 3 };
        for (int i = 0; i < 6; i++)
            Manager.SetVariable(30335 + i, levels[i]);
        WieliczkaScene scene = Wieliczka(new CutsceneFile().Add(
            CutsceneFile.Root(1, "Kurek_On", -1, AdventureCutsceneMode.Utility, Invoke(-1, "KurekOn", 4))));
        WieliczkaOrganyTanks tank = scene.organy.tanks[4];
        // Tank 4 gets the outflow pieces that Tank does not build: clips, stream particles, a
        // sound and an Animator on each water segment.
        tank.waterAnimation = StoryScene.Clips(StoryScene.Make("Wyplyw", tank.transform), 0.5f, "water_fall", "water_hide_2");
        tank.waterParticle = StoryScene.Add<ParticleSystem>(StoryScene.Make("Strumien", tank.transform));
        tank.waterSFX = Sound(StoryScene.Make("Szum", tank.transform));
        foreach (GameObject segment in tank.tankObj)
            StoryScene.Add<Animator>(segment);
        StoryScene.Activate();

        // KurekOn with 4 opens tank 4's outflow; after 180 frames 2618 reads 5.
        StoryScene.Run(() => CutsceneManager.Instance.PlayCutscene(1), 180);

        Assert.Equal(5, Manager.GetVariable(2618));
        // Initializing the organ again must show the drained tank at level 0 with segment 0
        // hidden, not at its starting level 3.
        StoryScene.Run(() => scene.organy.Initialize());
        Assert.Equal(0, tank.Level);
        Assert.False(tank.tankObj[0].activeSelf);
    }
}
