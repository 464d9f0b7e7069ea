/*
 * Drives one puzzle per location through a freshly started scene, then checks the story variables
 * and evaluator answers that result. Each test seeds variables on the AdventureManager and builds
 * a CutsceneFile of roots and steps that the location's code can play. It then calls
 * StoryScene.Start with a callback that wires the components the puzzle reads. Input arrives
 * through Tap, drag calls or the item's own methods, and StoryScene.Run advances the scene. The
 * asserts then read variables, component state and Answer. Static helpers build shared scene
 * pieces and cutscene steps, and Zegar builds the scene for all four clock tests.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static CutsceneFile;

/// <summary>
/// J34–J43: one puzzle of each location from Poczatek to Ogrod. Each test builds the scene objects
/// the puzzle needs, drives it through the player's input or the location's cutscene hooks, and
/// reads the story variables that the location's evaluator then answers.
/// </summary>
public class LocationsATests : EngineTest
{
    public LocationsATests()
    {
        // xUnit makes a new instance of the class for each test, so this runs before every test.
        // Destroying the manager stops variables set by one test from being read by the next
        // through the old manager.
        AdventureManager.DestroyManager();
    }


    /// <summary>
    /// Read through Instance on every use rather than stored in a field, because the constructor
    /// destroys the manager that a stored field would point at.
    /// </summary>
    static AdventureManager Manager
    {
        get { return AdventureManager.Instance; }
    }

    /// <summary>
    /// Works only after a scene has started, since it goes through AdventureScene.Instance. The
    /// tests read 1 as an expression that holds and 0 as one that does not; in Bawialnia,
    /// Answer(35) goes from 0 to 1 after the second tap.
    /// </summary>
    static int Answer(int expressionId)
    {
        return AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expressionId);
    }

    // ---- scene pieces ----

    static GameObject Make(string name, Transform parent = null)
    {
        return StoryScene.Make(name, parent);
    }

    /// <summary>
    /// The HUD's hint manager, which items ask for use and input hints when they are pressed, with
    /// its placeholders and the use and help hint templates.
    /// </summary>
    static GuiHintManager Hints(SuperGui gui)
    {
        // The manager is stored on gui.hintManager as well as returned, because every caller
        // ignores the return value and only the field matters. All hint objects are children of
        // one Hints object under the HUD.
        GameObject go = Make("Hints", gui.transform);
        GuiHintManager hints = gui.hintManager = StoryScene.Add<GuiHintManager>(go);
        hints.hintsParent = new[] { Make("InputHints", go.transform), Make("UseHints", go.transform), Make("HelpHints", go.transform) };
        // HintTemplate requires T to be io.GuiUseHint or a subtype of it, so GuiHelpHint compiles
        // here only as a subtype. Each template gets its own 0.5 s "show" clip.
        hints.useHintPrefab = HintTemplate<io.GuiUseHint>("UseHint", go.transform);
        hints.helpHintPrefab = HintTemplate<GuiHelpHint>("HelpHint", go.transform);
        return hints;
    }

    /// <summary>The pointer of the in-game scene, drawn by the HUD's camera.</summary>
    static CursorScript Cursor(SuperGui gui)
    {
        // The cursor object is made at the scene root, not under the HUD; only its camera comes
        // from the HUD. Only the Czajnik, Poczatek and Zegar setups add a cursor.
        GameObject go = Make("Cursor");
        StoryScene.Add<MeshRenderer>(go);
        StoryScene.Add<Sprite>(go);
        CursorScript cursor = StoryScene.Add<CursorScript>(go);
        cursor.cam = gui.cam;
        return cursor;
    }

    static GameObject HintTemplate<T>(string name, Transform parent) where T : io.GuiUseHint
    {
        GameObject go = Make(name, parent);
        // Assigning .clip makes "show" the Animation's default clip, lasting 0.5 s.
        StoryScene.Add<Animation>(go).clip = StoryScene.Clip("show", 0.5f);
        StoryScene.Add<T>(go);
        return go;
    }

    /// <summary>A press and release on a collider, as TraceCollider delivers a tap.</summary>
    static void Tap(BroadcastCollider collider)
    {
        // The press and the release go through two separate Run calls, the release in the later
        // one, with true passed to both. The phases are pushed into the BroadcastCollider by hand
        // rather than coming from a pointer.
        StoryScene.Run(() => collider.AddInputPhase(InputPhase.InputBegan, true));
        StoryScene.Run(() => collider.AddInputPhase(InputPhase.InputEnded, true), 1);
    }

    /// <summary>A curve through the points, its waypoints with the handles the editor gives them.</summary>
    static CurvePaths Curve(string name, params Vector3[] points)
    {
        // Each point becomes a child of the curve's object and is added to waypoints in argument
        // order, so the first argument is where the curve starts. The frog's curve in J43 ends at
        // (3, 0, 1), where the test expects the mover to stop.
        CurvePaths curve = StoryScene.Add<CurvePaths>(Make(name));
        for (int i = 0; i < points.Length; i++)
        {
            GameObject go = Make(name + "Point" + i, curve.transform);
            go.transform.position = points[i];
            WayPoint point = StoryScene.Add<WayPoint>(go);
            // Unity calls Reset only when a component is added in the editor, so it is called here
            // by hand, after the point's position is set.
            point.Reset();
            curve.waypoints.Add(point);
        }
        return curve;
    }

    // ---- cutscene steps ----

    /// <summary>A cutscene hook: calls the item's public (string, int) method by name.</summary>
    static Action<GameBinaryWriter> Hook(int itemId, string method, int param = 0)
    {
        return Step(CutsceneType.ItemInvokeMethod, NoId, CutsceneFlags.Default, w =>
        {
            // The writes follow the layout that the ItemInvokeMethod step is read with: item id,
            // class name, method name, an empty string argument, then the int. Hook(410,
            // "ChangeState", 4) therefore stands for ChangeState("", 4) on item 410, the same call
            // J35 makes directly with 3.
            w.Write(itemId);
            w.Write(ItemInvokeMethodCutscene.DEFAULT_CLASSNAME);
            w.Write(method);
            w.Write("");
            w.Write(param);
        });
    }

    static Action<GameBinaryWriter> Scene(int id, params Action<GameBinaryWriter>[] steps)
    {
        // Builds a Utility root named "Cut" + id, passing -1 where other roots pass an owning
        // item. The ids are ones the location plays by itself: J42 never starts 77 or 63, yet
        // checks that both are playing.
        return Root(id, "Cut" + id, -1, AdventureCutsceneMode.Utility, steps);
    }

    // ---- J40 Bawialnia ----

    [Fact]
    public void J40_BawialniaChargesSlidIntoRowsWinTheMiniGame()
    {
        // Starts at 1; the test expects the first tap to clear it and the second to set it again.
        Manager.SetVariable(30245, 1);
        BawialniaMiniGiera game = null;
        MiniLadunek piece = null;
        // Cut 28 calls AcceptMove on item 1420, the id the mini-game is created under below.
        CutsceneFile file = new CutsceneFile().Add(Scene(28, Hook(1420, "AcceptMove")));
        StoryScene.Start<BawialniaScene>(Location.Bawialnia, file, s =>
        {
            game = StoryScene.Item<BawialniaMiniGiera>(1420, "MiniGiera");
            game.greenLight = Make("Green");
            game.redLight = Make("Red");
            game.powerOnParticle = StoryScene.Add<ParticleSystem>(Make("Particle"));
            // Three rows of three cells, one array per row, each indexed by column.
            game.polaY0 = new Transform[3];
            game.polaY1 = new Transform[3];
            game.polaY2 = new Transform[3];
            // Row 0 positive, row 2 negative, the middle cell empty: the layout of a past win.
            for (int i = 0; i < 9; i++)
            {
                Transform pole = Make("Pole" + i).transform;
                // Cell i sits at column i % 3 and row i / 3, with rows going down the y axis. Cell
                // 4, the empty middle, is at (1, -1, 0).
                pole.position = new Vector3(i % 3, -(i / 3), 0f);
                (i < 3 ? game.polaY0 : i < 6 ? game.polaY1 : game.polaY2)[i % 3] = pole;
            }
            // Nine characters, one per cell in the same order: '+' is positive, '-' negative and
            // '0' neutral. The space at index 4 adds a null entry to ladunki for the empty cell.
            foreach (char charge in "+++0 0---")
            {
                if (charge == ' ')
                {
                    game.ladunki.Add(null);
                    continue;
                }
                GameObject go = Make("Ladunek" + game.ladunki.Count);
                MiniLadunek ladunek = StoryScene.Add<MiniLadunek>(go);
                ladunek.button = StoryScene.Button<ButtonBase>(go);
                ladunek.ladunek = charge == '+' ? MiniLadunek.Ladunek.Dodatni : charge == '-' ? MiniLadunek.Ladunek.Ujemny : MiniLadunek.Ladunek.Neutralny;
                ladunek.minig = game;
                // Count is checked before the Add, so piece is the second charge, the top row's
                // middle one at column 1, row 0.
                if (game.ladunki.Count == 1)
                    piece = ladunek;
                game.ladunki.Add(ladunek);
            }
        });
        StoryScene.Run(() => { }, 2);

        // The middle charge of the top row slides down into the empty cell and back up.
        Tap(piece.button.broadCollider);
        // Right after the first tap, while the charge is out of its row, both the variable and
        // expression 35 read 0.
        Assert.Equal(0, Manager.GetVariable(30245));
        Assert.Equal(0, Answer(35));
        // Gives the slide time to finish before the charge is tapped again.
        StoryScene.Run(() => { }, 60);
        Tap(piece.button.broadCollider);

        // The charge is back at column 1, row 0; the tuple compares x and y together.
        Assert.Equal((1, 0), (piece.x, piece.y));
        Assert.Equal(1, Manager.GetVariable(30245));
        Assert.Equal(1, Answer(35));
        StoryScene.Run(() => { }, 60);
        // The green light is checked only after a further 60 runs.
        Assert.True(game.greenLight.activeSelf);
    }

    // ---- J37 Kuchnia ----

    [Fact]
    public void J37_KuchniaOpeningADrawerRevealsTheFloraBallAndLocksItsPair()
    {
        // Drawers 0 to 3 use variables 815 to 818, each starting at 8; the tap should leave drawer
        // 1's at 7.
        for (int id = 0; id < 4; id++)
            Manager.SetVariable(815 + id, 8);
        // Starts at 11; cut 101 holds an Evaluate step on 837 with 29, and the test expects 10 at
        // the end.
        Manager.SetVariable(837, 11);
        Manager.SetVariable(30173, 1);
        SzufladaItem[] drawers = new SzufladaItem[4];
        // Cut 114 opens drawer 1 through its Open method; cut 101 is the Evaluate step on 837.
        CutsceneFile file = new CutsceneFile().Add(
            Scene(114, Hook(816, "Open")),
            Scene(101, Evaluate(837, 29)));
        StoryScene.Start<KuchniaScene>(Location.Kuchnia, file, s =>
        {
            Hints(s.gameUI);
            s.szuflady = StoryScene.Add<SzufladyMinigra>(Make("Szuflady"));
            s.szuflady.szuflada = drawers;
            s.szuflady.znaczek = new GameObject[5];
            for (int id = 0; id < drawers.Length; id++)
            {
                // szufladaId is the index into drawers while the item id is 815 + index, so drawer
                // 1 is item 816.
                SzufladaItem drawer = drawers[id] = StoryScene.Item<SzufladaItem>(815 + id, "Szuflada" + id);
                StoryScene.Add<BoxCollider>(drawer.gameObject);
                StoryScene.Add<BroadcastCollider>(drawer.gameObject);
                drawer.szufladaId = id;
                drawer.minigra = s.szuflady;
                drawer.animationObj = drawer.gameObject;
                StoryScene.Clips(drawer.gameObject, 0.5f, "open", "close");
            }
            s.pajaki = StoryScene.Add<PajakManager>(Make("Pajaki"));
            // The spider object is made inactive before its PajakAgent is added, so Unity does not
            // call the agent's Awake during this setup.
            GameObject spider = new GameObject("Pajak");
            spider.SetActive(false);
            s.pajaki.spider = spider.AddComponent<PajakAgent>();
            s.pajaki.pajakLina = Make("Lina");
            s.pajaki.wentylator = StoryScene.Add<OnAnimationEvent>(Make("Wentylator"));
            s.violettNPC = StoryScene.Item<AdventureNPC>(0, "Violett");
            s.violettShadow = Make("Cien");
            StoryScene.Clips(s.violettShadow, 1f, "violett_shadow");
            StoryScene.Add<MaterialRenderQueue>(s.violettShadow);
        });

        // Drawer 1 opens (cutscene 112 + 2 × 1) while drawer 3 stays shut, so the hidden flora
        // ball comes up (FLORA_4_UP makes it available), which locks the pair.
        Tap(drawers[1].Colliders[0]);

        // Drawer 1's variable and its openState both end at 7, down from the 8 set at the start.
        Assert.Equal(7, Manager.GetVariable(816));
        Assert.Equal(1, Manager.GetVariable(30176));
        Assert.Equal(10, Manager.GetVariable(837));
        Assert.Equal(1, Answer(257));
        Assert.Equal(7, drawers[1].openState);
    }

    [Fact]
    public void KuchniaTheFanCuttingTheLineStopsTheDescendingSpider()
    {
        // All three flags start at 1; 30178 is expected to reach 2 once the line is cut.
        Manager.SetVariable(30170, 1);
        Manager.SetVariable(30172, 1);
        Manager.SetVariable(30178, 1);
        PajakManager pajaki = null;
        StoryScene.Start<KuchniaScene>(Location.Kuchnia, new CutsceneFile(), s =>
        {
            s.szuflady = StoryScene.Add<SzufladyMinigra>(Make("Szuflady"));
            pajaki = s.pajaki = StoryScene.Add<PajakManager>(Make("Pajaki"));
            pajaki.npc = StoryScene.Add<GasienicaNPC>(Make("Gasienica"));
            pajaki.pajakLina = Make("Lina");
            StoryScene.Clips(pajaki.pajakLina, 1f, "Lina1", "Lina2Cut", "LinaIdle");
            pajaki.wentylator = StoryScene.Add<OnAnimationEvent>(Make("Wentylator"));
            // One descent path of two nodes, 5 units apart straight down, given as the only
            // northern entry.
            PajakPath path = StoryScene.Add<PajakPath>(Make("Zjazd"));
            for (int i = 0; i < 2; i++)
            {
                PajakNode node = StoryScene.Add<PajakNode>(Make("Wezel" + i, path.transform));
                node.transform.position = Vector3.down * 5f * i;
                node.attackType = GasienicaNPC.AttackType.Slash;
                path.nodes.Add(node);
            }
            pajaki.enter_north = new[] { path };
            PajakAgent spider = pajaki.spider = StoryScene.Add<PajakAgent>(Make("Pajak"));
            StoryScene.Add<Animator>(spider.gameObject);
            spider.shadow = Make("Cien", spider.transform);
            StoryScene.Add<MeshRenderer>(spider.shadow);
            spider.pajakNPC = StoryScene.Add<AdventureNPC>(Make("PajakNPC", spider.transform));
            spider.deadSfx = StoryScene.Add<SoundPlayer>(spider.gameObject);
            spider.deadSfx.audioSource = StoryScene.Add<AudioSource>(spider.gameObject);
            spider.pathMover = StoryScene.Add<CurvePathMover>(spider.gameObject);
            spider.deathPath = StoryScene.Add<CurvePaths>(Make("Smierc"));
            // The death path's points get their h1 and h2 handles as child objects made by hand,
            // where Curve calls WayPoint.Reset instead.
            for (int i = 0; i < 2; i++)
            {
                WayPoint point = StoryScene.Add<WayPoint>(Make("Punkt" + i, spider.deathPath.transform));
                point.h1 = Make("H1", point.transform);
                point.h2 = Make("H2", point.transform);
                spider.deathPath.waypoints.Add(point);
            }
            s.violettNPC = StoryScene.Item<AdventureNPC>(0, "Violett");
            s.violettShadow = Make("Cien");
            StoryScene.Clips(s.violettShadow, 1f, "violett_shadow");
            StoryScene.Add<MaterialRenderQueue>(s.violettShadow);
        });
        // The spider is checked to be moving right after combat starts, so the fan's event lands
        // during the descent.
        StoryScene.Run(() => pajaki.StartCombat());
        Assert.True(pajaki.spider.IsMoving);

        // The fan's event cuts the line while the spider is still sliding down it.
        StoryScene.Run(() => pajaki.wentylator.PlayEvent(0), 30);

        // After the cut, 30178 has moved on to 2 and the spider has stopped.
        Assert.Equal(2, Manager.GetVariable(30178));
        Assert.False(pajaki.spider.IsMoving);
    }

    // ---- J36 Labirynt ----

    [Fact]
    public void J36_LabiryntWalkingThroughADoorsTriggersInOrderOpensIt()
    {
        // Variable 636 starts at 8; the trigger list below names Var636 with value 7, which is
        // what the test expects in 636 at the end.
        Manager.SetVariable(636, 8);
        DoorTriggerReceiver[] receivers = new DoorTriggerReceiver[2];
        AdventureNPC hero = null;
        // Root 2 belongs to the hero and runs on entering an area when requirement 32 holds, with
        // an Evaluate step on 633 using 38.
        CutsceneFile file = new CutsceneFile().Add(
            StoryHero.Enter(1),
            Root(2, "DoorOpened", StoryHero.Id, AdventureCutsceneMode.OnEnterArea, new[] { Requirements(32) }, Evaluate(633, 38)));
        StoryScene.Start<AdventureScene>(Location.Labirynt, file, s =>
        {
            hero = StoryHero.Add(Vector3.zero);
            GameObject doorObject = Make("Drzwi");
            Door door = StoryScene.Add<Door>(doorObject);
            for (int i = 0; i < receivers.Length; i++)
            {
                GameObject go = Make("Trigger" + i, doorObject.transform);
                StoryScene.Add<BoxCollider>(go);
                receivers[i] = StoryScene.Add<DoorTriggerReceiver>(go);
                receivers[i].door = door;
            }
            door.receivers = receivers;
            // One trigger entry whose entities are the two receivers in array order, the order the
            // test later walks them in.
            door.triggers = new[] { new TriggerList { tag = "Player", entities = receivers, ItemName = "Var636", value = 7, mode = AdventureCutsceneMode.OnEnterArea } };
        });
        // Read after Start, because hero is only assigned inside the setup callback.
        Collider body = hero.GetComponent<Collider>();

        // The hero's collider enters the two trigger volumes one after the other.
        StoryScene.Run(() => receivers[1].SendMessage("OnTriggerEnter", body));
        // Entering receiver 1 before receiver 0 leaves 636 at 8.
        Assert.Equal(8, Manager.GetVariable(636));
        StoryScene.Run(() => receivers[0].SendMessage("OnTriggerEnter", body));
        StoryScene.Run(() => receivers[1].SendMessage("OnTriggerEnter", body));

        // Entering receiver 0 and then receiver 1, the list's order, sets 636 to 7. After that,
        // 633 also reads 7 and expression 32 holds.
        Assert.Equal(7, Manager.GetVariable(636));
        Assert.Equal(1, Answer(32));
        Assert.Equal(7, Manager.GetVariable(633));
    }

    // ---- J42 Rasputin ----

    [Fact]
    public void J42_RasputinEnteringAPortalMovesTheActivePortalAndPlaysItsCutscenes()
    {
        const int portaleId = 1850;
        Manager.SetVariable(30273, 1);
        RasputinPortale portale = null;
        BroadcastCollider[] portals = new BroadcastCollider[2];
        // Root 2 is the portal item's click root and calls OnPortalEnter("", 0). Cuts 77 and 63
        // each only wait 5 s, so they are still playing when checked right after the tap.
        CutsceneFile file = new CutsceneFile().Add(
            StoryHero.Enter(1),
            Root(2, "Portal0", portaleId, AdventureCutsceneMode.OnClick, Hook(portaleId, "OnPortalEnter", 0)),
            Scene(77, WaitForSeconds(3, 5f)),
            Scene(63, WaitForSeconds(4, 5f)));
        StoryScene.Start<RasputinScene>(Location.Rasputin, file, s =>
        {
            Hints(s.gameUI);
            s.npcController = StoryHero.Add(Vector3.zero).GetComponent<NPCController>();
            GameObject sound = Make("MostekSound");
            s.mostekSound = StoryScene.Add<SoundPlayer>(sound);
            s.mostekSound.audioSource = StoryScene.Add<AudioSource>(sound);
            portale = StoryScene.Item<RasputinPortale>(portaleId, "Portale");
            portale.portal = new RasputinPortale.PortalInfo[2];
            for (int i = 0; i < portals.Length; i++)
            {
                GameObject go = Make("Portal" + i, portale.transform);
                // Each portal's avaiable array holds the BoxCollider on that portal's object, and
                // the asserts read its enabled flag.
                portale.portal[i] = new RasputinPortale.PortalInfo { avaiable = new Collider[] { StoryScene.Add<BoxCollider>(go) } };
                portals[i] = StoryScene.Add<BroadcastCollider>(go);
            }
            // Colliders holds the two BroadcastColliders, which are the ones the test taps.
            portale.Colliders = portals;
            portale.kladka = new AdventureItem[3];
            for (int i = 0; i < 3; i++)
            {
                portale.kladka[i] = StoryScene.Item<AdventureItem>(1860 + i, "Kladka" + i);
                StoryScene.Add<BoxCollider>(portale.kladka[i].gameObject);
                StoryScene.Add<BroadcastCollider>(portale.kladka[i].gameObject);
            }
        });
        // Before any tap, portal 0's collider is off.
        Assert.False(portale.portal[0].avaiable[0].enabled);

        Tap(portals[1]);

        // Tapping portal 1 clears 30273, turns portal 0 on and portal 1 off, starts both cuts and
        // leaves the third footbridge's collider off.
        Assert.Equal(0, Manager.GetVariable(30273));
        Assert.True(portale.portal[0].avaiable[0].enabled);
        Assert.False(portale.portal[1].avaiable[0].enabled);
        Assert.True(CutsceneManager.Instance.IsPlayingCut(77));
        Assert.True(CutsceneManager.Instance.IsPlayingCut(63));
        Assert.False(portale.kladka[2].GetComponent<Collider>().enabled);
    }

    // ---- J43 Ogrod ----

    [Fact]
    public void J43_OgrodTheFrogSwimsItsPathAndIsMarkedAcross()
    {
        const int frogId = 2010;
        OgrodZabaMover frog = null;
        CutsceneFile file = new CutsceneFile().Add(
            StoryHero.Enter(1),
            Root(56, "ZabaMonster_ogrod_TALK", frogId, AdventureCutsceneMode.OnClick, new[] { Requirements(49) }, Hook(frogId, "Begin")));
        StoryScene.Start<OgrodScene>(Location.Ogrod, file, s =>
        {
            Hints(s.gameUI);
            // The hero stands 5 units to the left of the frog's start.
            StoryHero.Add(new Vector3(-5f, 0f, 0f));
            frog = StoryScene.Item<OgrodZabaMover>(frogId, "Zaba");
            StoryScene.Add<BoxCollider>(frog.gameObject);
            StoryScene.Add<BroadcastCollider>(frog.gameObject);
            GameObject body = Make("ZabaMesh", frog.transform);
            frog.mover = StoryScene.Add<CurvePathMover>(body);
            StoryScene.Clips(body, 1f, "Swiming", "Swimingx2", "WyskokZWody", "Idle1");
            frog.blowParticle = StoryScene.Add<ParticleSystem>(Make("Plusk"));
            // Four points along x, the last two raised to z = 1; the swim is expected to end at
            // the last one.
            frog.curve = Curve("ZabaPath", Vector3.zero, new Vector3(1f, 0f, 0f), new Vector3(2f, 0f, 1f), new Vector3(3f, 0f, 1f));
        });
        Assert.Equal(0, Answer(52));

        Tap(frog.Colliders[0]);
        StoryScene.Run(() => { }, 60);
        // After 60 runs the swim has not yet set 2008 to 12; the 240 runs that follow let it
        // finish.
        Assert.NotEqual(12, Manager.GetVariable(2008));
        StoryScene.Run(() => { }, 240);

        Assert.Equal(12, Manager.GetVariable(2008));
        Assert.Equal(1, Answer(52));
        Assert.Equal(new Vector3(3f, 0f, 1f), frog.mover.transform.position);
    }

    // ---- J38 Lazienka ----

    [Fact]
    public void J38_LazienkaPullingTheLastMatchOntoTheRaftFinishesIt()
    {
        // The builder's variable 1015 starts at 4 and is expected at 5 once the last match is in.
        Manager.SetVariable(1015, 4);
        LazienkaTratwaBuilder builder = null;
        LazienkaScene scene = null;
        // Cut 15 calls Pulling on the builder, item 1015.
        CutsceneFile file = new CutsceneFile().Add(Scene(15, Hook(1015, "Pulling")));
        scene = StoryScene.Start<LazienkaScene>(Location.Lazienka, file, s =>
        {
            Transform violett = Make("Violett").transform;
            s.zapalkaPrefab = Make("Zapalka");
            StoryScene.Add<BoxCollider>(s.zapalkaPrefab);
            s.piesSystem = Make("Pies");
            StoryScene.Clips(s.piesSystem, 30f, "Sznurek_pies_idle");
            // Each clothespin fills both the component field and the item field of the scene.
            s.kot = s.kotItem = Klamerka(1010, "kot", s, violett);
            s.mysz = s.myszItem = Klamerka(1011, "mysz", s, violett);
            s.scene = Make("Scena").transform;
            s.water = Make("Woda");
            builder = StoryScene.Item<LazienkaTratwaBuilder>(1015, "TratwaBuilder");
            builder.violett = violett;
            builder.placement = Make("Placement").transform;
            builder.scena = s;
            builder.button = StoryScene.Button<ButtonBase>(Make("Lasso"));
            builder.slots.Add(Make("Slot").transform);
            builder.tratwa = Make("Tratwa");
            // The raft's collider starts off; the finished raft is expected to turn it on.
            StoryScene.Add<BoxCollider>(builder.tratwa).enabled = false;
        });
        // The match is cloned from the scene's prefab after Start, at (0.6, 0, 0), and added by
        // hand to the scene's list of matches.
        GameObject match = UnityEngine.Object.Instantiate(scene.zapalkaPrefab, new Vector3(0.6f, 0f, 0f), Quaternion.identity);
        scene.zapalki.Add(match);

        // The first pull of the lasso hooks the match, the second draws it into the raft's slot.
        Tap(builder.button.broadCollider);
        // After one pull the match is already a child of slot 0.
        Assert.Same(builder.slots[0], match.transform.parent);
        Tap(builder.button.broadCollider);
        StoryScene.Run(() => { }, 600);

        // After the second pull and 600 runs, the match's local position inside slot 0 is zero.
        Assert.Equal(Vector3.zero, match.transform.localPosition);
        Assert.Equal(5, Manager.GetVariable(1015));
        Assert.Equal(1, Answer(10));
        Assert.True(builder.tratwa.GetComponent<Collider>().enabled);
        // kot.intClip reads 1 at the end.
        Assert.Equal(1, scene.kot.intClip);
    }

    /// <summary>A clothespin with its two-clip system, standing at the raft's placement.</summary>
    static LazienkaKlamerka Klamerka(int itemId, string name, LazienkaScene scene, Transform violett)
    {
        LazienkaKlamerka klamerka = StoryScene.Item<LazienkaKlamerka>(itemId, "Klamerka_" + name);
        StoryScene.Add<BoxCollider>(klamerka.gameObject);
        StoryScene.Add<BroadcastCollider>(klamerka.gameObject);
        StoryScene.Clips(klamerka.gameObject, 1f, "Klamerka_" + name + "_idle");
        klamerka.lazienka = scene;
        klamerka.klamerka = Make(name + "Klamerka");
        // The clothespin's own object and its klamerka child both get the idle clip; only the
        // child gets the tail clip.
        StoryScene.Clips(klamerka.klamerka, 1f, "Klamerka_" + name + "_idle", "Klamerka_" + name + "_prostuje_ogon");
        klamerka.klamerkaSystem = Make(name + "System");
        // Two 0.3 s pull clips, each also added to the system object under its own name and
        // length.
        klamerka.systemClips = new[] { StoryScene.Clip(name + "Pull0", 0.3f), StoryScene.Clip(name + "Pull1", 0.3f) };
        foreach (AnimationClip clip in klamerka.systemClips)
            StoryScene.Clips(klamerka.klamerkaSystem, clip.length, clip.name);
        klamerka.ItemTransform = Make(name + "Item", klamerka.transform).transform;
        klamerka.addint = 1;
        klamerka.violett = violett;
        // violett and placement are the same transform, the one also given to the builder.
        klamerka.placement = violett;
        return klamerka;
    }

    // ---- J39 Biblioteka ----

    [Fact]
    public void J39_BibliotekaCatchingAPeekingMoleEndsHideAndSeek()
    {
        // The mole's item id and its state variable share the number 1203.
        const int moleId = 1203;
        // The state is stored as an int, so the enum is cast. ChowaSie is the starting state and
        // JeObiad the one expected at the end.
        Manager.SetVariable(1203, (int)MolusikNPC.MolState.ChowaSie);
        MolusikNPC mole = null;
        // Cut 60 only waits; the test checks it is playing after the catch.
        CutsceneFile file = new CutsceneFile().Add(Scene(60, WaitForSeconds(5, 2f)));
        StoryScene.Start<BibliotekaScene>(Location.Biblioteka, file, s =>
        {
            Hints(s.gameUI);
            s.minigraSymbole = StoryScene.Add<BibliotekaSymbole>(Make("Symbole"));
            s.minigraSymbole.redSymbols = new GameObject[10];
            s.minigraSymbole.yellowSymbols = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                GameObject symbol = Make("Symbol" + i);
                StoryScene.Add<BoxCollider>(symbol);
                s.minigraSymbole.broadcastCollider.Add(StoryScene.Add<BroadcastCollider>(symbol));
                s.minigraSymbole.redSymbols[i] = Make("Red" + i);
                s.minigraSymbole.yellowSymbols[i] = Make("Yellow" + i);
            }
            s.minigraKsiegi = StoryScene.Add<BibliotekaKsiegi>(Make("Ksiegi"));
            MoleManager manager = s.moleManager = StoryScene.Add<MoleManager>(Make("Molusie"));
            // Three boxes, each with a shadow, a spawn and a target transform at the same index.
            manager.box = new GameObject[3];
            manager.boxShadow = new GameObject[3];
            manager.boxSpawn = new Transform[3];
            manager.boxTarget = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                manager.box[i] = Make("Klocek" + i);
                StoryScene.Add<BroadcastCollider>(manager.box[i]);
                manager.boxShadow[i] = Make("Cien" + i);
                manager.boxSpawn[i] = Make("Spawn" + i).transform;
                manager.boxTarget[i] = Make("Target" + i).transform;
            }

            GameObject spot = Make("Kryjowka");
            // The mole is made under the hiding spot, which is also given as its parentTransform.
            mole = StoryScene.Item<MolusikNPC>(moleId, "Molusik", spot.transform);
            StoryScene.Add<BoxCollider>(mole.gameObject);
            StoryScene.Add<BroadcastCollider>(mole.gameObject);
            StoryScene.Add<NPCIdleController>(mole.gameObject);
            mole.manager = manager;
            mole.parentTransform = spot.transform;
            mole.hidePositions = new[] { Make("Dziura0").transform, Make("Dziura1").transform };
            GameObject sfx = Make("MolSfx");
            mole.molSfx = StoryScene.Add<SoundPlayer>(sfx);
            mole.molSfx.audioSource = StoryScene.Add<AudioSource>(sfx);
            mole.particle = StoryScene.Add<ParticleSystem>(Make("Okruchy"));
            MolusikAgent agent = StoryScene.Add<MolusikAgent>(Make("MolusikAgent"));
            agent.mol = StoryScene.Clips(agent.gameObject, 1f, "mol_run", "mol_dinner", "Wychylanie", "Hide", "JedzenieWLocie");
            agent.npc = mole;
            manager.molAgent = new[] { agent };
            manager.molNPC = new[] { mole };
        });
        // This is the mole's BoxCollider; the test waits for its enabled flag as the sign that the
        // mole has peeked out.
        Collider body = mole.GetComponent<Collider>();

        // The mole peeks out of a random hole after 1 to 4 seconds; the player touches it then.
        Assert.True(EngineLoop.RunUntil(() => body.enabled, 400));
        Tap(mole.Colliders[0]);
        // Expression 234 still reads 0 right after the tap.
        Assert.Equal(0, Answer(234));
        StoryScene.Run(() => { }, 90);

        // Both the stored variable and the mole's molState end at JeObiad.
        Assert.Equal((int)MolusikNPC.MolState.JeObiad, Manager.GetVariable(1203));
        Assert.Equal(1, Answer(234));
        Assert.True(CutsceneManager.Instance.IsPlayingCut(60));
        Assert.Equal(MolusikNPC.MolState.JeObiad, mole.molState);
    }

    // ---- J35 Czajnik ----

    [Fact]
    public void J35_CzajnikASwingOfTheSpoonLetsTheBrewerGrabTheBottle()
    {
        // The bottle, the brewer and the eye are items 410, 411 and 412.
        const int butlaId = 410, zaparzaczId = 411, okoId = 412;
        CzajnikButla butla = null;
        CzajnikZaparzacz zaparzacz = null;
        // Root 1 is the bottle's click root and calls SwingAuto. Cut 29 calls ChangeState with 4
        // and then 1, cut 31 calls it with 0, and cut 32 makes the brewer Grab.
        CutsceneFile file = new CutsceneFile().Add(
            Root(1, "Lycha", butlaId, AdventureCutsceneMode.OnClick, Hook(butlaId, "SwingAuto")),
            Scene(29, Hook(butlaId, "ChangeState", 4), Hook(butlaId, "ChangeState", 1)),
            Scene(31, Hook(butlaId, "ChangeState", 0)),
            Scene(32, Hook(zaparzaczId, "Grab")));
        StoryScene.Start<CzajnikScene>(Location.Czajnik, file, s =>
        {
            Hints(s.gameUI);
            Cursor(s.gameUI);
            // The heroine is made under the hero's id and placed 5 units along x.
            AdventureNPC violett = StoryScene.Item<AdventureNPC>(StoryHero.Id, "Violett");
            violett.transform.position = new Vector3(5f, 0f, 0f);

            butla = StoryScene.Item<CzajnikButla>(butlaId, "Butla");
            StoryScene.Add<BoxCollider>(butla.gameObject);
            StoryScene.Add<BroadcastCollider>(butla.gameObject);
            butla.czajnik = s;
            butla.button = StoryScene.Button<ButtonBase>(Make("Lycha"));
            butla.violett = violett.gameObject;
            butla.fakeViolettAnimator = Make("FakeViolett");
            butla.spoonPlacement = Make("LychaMiejsce").transform;
            butla.maxSpoonDist = 1f;
            butla.swingClip = StoryScene.Clip("Bujanie", 1f);
            butla.violettClipSwing = StoryScene.Clip("ViolettBujanie", 1f);
            // The swing clips are added under their own names to the bottle and to the fake
            // heroine.
            StoryScene.Clips(butla.gameObject, 1f, butla.swingClip.name);
            StoryScene.Clips(butla.fakeViolettAnimator, 1f, butla.violettClipSwing.name);
            GameObject loop = Make("LoopSfx");
            butla.sfxLoop = StoryScene.Add<SoundPlayer>(loop);
            butla.sfxLoop.audioSource = StoryScene.Add<AudioSource>(loop);
            butla.mobileLychaCollider = Make("MobileLycha");
            StoryScene.Add<BoxCollider>(butla.mobileLychaCollider);

            CzajnikOko oko = StoryScene.Item<CzajnikOko>(okoId, "Oko");
            // The eye's only target is the heroine.
            oko.targets.Add(violett.transform);

            zaparzacz = StoryScene.Item<CzajnikZaparzacz>(zaparzaczId, "Zaparzacz");
            // The brewer's two bottle fields point at the same CzajnikButla, which points back at
            // the brewer.
            zaparzacz.butelka = zaparzacz.czajnikButla = butla;
            zaparzacz.oko = oko;
            zaparzacz.clipChompGrab = StoryScene.Clip("Grab", 1f);
            zaparzacz.clipChompDrop = StoryScene.Clip("Drop", 1f);
            zaparzacz.Idles = new[] { StoryScene.Clip("Idle", 1f) };
            StoryScene.Clips(zaparzacz.gameObject, 1f, "Grab", "Drop", "Idle");
            zaparzacz.matRenderQ = StoryScene.Add<MaterialRenderQueue>(zaparzacz.gameObject);
            zaparzacz.korek = Make("Korek");
            zaparzacz.szyjka = Make("Szyjka");
            butla.zaparzacz = zaparzacz;
        });
        // The bottle is put into state 3 directly before the tap, after which expression 2 holds.
        StoryScene.Run(() => butla.ChangeState("", 3));
        Assert.Equal(1, Answer(2));

        // The player taps the dropped spoon: the heroine runs to it, grabs it and swings.
        Tap(butla.Colliders[0]);
        StoryScene.Run(() => { }, 120);

        // After the tap and 120 runs, 30151 is 1, expression 25 holds, the brewer holds the bottle
        // and the bottle's collider is off.
        Assert.Equal(1, Manager.GetVariable(30151));
        Assert.Equal(1, Answer(25));
        Assert.True(zaparzacz.Holding);
        // Colliders[0] is the BroadcastCollider; GetComponent finds the BoxCollider on the same
        // object.
        Assert.False(butla.Colliders[0].GetComponent<Collider>().enabled);
    }

    // ---- J34 Poczatek ----

    [Fact]
    public void J34_PoczatekTheClipTappedIntoTheLastSocketLetsTheSwitchLightTheFire()
    {
        const int managerId = 210, switchId = 211, cageId = 212, fairyId = 213, clipId = 214;
        // The clip starts in socket 3 (30137 = 3), and 220 is set to 10.
        Manager.SetVariable(30137, 3);
        Manager.SetVariable(220, 10);
        PoczatekManager manager = null;
        SpinaczDrag drag = null;
        AdventureItem pstryczek = null;
        // Cut 32 has an Evaluate step on 30137 with 38 and calls SpinaczOnPosition("", 4) on the
        // manager. Root 1 is the switch's click root, gated by 57, and calls SwitchChange. Cut 41
        // only waits 5 s.
        CutsceneFile file = new CutsceneFile().Add(
            Scene(32, Evaluate(30137, 38), Hook(managerId, "SpinaczOnPosition", 4)),
            Root(1, "Pstryczek", switchId, AdventureCutsceneMode.OnClick, new[] { Requirements(57) }, Hook(managerId, "SwitchChange")),
            Scene(41, WaitForSeconds(2, 5f)));
        StoryScene.Start<PoczatekScene>(Location.Poczatek, file, s =>
        {
            Hints(s.gameUI);
            Cursor(s.gameUI);
            manager = s.manager = StoryScene.Item<PoczatekManager>(managerId, "PoczatekManager");
            // Four bulbs, each with its renderer, three clips and a Light at the same index.
            manager.zarowka = new GameObject[4];
            manager.zarowkaLight = new Light[4];
            for (int i = 0; i < 4; i++)
            {
                manager.zarowka[i] = Make("Zarowka" + i);
                StoryScene.Add<MeshRenderer>(manager.zarowka[i]);
                StoryScene.Clips(manager.zarowka[i], 1f, "gaszenie", "zapalanie", "mruganie");
                manager.zarowkaLight[i] = StoryScene.Add<Light>(manager.zarowka[i]);
            }
            manager.spinaczPosition = new Transform[6];
            for (int i = 0; i < 6; i++)
                manager.spinaczPosition[i] = Make("Pozycja" + (i - 1)).transform;
            // Eight spark objects and two fire objects; fire[0] is checked at the end.
            manager.sparks = Effects("Iskra", 8);
            manager.fire = Effects("Ogien", 2);
            manager.zapalki = new[] { Make("Zapalka0"), Make("Zapalka1") };
            foreach (GameObject zapalka in manager.zapalki)
                StoryScene.Add<MeshRenderer>(zapalka);
            manager.szyna = Make("Szyna");
            StoryScene.Add<OnAnimationEvent>(manager.szyna);
            GameObject particle = Make("Particle");
            StoryScene.Add<MeshRenderer>(particle);
            manager.particle = StoryScene.Add<ParticleSystem>(particle);

            FairyCage fairy = manager.fairy = s.fairy = StoryScene.Item<FairyCage>(fairyId, "Wrozka");
            fairy.fairy = Make("WrozkaModel");
            StoryScene.Clips(fairy.fairy, 1f, "WyciagnietaReka");
            // The cage is stored on both the manager and the scene, and so is the fairy.
            ViolettCage cage = manager.violett = s.violett = StoryScene.Item<ViolettCage>(cageId, "Klatka");
            StoryScene.Clips(cage.gameObject, 1f, "idle", "swipe");
            cage.violett = Make("ViolettModel");
            StoryScene.Clips(cage.violett, 2f, "PlanszaPoczatek-Idle1", "PlanszaPoczatek-Idle2", "PlanszaPoczatek-Idle3",
                "PlanszaPoczatek-BujanieLewo", "PlanszaPoczatek-BujaniePrawo", "PlanszaPoczatek-ForceMove");
            cage.blink = Make("Mrugniecie");
            cage.lookTarget = new[] { Make("LookSpinacz"), Make("LookDuch") };
            cage.headController = StoryScene.Add<NPCHeadController>(cage.violett);
            cage.fairy = fairy;
            cage.manager = manager;

            AdventureItem clip = manager.spinaczItem = StoryScene.Item<AdventureItem>(clipId, "Spinacz");
            manager.spinacz = clip.gameObject;
            StoryScene.Add<BoxCollider>(clip.gameObject);
            StoryScene.Clips(clip.gameObject, 1f, "pozycja_3_4", "pozycja_4_idle");
            drag = StoryScene.Add<SpinaczDrag>(Make("SpinaczDrag"));
            drag.broadcastCollider = StoryScene.Add<BroadcastCollider>(clip.gameObject);
            drag.spinacz = clip.gameObject;
            drag.manager = manager;
            drag.ghost = Make("Duch");
            StoryScene.Clips(drag.ghost, 0.3f, "ghostShow", "ghostHide");
            drag.spinaczSocket = new Transform[4];
            for (int i = 0; i < 4; i++)
                drag.spinaczSocket[i] = Make("Gniazdo" + (i + 1)).transform;
            drag.ghostLookAt = Make("DuchLook");
            drag.spinaczLookAt = Make("SpinaczLook");
            drag.ghostDefault = Make("DuchDefault").transform;

            pstryczek = StoryScene.Item<AdventureItem>(switchId, "Pstryczek");
            StoryScene.Add<BoxCollider>(pstryczek.gameObject);
            StoryScene.Add<BroadcastCollider>(pstryczek.gameObject);
        });

        // A tap on the clip moves it from socket 3 to socket 4; then the switch is flipped.
        Tap(drag.broadcastCollider);
        // One tap moves the clip to position 4, both in the variable and in the manager's
        // SpinaczPos.
        Assert.Equal(4, Manager.GetVariable(30137));
        Assert.Equal(4, manager.SpinaczPos);
        Tap(pstryczek.Colliders[0]);
        StoryScene.Run(() => { }, 60);

        // The switch tap then sets 30138, shows the first fire and leaves cut 41 playing.
        Assert.Equal(1, Manager.GetVariable(30138));
        Assert.True(manager.fire[0].activeSelf);
        Assert.True(CutsceneManager.Instance.IsPlayingCut(41));
        Assert.Equal(1, Answer(57));
    }

    /// <summary>Effect objects, each with its own clip, hidden until the puzzle shows them.</summary>
    static GameObject[] Effects(string name, int count)
    {
        // Each object gets its own 0.5 s default clip named after the group. Effects("Iskra", 8)
        // gives Iskra0 to Iskra7, each with a clip named Iskra.
        GameObject[] effects = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            effects[i] = Make(name + i);
            StoryScene.Add<Animation>(effects[i]).clip = StoryScene.Clip(name, 0.5f);
        }
        return effects;
    }

    // ---- J41 Zegar ----

    [Fact]
    public void J41_ZegarTurningTheHandsToSevenOpensTheClockDoorForTheCuckoo()
    {
        ClockWheel wheel;
        // The wheel comes back through out because Zegar returns the scene.
        ZegarScene zegar = Zegar(out wheel);
        BroadcastCollider face = wheel.Colliders[0];

        // The player holds the wheel and turns the minute hand five times round, anticlockwise,
        // until the hands show seven o'clock.
        StoryScene.Run(() => face.AddInputPhase(InputPhase.InputBegan, true), 20);
        for (int step = 1; step <= 60; step++)
        {
            // The bearing is measured from straight up and turns anticlockwise as it grows
            // negative. Step 1 gives -30°, a point at (-0.5, 0.87) from the centre, and step 3
            // gives (-1, 0). Sixty steps of 30° make 1800°, five turns.
            float bearing = -30f * step * Mathf.Deg2Rad;
            Vector3 point = wheel.transform.position + new Vector3(Mathf.Sin(bearing), Mathf.Cos(bearing), 0f);
            // Each point lies 1 unit from the wheel's centre and is turned into a screen point by
            // the scene's main camera, the same camera Zegar sets as the collider's sourceCamera.
            StoryScene.Run(() => face.OnDragInput(zegar.mainCamera.WorldToScreenPoint(point)));
        }
        StoryScene.Run(() => face.AddInputPhase(InputPhase.InputEnded, true), 90);

        // The hour value here is 150, unlike the -210 the click test reaches, though both free the
        // cuckoo.
        Assert.Equal(150, Manager.GetVariable(AdventureVariables.ID.WSKAZOWKA_GODZ));
        Assert.Equal(1, Manager.GetVariable(AdventureVariables.ID.GODZ_FREE));
        Assert.Equal(1, Manager.GetVariable(30255));
        Assert.Equal(1, Answer(39));
    }

    [Fact]
    public void ClickingTheClockWheelStepsThroughPresetTimesAndSevenOClockFreesTheCuckoo()
    {
        ClockWheel wheel;
        Zegar(out wheel);

        // From 5:00 each click adds a quarter of an hour: the eighth shows 7:00.
        for (int click = 1; click < 8; click++)
            Tap(wheel.Colliders[0]);
        // Seven clicks are not enough: GODZ_FREE is still 0.
        Assert.Equal(0, Manager.GetVariable(AdventureVariables.ID.GODZ_FREE));
        Tap(wheel.Colliders[0]);
        StoryScene.Run(() => { }, 90);

        // The eighth click frees the cuckoo, and the hour variable reads -210.
        Assert.Equal(-210, Manager.GetVariable(AdventureVariables.ID.WSKAZOWKA_GODZ));
        Assert.Equal(1, Manager.GetVariable(AdventureVariables.ID.GODZ_FREE));
        Assert.Equal(1, Manager.GetVariable(30255));
    }

    [Fact]
    public void TheWorkingAntsTurnWalksALockingAntToItsPassAndBack()
    {
        ClockWheel wheel;
        ZegarScene zegar = Zegar(out wheel);

        // Plays the turn clip directly; its two events both carry 1, and the test watches
        // LockingAnts[1].
        StoryScene.Run(() => zegar.WorkingAnt.GetComponent<Animation>().Play("Obrot"), 30);
        // After 30 runs ant 1 is walking to its pass. Each later block of 60 runs moves it on:
        // PASS with the pass open, then WALK_TO_LOCK, then LOCK.
        Assert.Equal(LockingAntState.WALK_TO_PASS, zegar.LockingAnts[1].AntState);
        StoryScene.Run(() => { }, 60);
        Assert.Equal(LockingAntState.PASS, zegar.LockingAnts[1].AntState);
        Assert.True(zegar.IsPassOpen(1));
        StoryScene.Run(() => { }, 60);
        Assert.Equal(LockingAntState.WALK_TO_LOCK, zegar.LockingAnts[1].AntState);
        StoryScene.Run(() => { }, 60);
        Assert.Equal(LockingAntState.LOCK, zegar.LockingAnts[1].AntState);
        // Ant 0, which the events do not name, stays in LOCK throughout.
        Assert.Equal(LockingAntState.LOCK, zegar.LockingAnts[0].AntState);
    }

    /// <summary>
    /// The clock tree with its clock (wheel, cones, door), the cuckoo, the working ant, the three
    /// locking ants, the footbridge and the hero, who is made the hero on entry.
    /// </summary>
    static ZegarScene Zegar(out ClockWheel clockWheel)
    {
        const int wheelId = 1620, cuckooId = 1621;
        ClockWheel wheel = null;
        // The only cutscene the file holds is the hero's entry root.
        CutsceneFile file = new CutsceneFile().Add(StoryHero.Enter(1));
        ZegarScene zegar = StoryScene.Start<ZegarScene>(Location.Zegar, file, s =>
        {
            Hints(s.gameUI);
            Cursor(s.gameUI);
            // The hero stands at z = 5 and the wheel at z = 10.
            s.Violett = StoryHero.Add(new Vector3(0f, 0f, 5f));
            s.KeyHints = Make("KeyHints");
            s.Footbridge = StoryScene.Clips(Make("Kladka"), 2f, FootbridgeAnimation.CLIP_RELEASE);
            StoryScene.Add<FootbridgeAnimation>(s.Footbridge.gameObject);
            s.LeftCone = Cone("SzyszkaLewa", ZegarScene.LEFT_CONE_RELEASE, ZegarScene.LEFT_CONE_MOVE);
            s.RightCone = Cone("SzyszkaPrawa", ZegarScene.RIGHT_CONE_RELEASE, ZegarScene.RIGHT_CONE_MOVE);
            s.LockingAnts = new LockingAntNPC[3];
            for (int i = 0; i < 3; i++)
            {
                // Locking ants are items 1631 to 1633 at indices 0 to 2, so LockingAnts[1] is item
                // 1632.
                LockingAntNPC ant = s.LockingAnts[i] = StoryScene.Item<LockingAntNPC>(1631 + i, "Mrowka" + i);
                StoryScene.Clips(ant.gameObject, 1f, "Lock", "Annoyed", "WalkToPass", "Pass", "WalkToLock");
                ant.Scene = s;
            }
            // The working ant's turn (clip "Obrot") sends the locking ant 1 to its pass and back.
            s.WorkingAnt = StoryScene.Item<WorkingAntNPC>(1634, "MrowkaRobotnica");
            s.WorkingAnt.Scene = s;
            // The events fire at 0.25 s and 2 s of the 3 s clip, both with intParameter 1. Unity
            // sends animation events by functionName to the components on the working ant's own
            // object.
            StoryScene.Add<Animation>(s.WorkingAnt.gameObject).AddClip(StoryScene.Clip("Obrot", 3f,
                new AnimationEvent { functionName = "OnRotationStarted", time = 0.25f, intParameter = 1 },
                new AnimationEvent { functionName = "OnRotationFinished", time = 2f, intParameter = 1 }), "Obrot");

            CuckooNPC cuckoo = s.Cuckoo = StoryScene.Item<CuckooNPC>(cuckooId, "Kukulka");
            StoryScene.Add<Animator>(cuckoo.gameObject);
            cuckoo.CuckooAnimator = StoryScene.Add<CuckooAnimator>(cuckoo.gameObject);
            cuckoo.CuckooAnimation = StoryScene.Add<CuckooAnimation>(cuckoo.gameObject);
            cuckoo.CuckooAnimation.HandledAnimation = StoryScene.Clips(cuckoo.gameObject, 1f, "ClockToBranch");
            cuckoo.WormAtBeak = Make("RobakWDziobie");
            cuckoo.Parent = s;

            Clock clock = s.Zegar = StoryScene.Add<Clock>(Make("Zegar"));
            clock.Scene = s;
            clock.Door = StoryScene.Add<DoorAnimations>(Make("Drzwiczki"));
            StoryScene.Clips(clock.Door.gameObject, 1f, "OtwieranieDzwi");
            clock.HourSound = Sound("Godzina");
            wheel = clock.Wheel = StoryScene.Item<ClockWheel>(wheelId, "Tarcza");
            // The drag test builds its points around this position.
            wheel.transform.position = new Vector3(0f, 0f, 10f);
            StoryScene.Add<BoxCollider>(wheel.gameObject);
            // Drag is set on the wheel's BroadcastCollider, the collider the drag test feeds with
            // OnDragInput.
            StoryScene.Add<BroadcastCollider>(wheel.gameObject).Drag = true;
            wheel.MinutesPointer = Make("Minutowa", wheel.transform);
            wheel.HoursPointer = Make("Godzinowa", wheel.transform);
            wheel.WheelSettingSound = Sound("Tarcza");
        });
        // Set after Start returns, from the scene's mainCamera. The wheel is handed out through
        // out because it is only assigned inside the callback.
        wheel.Colliders[0].sourceCamera = zegar.mainCamera;
        clockWheel = wheel;
        return zegar;
    }

    static ConeAnimations Cone(string name, string releaseClip, string moveClip)
    {
        GameObject go = Make(name);
        // Both clips are 1 s long, and their names come from ZegarScene's constants.
        StoryScene.Clips(go, 1f, releaseClip, moveClip);
        return StoryScene.Add<ConeAnimations>(go);
    }

    static SoundPlayer Sound(string name)
    {
        GameObject go = Make(name);
        SoundPlayer player = StoryScene.Add<SoundPlayer>(go);
        // The AudioSource is added to the same object as its SoundPlayer.
        player.audioSource = StoryScene.Add<AudioSource>(go);
        return player;
    }

    /// <summary>Biblioteka's expression 95 holds for each value of 30212 that ids 98 to 100 test: 2, 9 and 3.</summary>
    [Fact]
    public void BibliotekaExpression95HoldsWhen30212Is3()
    {
        Manager.SetVariable(30212, 3);

        // The evaluator is created for the location directly, so no scene is started; 30212 is the
        // only variable set before the evaluator runs.
        Assert.Equal(1, BaseSceneEvaluator.CreateEvaluator(Location.Biblioteka).EvaluateExpression(95));
    }

    [Fact]
    public void AClickOnTheClockWheelLeavesFixedHandsWhereTheyAre()
    {
        ClockWheel wheel;
        Zegar(out wheel);
        // The fixing flag is set after the scene starts and the hands are read after that, so the
        // test needs only that the tap changes neither value, whatever they start as.
        Manager.SetVariable(AdventureVariables.ID.WSKAZOWKA_FIKSACJA, 1);
        int hours = Manager.GetVariable(AdventureVariables.ID.WSKAZOWKA_GODZ);
        int minutes = Manager.GetVariable(AdventureVariables.ID.WSKAZOWKA_MIN);

        Tap(wheel.Colliders[0]);

        Assert.Equal(hours, Manager.GetVariable(AdventureVariables.ID.WSKAZOWKA_GODZ));
        Assert.Equal(minutes, Manager.GetVariable(AdventureVariables.ID.WSKAZOWKA_MIN));
    }
}
