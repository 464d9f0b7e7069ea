/*
 * Tests cutscene walking, idle animations, look-at, door triggers and talks in the Slimaki
 * location. Each test builds a CutsceneFile from step payloads written with GameBinaryWriter, and
 * starts the scene through Slimaki with a setup callback that adds the NPCs, paths, items and UI
 * the test needs. The test then drives EngineLoop frames or input and asserts on the resulting
 * state. The Walk, PlayRoot, Clip and TalkScene helpers share the constants below, so the step
 * payloads and the scene objects refer to the same ids and names.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Steps = System.Action<GameBinaryWriter>;

/// <summary>
/// J18 walking the hero and the NPCs (clicks, scripted paths, doors on the way), their idle and
/// look-at animations, and J19 talks, in the Slimaki location (its evaluator's expression 10 is 1).
/// </summary>
public class WalkTalkTests : EngineTest
{
    /// <summary>
    /// Fly is the item id the tests register for the "Mucha" item and write into step payloads.
    /// Enter and Play are the cutscene ids for the hero's entry root and for the root that the
    /// tests start with PlayCutscene(Play).
    /// </summary>
    const int Fly = 403, Enter = 1, Play = 2;

    /// <summary>
    /// Shorthand for the singleton; only the door test reads item counts and variables through it.
    /// </summary>
    static AdventureManager Manager
    {
        get { return AdventureManager.Instance; }
    }

    /// <summary>
    /// Starts the Slimaki location with the given file; the setup callback receives the scene, so
    /// tests can add NPCs, surfaces and talks to it.
    /// </summary>
    static SlimakiScene Slimaki(CutsceneFile file, Action<SlimakiScene> setup)
    {
        return StoryScene.Start(Location.Slimaki, file, setup);
    }

    /// <summary>
    /// Wraps the steps in a Utility-mode root with id Play. It passes -1 where the door root passes
    /// the hero's id.
    /// </summary>
    static Steps PlayRoot(params Steps[] steps)
    {
        return CutsceneFile.Root(Play, "Play", -1, AdventureCutsceneMode.Utility, steps);
    }

    /// <summary>A Walk step (a blocker) of the hero along the named path; target writes the rotation mode's payload.</summary>
    static Steps Walk(string path, WalkRotationMode mode, Steps target = null)
    {
        return CutsceneFile.Step(CutsceneType.Walk, CutsceneFile.NoId, CutsceneFlags.Blocker, w =>
        {
            // The fields are written in a fixed order: sync data, NPC id, rotation-mode byte,
            // optional target, two floats, path name, empty string, bool. Whatever reads this
            // payload must see the same order, so target must write its payload between the mode
            // and the floats.
            CutsceneFile.NoSync(w);
            w.Write(StoryHero.Id);
            w.Write((byte)mode);
            // With WalkRotationMode.None the ladder test passes no target, and nothing is written
            // here.
            if (target != null)
                target(w);
            w.Write(0f);
            w.Write(0f);
            w.Write(path);
            w.Write("");
            w.Write(false);
        });
    }

    [Fact]
    public void J18_ClickingTheWalkSurfaceWalksTheHeroThere()
    {
        // These are assigned inside the setup lambda, so they are captured as locals and read
        // after Slimaki returns.
        AdventureNPC hero = null;
        BroadcastCollider floor = null;
        SlimakiScene scene = Slimaki(new CutsceneFile().Add(StoryHero.Enter(Enter, 0)), s =>
        {
            // The hero starts 4 units from the origin, which is where the click lands.
            hero = StoryHero.Add(new Vector3(4f, 0f, 0f));
            GameObject floorObject = StoryScene.Make("Floor");
            StoryScene.Add<BoxCollider>(floorObject);
            floor = StoryScene.Add<BroadcastCollider>(floorObject);
            // The single surface uses the broadcast collider as its walk collider, and every other
            // collider and mesh array is empty.
            s.surfaces = new[] { new AdventureScene.WalkSurface { name = "Floor", WalkColliders = new[] { floor },
                UnderColliders = new BroadcastCollider[0], propertyMeshes = new NavigationMesh[0], wallColliders = new Collider[0] } };
        });
        // The added NPC must be the current hero, and the floor must be enabled, for the click to
        // reach it.
        Assert.Same(hero, scene.CurrentHero);
        Assert.True(floor.IsEnabled());

        // The phases are handed to the floor with no raycast, so the point TraceCollider reports
        // for the click is the origin.
        floor.SetInputType(InputType.Mouse);
        // Began followed by Ended forms a click; right after Ended the hero is already in
        // NavmeshWalk.
        floor.AddInputPhase(InputPhase.InputBegan, true);
        floor.AddInputPhase(InputPhase.InputEnded, true);
        Assert.Equal(NPCController.State.NavmeshWalk, hero.NPCController.state);

        // Allows up to 300 frames for the hero to arrive and go idle.
        Assert.True(EngineLoop.RunUntil(() => hero.NPCController.state == NPCController.State.Idle, 300));
        Assert.True(Vector3.Distance(Vector3.zero, hero.transform.position) < 0.1f);
        // The walk covers 4 units, so elapsed time must exceed 4 divided by WalkSpeed. This shows
        // the hero walked the distance rather than being moved there at once.
        Assert.True(Time.time > 4f / StoryHero.WalkSpeed);
    }

    [Fact]
    public void AnNPCPlacedTurnedKeepsItsFacingThroughItsFirstFrameWithoutError()
    {
        AdventureNPC npc = null;
        // Console output is captured so the test can search it for "is not valid" messages raised
        // while the scene starts.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            Slimaki(new CutsceneFile(), s =>
            {
                npc = StoryHero.Add(Vector3.zero);
                // A 90° yaw turns forward from +z to +x, which the assertion below checks against
                // Vector3.right.
                npc.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            });
        }
        finally
        {
            // Restoring the console happens in finally, so it is restored even if setup throws.
            // The captured text is then echoed so it still appears in the test output.
            Console.SetOut(console);
            console.Write(log.ToString());
        }

        // No message may contain "is not valid", and the facing must stay within 1° of +x.
        Assert.DoesNotContain("is not valid", log.ToString());
        Assert.True(Vector3.Angle(Vector3.right, npc.transform.forward) < 1f);
    }

    /// <summary>
    /// Runs once per rotation mode; both modes aim at a target placed at (6,0,4).
    /// </summary>
    [Theory]
    [InlineData(WalkRotationMode.ToGameObject)]
    [InlineData(WalkRotationMode.ToObject)]
    public void AWalkStepWalksTheNPCAlongItsPathAndTurnsItToTheTarget(WalkRotationMode mode)
    {
        // ToObject takes the item id Fly as its target, while ToGameObject takes the object name
        // "Chest".
        Steps walk = Walk("Path", mode, w =>
        {
            if (mode == WalkRotationMode.ToObject)
                w.Write(Fly);
            else
                w.Write("Chest");
        });
        AdventureNPC npc = null;
        SlimakiScene scene = Slimaki(new CutsceneFile().Add(PlayRoot(walk)), s =>
        {
            npc = StoryHero.Add(Vector3.zero);
            // The path's child points run from (2,0,0) to (2,0,4), so the walk should end at
            // (2,0,4).
            GameObject path = StoryScene.Make("Path");
            StoryScene.Add<ViolettNavmeshPath>(path);
            StoryScene.Make("P0", path.transform).transform.position = new Vector3(2f, 0f, 0f);
            StoryScene.Make("P1", path.transform).transform.position = new Vector3(2f, 0f, 4f);
            StoryScene.Make("Chest").transform.position = new Vector3(6f, 0f, 4f);
            // The item sits at the same spot as "Chest", so both modes expect the same final
            // facing.
            StoryScene.Item<AdventureItem>(Fly, "Mucha").transform.position = new Vector3(6f, 0f, 4f);
        });

        // After 30 frames the blocking walk must still hold the cutscene open.
        scene.PlayCutscene(Play);
        EngineLoop.Frames(30);
        Assert.True(CutsceneManager.Instance.IsPlayingCut(Play));

        // Waits up to 600 frames for the cutscene to finish.
        Assert.True(EngineLoop.RunUntil(() => !CutsceneManager.Instance.IsPlayingCut(Play), 600));
        Assert.True(Vector3.Distance(new Vector3(2f, 0f, 4f), npc.transform.position) < 0.1f);
        // From (2,0,4) the target at (6,0,4) lies along +x; the NPC must face it within 5°.
        Assert.True(Vector3.Angle(new Vector3(6f, 0f, 4f) - npc.transform.position, npc.transform.forward) < 5f);
    }

    [Fact]
    public void AWalkStepUpALadderClimbsItAsTheAnimatorPlaysTheLadderStates()
    {
        AdventureNPC npc = null;
        // Mode None, so the Walk payload carries no target.
        SlimakiScene scene = Slimaki(new CutsceneFile().Add(PlayRoot(Walk("Ladder", WalkRotationMode.None))), s =>
        {
            npc = StoryHero.Add(Vector3.zero);
            GameObject path = StoryScene.Make("Ladder");
            StoryScene.Add<ViolettNavmeshPath>(path);
            Ladder ladder = StoryScene.Add<Ladder>(path);
            // Points along +z: foot (0,0,2), entry 2.5, bottom 3. The ladder rises to top (0,3,3)
            // and exits at (0,3,3.5).
            StoryScene.Make("Foot", path.transform).transform.position = new Vector3(0f, 0f, 2f);
            ladder.entry = StoryScene.Make("Entry").transform;
            ladder.entry.position = new Vector3(0f, 0f, 2.5f);
            ladder.bottom = StoryScene.Make("Bottom").transform;
            ladder.bottom.position = new Vector3(0f, 0f, 3f);
            ladder.top = StoryScene.Make("Top").transform;
            ladder.top.position = new Vector3(0f, 3f, 3f);
            ladder.exit = StoryScene.Make("Exit").transform;
            ladder.exit.position = new Vector3(0f, 3f, 3.5f);
            ladder.NoOffMeshLink = true;
        });
        // The animator controller's ladder states; the test plays them, and their root motion, as the
        // controller answers the Ladder parameter.
        Animator animator = npc.GetComponent<Animator>();
        // stateTags maps the test animator's state names to tags; "LadderClimb" and "idle" are the
        // tags given to the Climb and Stand states.
        animator.stateTags["Climb"] = "LadderClimb";
        animator.stateTags["Stand"] = "idle";

        scene.PlayCutscene(Play);
        // Waits for the controller to switch to its Ladder state.
        Assert.True(EngineLoop.RunUntil(() => npc.NPCController.state == NPCController.State.Ladder, 120));
        // Zero root motion holds the NPC still while the controller sets the Enter ladder state.
        animator.rootVelocity = Vector3.zero;
        Assert.True(EngineLoop.RunUntil(() => animator.GetInteger("Ladder") == (int)NPCController.LadderState.Enter, 30));
        // The navmesh agent stays disabled while the NPC is on the ladder.
        Assert.False(npc.NPCController.Agent.enabled);
        // Upward root motion in the Climb state carries the NPC up until the controller sets Exit.
        animator.rootVelocity = Vector3.up;
        animator.Play("Climb");
        Assert.True(EngineLoop.RunUntil(() => animator.GetInteger("Ladder") == (int)NPCController.LadderState.Exit, 300));
        // Motion stops and Stand plays, so the controller can leave the ladder and the walk step
        // can end.
        animator.rootVelocity = Vector3.zero;
        animator.Play("Stand");

        Assert.True(EngineLoop.RunUntil(() => !CutsceneManager.Instance.IsPlayingCut(Play), 10));
        // The NPC must end near the top's height of 3, with its agent re-enabled.
        Assert.InRange(npc.transform.position.y, 2.9f, 3.1f);
        Assert.True(npc.NPCController.Agent.enabled);
    }

    [Fact]
    public void AStickPushedAtAWallWithNoFloorUnderTheProbeWalksTheHeroToTheWall()
    {
        AdventureNPC hero = null;
        // The hero stands at (4,0,0) after the Enter root with default arguments.
        Slimaki(new CutsceneFile().Add(StoryHero.Enter(Enter)), s => hero = StoryHero.Add(new Vector3(4f, 0f, 0f)));
        // Camera forward in world space is the direction a forward stick push should move the
        // hero.
        Vector3 ahead = Camera.main.transform.TransformDirection(Vector3.forward);
        GameObject wall = new GameObject("Wall");
        wall.layer = GlobalLayers.Wall;
        // The wall is added after the scene has started, 0.8 units ahead and turned to face along
        // that direction, on the Wall layer.
        wall.transform.position = hero.transform.position + ahead * 0.8f;
        wall.transform.rotation = Quaternion.LookRotation(ahead);
        wall.AddComponent<BoxCollider>();

        // Input must be enabled before the test can switch to the gamepad and set the axis.
        Assert.True(EngineLoop.RunUntil(() => Platform.InputManagerScript.IsEnabled, 300));
        Platform.InputManagerScript.SwitchToGamePad();
        // A full forward push on the vertical axis; two frames let the probe run.
        EngineLoop.SetAxis("Vertical_Win", 1f);
        EngineLoop.Frames(2);

        // The probe meets the wall within its first step, 0.3 ahead; no Path floor is under it.
        Assert.True(Vector3.Distance(new Vector3(4f, 0f, 0f) + ahead * 0.3f, hero.NPCController.Agent.destination) < 0.01f);
    }

    [Fact]
    public void AHeroPassingADoorsTriggersInOrderPlaysItsDoorCutsceneOnce()
    {
        // The hero's door cutscene puts the fly in the inventory, each time it runs.
        Steps doorRoot = CutsceneFile.Root(3, "ThroughDoor", StoryHero.Id, AdventureCutsceneMode.OnEnterArea,
            CutsceneFile.Step(CutsceneType.InventorySet, CutsceneFile.NoId, CutsceneFlags.Default, w => { w.Write(Fly); w.Write("c0"); w.Write(10); }));
        AdventureNPC hero = null;
        DoorTriggerReceiver outer = null, inner = null;
        // The file holds the hero's Enter root together with the door root.
        Slimaki(new CutsceneFile().Add(StoryHero.Enter(Enter), doorRoot), s =>
        {
            hero = StoryHero.Add(Vector3.zero);
            GameObject doorObject = StoryScene.Make("Door");
            Door door = StoryScene.Add<Door>(doorObject);
            // Both receivers sit under the door object and point back to the same Door.
            outer = StoryScene.Add<DoorTriggerReceiver>(StoryScene.Make("Outer", doorObject.transform));
            inner = StoryScene.Add<DoorTriggerReceiver>(StoryScene.Make("Inner", doorObject.transform));
            outer.door = inner.door = door;
            door.receivers = new[] { outer, inner };
            // One trigger list for the "Player" tag covers the outer and inner receivers, with
            // ItemName "Var202" and value 1. The test later reads variable 202 as 1.
            door.triggers = new[] { new TriggerList { tag = "Player", entities = new[] { outer, inner }, ItemName = "Var202", value = 1 } };
        });

        // The physics engine tells each trigger the hero's collider entered it.
        Collider heroCollider = hero.GetComponent<Collider>();
        StoryScene.Run(() =>
        {
            // Inner entered before outer is the wrong order, so the door must not fire yet.
            inner.SendMessage("OnTriggerEnter", heroCollider);
            outer.SendMessage("OnTriggerEnter", heroCollider);
        });
        // The fly's count is still -1, showing the door cutscene has not run.
        Assert.Equal(-1, Manager.GetUIItemCount(Fly));
        // A second inner entry follows the outer one and completes the outer-then-inner order.
        StoryScene.Run(() => inner.SendMessage("OnTriggerEnter", heroCollider));

        // The variable is set, and the fly count is 1 after this single passage.
        Assert.Equal(1, Manager.GetVariable(202));
        Assert.Equal(1, Manager.GetUIItemCount(Fly));
    }

    static AnimationClip Clip(Animation animation, string name, float length)
    {
        // Makes a clip of the given length, registers it on the Animation under the same name, and
        // returns it so callers can also assign it elsewhere.
        AnimationClip clip = StoryScene.Clip(name, length);
        animation.AddClip(clip, name);
        return clip;
    }

    [Fact]
    public void AnNPCPlaysItsIdleSchemeOverItsBaseIdleUntilAStepStopsIt()
    {
        // A StopNPCIdle step that targets the hero's NPC by StoryHero.Id.
        Steps stopIdle = CutsceneFile.Step(CutsceneType.StopNPCIdle, CutsceneFile.NoId, CutsceneFlags.Default, w =>
        {
            CutsceneFile.NoSync(w);
            w.Write(false);
            w.Write(1);
            w.Write(StoryHero.Id);
            w.Write(false);
            w.Write("");
        });
        AdventureNPC npc = null;
        Animation animation = null;
        SlimakiScene scene = Slimaki(new CutsceneFile().Add(PlayRoot(stopIdle)), s =>
        {
            npc = StoryHero.Add(Vector3.zero);
            animation = StoryScene.Add<Animation>(npc.gameObject);
            Clip(animation, "stand", 2f);
            Clip(animation, "scratch", 0.5f);
            NPCIdleController idle = StoryScene.Add<NPCIdleController>(npc.gameObject);
            // Weight 1 makes scratch the only choice; it lasts exactly 0.5 s, with a fixed 1 s
            // pause between plays.
            NPCIdleAnimation scratch = new NPCIdleAnimation { animationName = "scratch", weight = 1f, minLength = 0.5f, maxLength = 0.5f, minPause = 1f, maxPause = 1f, wrapMode = WrapMode.Once };
            // One scheme, "calm", with "stand" as its base idle.
            idle._idleSettings = new[] { new NPCIdleSettings { name = "calm", baseIdle = "stand", idleAnimations = new[] { scratch } } };
        });

        // Scratch must start within 120 frames while stand keeps playing beneath it.
        Assert.True(EngineLoop.RunUntil(() => animation.IsPlaying("scratch"), 120));
        Assert.True(animation.IsPlaying("stand"));

        // After the step runs, the idle state is NoIdle and scratch stops, while stand remains.
        scene.PlayCutscene(Play);
        EngineLoop.Frames(60);

        Assert.Equal(NPCIdleState.NoIdle, npc.IdleState);
        Assert.False(animation.IsPlaying("scratch"));
        Assert.True(animation.IsPlaying("stand"));
    }

    [Fact]
    public void SwitchingToAnIdleSchemeWithNoIdleAnimationsKeepsTheBaseIdle()
    {
        AdventureNPC npc = null;
        Animation animation = null;
        Slimaki(new CutsceneFile(), s =>
        {
            npc = StoryHero.Add(Vector3.zero);
            animation = StoryScene.Add<Animation>(npc.gameObject);
            Clip(animation, "stand", 2f);
            Clip(animation, "scratch", 0.5f);
            NPCIdleController idle = StoryScene.Add<NPCIdleController>(npc.gameObject);
            // This scratch sets no pause values.
            NPCIdleAnimation scratch = new NPCIdleAnimation { animationName = "scratch", weight = 1f, minLength = 0.5f, maxLength = 0.5f, wrapMode = WrapMode.Once };
            // The second scheme, "still", has the same base idle and no idle animations.
            idle._idleSettings = new[] { new NPCIdleSettings { name = "calm", baseIdle = "stand", idleAnimations = new[] { scratch } },
                new NPCIdleSettings { name = "still", baseIdle = "stand", idleAnimations = new NPCIdleAnimation[0] } };
        });
        Assert.True(EngineLoop.RunUntil(() => animation.IsPlaying("scratch"), 120));

        // Switches to "still" through StoryScene.Run; the running scratch must stop while stand
        // keeps playing.
        StoryScene.Run(() => npc.StartIdle("still"), 60);

        Assert.False(animation.IsPlaying("scratch"));
        Assert.True(animation.IsPlaying("stand"));
    }

    [Fact]
    public void ALookAtStepTurnsTheNPCsHeadToTheItem()
    {
        // A LookAtItem step that targets the hero's NPC and the item Fly.
        Steps lookAt = CutsceneFile.Step(CutsceneType.LookAtItem, CutsceneFile.NoId, CutsceneFlags.Default, w =>
        {
            w.Write(StoryHero.Id);
            w.Write(Fly);
            w.Write(false);
        });
        Transform head = null;
        SlimakiScene scene = Slimaki(new CutsceneFile().Add(PlayRoot(lookAt)), s =>
        {
            AdventureNPC npc = StoryHero.Add(Vector3.zero);
            // The neck is 1 unit up and the head 0.3 above it, so the head sits at (0,1.3,0),
            // level with the fly at (3,1.3,0).
            Transform neck = StoryScene.Make("Neck", npc.transform).transform;
            neck.localPosition = new Vector3(0f, 1f, 0f);
            head = StoryScene.Make("Head", neck).transform;
            head.localPosition = new Vector3(0f, 0.3f, 0f);
            NPCHeadController look = StoryScene.Add<NPCHeadController>(npc.gameObject);
            // A single bending segment spans neck to head; overrideAnimation is set on the
            // controller.
            look.segments = new[] { new BendingSegment { firstTransform = neck, lastTransform = head } };
            look.overrideAnimation = true;
            // Assigning LookAtCtrl links this head controller to the NPC the step targets.
            npc.LookAtCtrl = look;
            StoryScene.Item<AdventureItem>(Fly, "Mucha").transform.position = new Vector3(3f, 1.3f, 0f);
        });
        // toFly is (3,0,0), which is 90° from the head's starting forward of +z.
        Vector3 toFly = new Vector3(3f, 1.3f, 0f) - head.position;

        scene.PlayCutscene(Play);
        // Gives the bending 180 frames to settle before the angle is checked.
        EngineLoop.Frames(180);

        // The inspector's bending follows 0.6 of the 90° to the fly but lags it by 30° at most.
        Assert.InRange(Vector3.Angle(head.forward, toFly), 28f, 32f);
    }

    /// <summary>
    /// A talk as the scene holds it: the speaker's AdventureTalk (talk 0) with its talk animation,
    /// and the game UI's speech cloud with its ease-in and ease-out clips (0.3 s each, played at
    /// 1.5 times speed). The voice, "click", is 2 s long.
    /// </summary>
    static SlimakiScene TalkScene(out AdventureTalk talk, out TalkCloud cloud)
    {
        // A Talk step whose payload is 0, true and the voice name "click"; the 0 matches index 0
        // of s.talks.
        Steps talkStep = CutsceneFile.Step(CutsceneType.Talk, CutsceneFile.NoId, CutsceneFlags.Default, w =>
        {
            w.Write(0);
            w.Write(true);
            w.Write("click");
        });
        // The loaded clip's length is set to 2 s before the scene starts, so the talk's duration
        // is known.
        Resources.Load<AudioClip>("Sounds/SFX/click").length = 2f;
        AdventureTalk speaker = null;
        TalkCloud speechCloud = null;
        SlimakiScene scene = Slimaki(new CutsceneFile().Add(PlayRoot(talkStep)), s =>
        {
            GameObject go = StoryScene.Make("Talk");
            speaker = StoryScene.Add<AdventureTalk>(go);
            speaker.socket = StoryScene.Make("Head");
            speaker.cloudScale = 0.2f;
            speaker.talkAnimation = StoryScene.Add<Animation>(StoryScene.Make("TalkAnimation", go.transform));
            speaker.talkAnimation.clip = Clip(speaker.talkAnimation, "talk", 1f);
            // The speaker is element 0 of the scene's talks.
            s.talks = new[] { speaker };

            // The cloud lives under the game UI and is assigned to gameUI.talkCloud below.
            speechCloud = StoryScene.Add<TalkCloud>(StoryScene.Make("TalkCloud", s.gameUI.transform));
            speechCloud.cloudAnimation = StoryScene.Add<Animation>(StoryScene.Make("Cloud", speechCloud.transform));
            // Clip order is easeIn first, then easeOut.
            speechCloud.animationClip = new[] { Clip(speechCloud.cloudAnimation, "easeIn", 0.3f), Clip(speechCloud.cloudAnimation, "easeOut", 0.3f) };
            GameObject outline = StoryScene.Make("Outline", speechCloud.cloudAnimation.transform);
            StoryScene.Add<MeshRenderer>(outline);
            StoryScene.Add<Animation>(outline);
            speechCloud.cloudKontur = outline;
            // Four balls, each with its own Animation, and four pointers, all parented under the
            // cloud's animation object.
            speechCloud.balls = new GameObject[4];
            speechCloud.dzyndzle = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                speechCloud.balls[i] = StoryScene.Make("Ball" + i, speechCloud.cloudAnimation.transform);
                StoryScene.Add<Animation>(speechCloud.balls[i]);
                speechCloud.dzyndzle[i] = StoryScene.Make("Pointer" + i, speechCloud.cloudAnimation.transform);
            }
            s.gameUI.talkCloud = speechCloud;
        });
        // The out parameters are assigned only after Slimaki returns, because a C# lambda cannot
        // capture out parameters.
        talk = speaker;
        cloud = speechCloud;
        return scene;
    }

    [Fact]
    public void J19_TalkShowsASpeechCloudAndWaitsForTheVoice()
    {
        AdventureTalk talk;
        TalkCloud cloud;
        SlimakiScene scene = TalkScene(out talk, out cloud);
        // The start time is taken before play, so the measured span covers the whole talk.
        float start = Time.time;

        scene.PlayCutscene(Play);
        // After 60 frames the cloud is shown, the talk state is Talk, and the talk animation is
        // active.
        EngineLoop.Frames(60);
        Assert.True(cloud.cloudAnimation.gameObject.activeSelf);
        Assert.Equal(AdventureTalk.TalkState.Talk, talk.State);
        Assert.True(talk.talkAnimation.gameObject.activeSelf);

        Assert.True(EngineLoop.RunUntil(() => !CutsceneManager.Instance.IsPlayingCut(Play), 300));
        // The 2 s voice sets the lower bound. The extra 0.5 s leaves room for the ease-out, which
        // takes 0.2 s (0.3 s played at 1.5 times speed).
        Assert.InRange(Time.time - start, 2f, 2.5f);
        Assert.False(talk.IsPlaying);
        Assert.False(cloud.cloudAnimation.gameObject.activeSelf);
    }

    [Fact]
    public void AClickDuringATalkEndsItBeforeTheVoice()
    {
        AdventureTalk talk;
        TalkCloud cloud;
        SlimakiScene scene = TalkScene(out talk, out cloud);
        scene.PlayCutscene(Play);
        // 30 frames in, the 2 s voice is still playing.
        EngineLoop.Frames(30);

        // The button is pressed for one frame and then released; the cutscene must already have
        // stopped after that single frame.
        EngineLoop.SetMouseButton(0, true);
        EngineLoop.Frame();
        EngineLoop.SetMouseButton(0, false);
        Assert.False(CutsceneManager.Instance.IsPlayingCut(Play));

        // The talk stops within 30 frames, and its cloud is hidden.
        Assert.True(EngineLoop.RunUntil(() => !talk.IsPlaying, 30));
        Assert.False(cloud.cloudAnimation.gameObject.activeSelf);
    }
}
