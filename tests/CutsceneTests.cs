/*
 * Builds Slimaki locations from in-memory cutscene files and checks how CutsceneManager runs their
 * steps. The static helpers from CutsceneFile write roots and steps, and Slimaki starts the scene.
 * OnEnter cutscenes have already run their first steps by the time Slimaki returns, while Utility
 * ones wait for PlayCutscene. Results are read from game variables A and B through
 * AdventureManager, or from the objects a step touches. Seconds turns a duration into frames at 60
 * a second, so waits are checked just before and just after they end.
 */
using System;
using UnityEngine;
using Xunit;
using static CutsceneFile;

/// <summary>
/// J13: CutsceneManager loads the location's cutscene file and plays its steps. The Slimaki
/// evaluator answers the conditions: expression 10 is 1, 36 is 13, 16 is "30378 >= 3", 28 is
/// "30378 > 4" and 32 is "30378 + 1". Steps write their results into variables 3217 and 3218.
/// </summary>
public class CutsceneTests : EngineTest
{
    /// <summary>
    /// Counter is the variable that the evaluator's expressions read; an untouched A or B reads 0,
    /// so a 1 shows that a step ran.
    /// </summary>
    const int Counter = 30378, A = 3217, B = 3218;
    /// <summary>
    /// An empty requirement list, for groups that have no conditions.
    /// </summary>
    static readonly Action<GameBinaryWriter>[] None = new Action<GameBinaryWriter>[0];

    static AdventureManager Manager
    {
        get { return AdventureManager.Instance; }
    }

    static SlimakiScene Slimaki(CutsceneFile file, Action<SlimakiScene> setup = null)
    {
        return StoryScene.Start(Location.Slimaki, file, setup);
    }

    /// <summary>A cutscene of the scene itself, started by the game when the location is entered.</summary>
    static Action<GameBinaryWriter> OnEnter(int id, params Action<GameBinaryWriter>[] steps)
    {
        return Root(id, "Cut" + id, -1, AdventureCutsceneMode.OnEnter, steps);
    }

    /// <summary>A cutscene of the scene that only a call or another cutscene starts.</summary>
    static Action<GameBinaryWriter> Utility(int id, params Action<GameBinaryWriter>[] steps)
    {
        return Root(id, "Cut" + id, -1, AdventureCutsceneMode.Utility, steps);
    }

    /// <summary>
    /// Rounds up, so 1.5 s is 90 frames and 1 s is 60.
    /// </summary>
    static void Seconds(float seconds)
    {
        StoryScene.Run(() => { }, Mathf.CeilToInt(seconds * 60));
    }

    [Fact]
    public void J13_CutscenePlaysStepsOfALoadedFile()
    {
        // Expression 36 sets Counter to 13, and 32 then gives A = 13 + 1 = 14. The one-second wait
        // holds B at 0; after it, 28 checks 13 > 4 and writes 1.
        Slimaki(new CutsceneFile().Add(OnEnter(1,
            Evaluate(Counter, 36),
            Evaluate(A, 32),
            WaitForSeconds(10, 1f),
            Evaluate(B, 28))));

        Assert.Equal(14, Manager.GetVariable(A));
        Assert.Equal(0, Manager.GetVariable(B));
        // Right after load the cutscene is still in its wait, so the steps before the wait already
        // ran inside Slimaki.
        Assert.True(CutsceneManager.Instance.IsPlayingCut(1));

        Seconds(1.5f);

        Assert.Equal(1, Manager.GetVariable(B));
        Assert.False(CutsceneManager.Instance.IsPlaying);
    }

    [Theory]
    [InlineData(3, 1, 0)]
    [InlineData(0, 0, 1)]
    public void AnElseStepRunsOnlyWhenTheStepBeforeItDidNot(int counter, int thenRan, int elseRan)
    {
        // Group 2 runs only if expression 16 holds, and group 3 is flagged ElseCutscene. With
        // Counter 3, 3 >= 3 holds, so A becomes 1 and B stays 0; with Counter 0 the group is
        // skipped and the else group writes B.
        SlimakiScene scene = Slimaki(new CutsceneFile().Add(Utility(1,
            Group(2, CutsceneFlags.Default, new[] { Requirements(16) }, Evaluate(A, 10)),
            Group(3, CutsceneFlags.ElseCutscene, None, Evaluate(B, 10)))));
        // Set after the scene starts but before playing, so the requirement sees this value rather
        // than the one at load.
        Manager.SetVariable(Counter, counter);

        StoryScene.Run(() => scene.PlayCutscene(1));

        Assert.Equal(thenRan, Manager.GetVariable(A));
        Assert.Equal(elseRan, Manager.GetVariable(B));
    }

    [Theory]
    [InlineData(3, 1)]
    [InlineData(0, 0)]
    public void AWaitStepHoldsUntilItsStepsHaveFinishedAndItsExpressionsHold(int counter, int ranAfterTheStep)
    {
        // Timed step 5 has Default flags, so it does not hold the Wait behind it; the Wait names
        // step 5 and expression 16 and needs both.
        SlimakiScene scene = Slimaki(new CutsceneFile().Add(Utility(1,
            WaitForSeconds(5, 1f, CutsceneFlags.Default),
            Wait(new[] { 5 }, new[] { 16 }),
            Evaluate(A, 10))));
        Manager.SetVariable(Counter, counter);

        // Half a second in, step 5 has not finished, so A is still 0 whatever Counter holds.
        StoryScene.Run(() => scene.PlayCutscene(1), 30);
        Assert.Equal(0, Manager.GetVariable(A));

        // By 1.5 s step 5 is done. With Counter 3 expression 16 holds and A is set; with 0 the
        // Wait keeps holding.
        Seconds(1f);
        Assert.Equal(ranAfterTheStep, Manager.GetVariable(A));
    }

    [Theory]
    [InlineData(true, 0)]
    [InlineData(false, 1)]
    public void AQueuedCutscenePlaysOnceNothingElsePlaysAndAPlayedOneAtOnce(bool queue, int ranAtOnce)
    {
        SlimakiScene scene = Slimaki(new CutsceneFile().Add(
            Utility(1, queue ? Queue(2) : Play(2), WaitForSeconds(10, 1f)),
            Utility(2, Evaluate(A, 10))));

        StoryScene.Run(() => scene.PlayCutscene(1));
        // A played cutscene writes A in the same frame, while a queued one waits for cutscene 1's
        // one-second wait to end, so by 1.5 s A is 1 in both cases.
        Assert.Equal(ranAtOnce, Manager.GetVariable(A));

        Seconds(1.5f);
        Assert.Equal(1, Manager.GetVariable(A));
    }

    [Fact]
    public void AStopStepStopsAnotherPlayingCutscene()
    {
        SlimakiScene scene = Slimaki(new CutsceneFile().Add(
            Utility(1, WaitForSeconds(10, 1f), Evaluate(A, 10)),
            Utility(2, Stop(1))));
        // Cutscene 1 is now inside its one-second wait.
        StoryScene.Run(() => scene.PlayCutscene(1));

        // Cutscene 2's only step stops cutscene 1, so its Evaluate never runs, even after 1.5 s.
        StoryScene.Run(() => scene.PlayCutscene(2, false));
        Seconds(1.5f);

        Assert.False(CutsceneManager.Instance.IsPlayingCut(1));
        Assert.Equal(0, Manager.GetVariable(A));
    }

    [Fact]
    public void AnAbortStepEndsItsWholeCutscene()
    {
        // Expression 10 is 1, so the group runs and its Abort ends cutscene 1 before the Evaluate
        // and the wait.
        SlimakiScene scene = Slimaki(new CutsceneFile().Add(Utility(1,
            Group(2, CutsceneFlags.Default, new[] { Requirements(10) }, Abort()),
            Evaluate(A, 10),
            WaitForSeconds(10, 1f))));

        StoryScene.Run(() => scene.PlayCutscene(1));

        Assert.Equal(0, Manager.GetVariable(A));
        Assert.False(CutsceneManager.Instance.IsPlaying);
    }

    [Fact]
    public void AnInvokeStepIsReadWithItsHeaderSoTheStepsAfterItRun()
    {
        // The Invoke comes before the Evaluate; A reads 1 only if the Invoke record was consumed
        // in full, so that the next record parses as the Evaluate.
        Slimaki(new CutsceneFile().Add(OnEnter(1, Invoke(-1, 7, 2, "go"), Evaluate(A, 10))));

        Assert.Equal(1, Manager.GetVariable(A));
    }

    [Fact]
    public void AnItemMethodIsInvokedByName()
    {
        Animation animation = null;
        // The step names item 403 and method PlayNoNo; the assert shows it starting the "Nope"
        // clip on the Animation that the setup adds before the cutscene runs.
        Slimaki(new CutsceneFile().Add(OnEnter(1, InvokeMethod(403, "PlayNoNo", "", 0))), s =>
        {
            RasputinNPC npc = StoryScene.Item<RasputinNPC>(403, "Rasputin");
            animation = StoryScene.Add<Animation>(npc.gameObject);
            AddClip(animation, "Nope", 1f);
        });

        Assert.True(animation.IsPlaying("Nope"));
    }

    /// <summary>
    /// Steps are read when the location loads, when the object they name may not exist yet: such a
    /// step must still read its whole record, or every record after it is misread.
    /// </summary>
    [Theory]
    [InlineData(CutsceneType.AnimationNPC)]
    [InlineData(CutsceneType.AnimatorItem)]
    [InlineData(CutsceneType.AnimationSceneObject)]
    [InlineData(CutsceneType.ItemSample)]
    [InlineData(CutsceneType.SceneObjectSample)]
    public void AStepWhoseObjectIsMissingStillReadsItsWholeRecord(CutsceneType type)
    {
        // Each payload is written field by field in the order its step type reads it. The two
        // sample types end after their own four fields, while the others fall through to a clip
        // count of 1, one clip and a play mode.
        Action<GameBinaryWriter> payload = w =>
        {
            switch (type)
            {
                case CutsceneType.ItemSample:
                    w.Write("Nope");
                    w.Write(403);
                    w.Write((byte)ClipParameters.Start);
                    w.Write(0.5f);
                    return;
                case CutsceneType.SceneObjectSample:
                    w.Write("Nope");
                    w.Write("Missing/Object");
                    w.Write((byte)ClipParameters.Start);
                    w.Write(0.5f);
                    return;
                case CutsceneType.AnimationSceneObject:
                    w.Write("Missing/Object");
                    w.Write(true);
                    break;
                default:
                    w.Write(403);
                    break;
            }
            w.Write(1);
            Clip(w, "Nope");
            w.Write((int)SequencePlayMode.Play);
        };

        // Cutscene 1 is never played; only its reading matters. OnEnter cutscene 2 follows it in
        // the file, so A = 1 shows the stream stayed aligned past cutscene 1.
        Slimaki(new CutsceneFile().Add(
            Utility(1, Step(type, NoId, CutsceneFlags.Default, payload)),
            OnEnter(2, Evaluate(A, 10))));

        Assert.Equal(1, Manager.GetVariable(A));
    }

    /// <summary>A step whose item is missing when it starts ends at once, and the steps after it run.</summary>
    [Theory]
    [InlineData(CutsceneType.AnimationNPC)]
    [InlineData(CutsceneType.AnimatorItem)]
    [InlineData(CutsceneType.Attach)]
    [InlineData(CutsceneType.WalkLayer)]
    public void AStepWhoseItemIsMissingEndsWhenItStarts(CutsceneType type)
    {
        // No item 403 exists in this scene, but each record is still complete for its type: Attach
        // writes a second item and a name, and WalkLayer a layer name and a flag.
        Slimaki(new CutsceneFile().Add(OnEnter(1,
            Step(type, NoId, CutsceneFlags.Blocker, w =>
            {
                w.Write(403);
                if (type == CutsceneType.Attach) { w.Write(403); w.Write("Hand"); }
                else if (type == CutsceneType.WalkLayer) { w.Write("Walkable"); w.Write(true); }
                else { w.Write(1); Clip(w, "Nope"); w.Write((int)SequencePlayMode.Play); }
            }),
            Evaluate(A, 10))));

        // The step is a Blocker, so A = 1 right after load shows it ended at once instead of
        // holding.
        Assert.Equal(1, Manager.GetVariable(A));
    }

    [Fact]
    public void AWaitingAnimationStepWithNoClipsEnds()
    {
        // "Lamp" exists but the step lists zero clips; as a Blocker, it must end for the Evaluate
        // to run.
        Slimaki(new CutsceneFile().Add(OnEnter(1,
            Step(CutsceneType.AnimationSceneObject, NoId, CutsceneFlags.Blocker, w => { w.Write("Lamp"); w.Write(true); w.Write(0); w.Write((int)SequencePlayMode.Play); }),
            Evaluate(A, 10))), s => StoryScene.Make("Lamp"));

        Assert.Equal(1, Manager.GetVariable(A));
    }

    [Fact]
    public void ASetFrameStepShowsThatFrameOnTheItemsSprite()
    {
        Sprite sprite = null;
        // Asks for frame "Open" on item 403; the setup gives the item a sprite asset named Shut,
        // Open, so the frame index becomes 1.
        Slimaki(new CutsceneFile().Add(OnEnter(1,
            Step(CutsceneType.SetFrame, NoId, CutsceneFlags.Default, w => { w.Write("Open"); w.Write((byte)ObjectFindType.Item); w.Write(403); }))), s =>
        {
            sprite = StoryScene.Add<Sprite>(StoryScene.Item<AdventureItem>(403, "Skrzynia").gameObject);
            sprite.spriteAsset = ScriptableObject.CreateInstance<SpriteAsset>();
            sprite.spriteAsset.spriteNames = new[] { "Shut", "Open" };
        });

        Assert.Equal(1, sprite.frameIdx);
    }

    [Fact]
    public void AnAnimatorItemStepPlaysItsClipsOnTheItemAndWaitsForThem()
    {
        Animation animation = null;
        // Default flags, yet the cutscene stays playing while the one-second "Wave" clip runs, and
        // it has ended by 1.5 s.
        Slimaki(new CutsceneFile().Add(OnEnter(1,
            Step(CutsceneType.AnimatorItem, NoId, CutsceneFlags.Default, w =>
            {
                w.Write(403);
                w.Write(1);
                Clip(w, "Wave");
                w.Write((int)SequencePlayMode.Play);
            }))), s =>
        {
            AdventureItem item = StoryScene.Item<AdventureItem>(403, "Mucha");
            animation = StoryScene.Add<Animation>(item.gameObject);
            AddClip(animation, "Wave", 1f);
        });

        Assert.True(animation.IsPlaying("Wave"));
        Assert.True(CutsceneManager.Instance.IsPlayingCut(1));

        Seconds(1.5f);
        Assert.False(CutsceneManager.Instance.IsPlayingCut(1));
    }

    [Fact]
    public void ASetMusicStepPlaysThatMusic()
    {
        // The assert compares the playing clip's name with the name given to the step.
        SlimakiScene scene = Slimaki(new CutsceneFile().Add(OnEnter(1, SetMusic("3-18(hard)"))));

        Assert.Equal("3-18(hard)", scene.soundSystem.MusicPlayer.audioSource.clip.name);
        Assert.True(scene.soundSystem.MusicPlayer.audioSource.isPlaying);
    }

    [Fact]
    public void ASetAreaActiveStepSwitchesTheSceneAreaOfThatIndex()
    {
        // Only the area at index 1 is switched off; area 0 keeps its active state.
        SlimakiScene scene = Slimaki(new CutsceneFile().Add(OnEnter(1, SetAreaActive(1, false))), s =>
        {
            s.areas = new[] { StoryScene.Add<BaseAdventureArea>(StoryScene.Make("Area0")), StoryScene.Add<BaseAdventureArea>(StoryScene.Make("Area1")) };
        });

        Assert.True(scene.areas[0].gameObject.activeSelf);
        Assert.False(scene.areas[1].gameObject.activeSelf);
    }

    /// <summary>
    /// A click to walk (or a reaction) stops every cutscene; a stopped cutscene still sends the NPCs
    /// whose idle it stopped with autoExit back to idle.
    /// </summary>
    [Fact]
    public void StoppingEveryCutsceneSendsTheNPCsItTookOutOfIdleBackToIdle()
    {
        AdventureNPC npc = null;
        // Cutscene 1 stops the idle of the NPC with id 0 and then waits 5 s; cutscene 2 has no
        // steps.
        SlimakiScene scene = Slimaki(new CutsceneFile().Add(
            Utility(1, StopNPCIdle(false, 0, true), WaitForSeconds(10, 5f)),
            Utility(2)), s => npc = IdleNPC(0));
        // The NPC must first reach Idle for the stop to have something to take away.
        Assert.True(EngineLoop.RunUntil(() => npc.IdleState == NPCIdleState.Idle, 180));

        StoryScene.Run(() => scene.PlayCutscene(1));
        Seconds(1f);
        Assert.Equal(NPCIdleState.NoIdle, npc.IdleState);

        // Playing cutscene 2 ends cutscene 1 about a second into its five-second wait. The NPC is
        // back in Idle within 180 frames, at most 4 s in, before that wait could have run out on
        // its own.
        StoryScene.Run(() => scene.PlayCutscene(2));
        Assert.True(EngineLoop.RunUntil(() => npc.IdleState == NPCIdleState.Idle, 180));
    }

    /// <summary>An NPC whose idle controller plays "Idle1" over the base pose "Stand", starting at once.</summary>
    static AdventureNPC IdleNPC(int itemId)
    {
        // One settings entry with one idle animation of weight 1, so Idle1 is the only idle to
        // choose from.
        AdventureNPC npc = StoryScene.Item<AdventureNPC>(itemId, "NPC" + itemId);
        Animation animation = StoryScene.Add<Animation>(npc.gameObject);
        AddClip(animation, "Stand", 1f);
        AddClip(animation, "Idle1", 2f);
        NPCIdleController idle = StoryScene.Add<NPCIdleController>(npc.gameObject);
        idle._idleSettings = new[]
        {
            new NPCIdleSettings { name = "Default", baseIdle = "Stand", idleAnimations = new[] { new NPCIdleAnimation { animationName = "Idle1", weight = 1f } } },
        };
        return npc;
    }

    static void AddClip(Animation animation, string name, float length)
    {
        animation.AddClip(StoryScene.Clip(name, length), name);
    }

    /// <summary>A step released by a step that has already ended stops blocking at once.</summary>
    [Fact]
    public void AStepWhoseReleaseStepHasAlreadyEndedLetsTheNextStepsRunAtOnce()
    {
        // Step 5 ends after 0.1 s. Step 6 is a ten-second wait whose third field names step 5, and
        // A = 1 after one second shows it did not hold the cutscene for its ten seconds.
        SlimakiScene scene = Slimaki(new CutsceneFile().Add(Utility(1,
            WaitForSeconds(5, 0.1f),
            Step(CutsceneType.WaitForSeconds, 6, CutsceneFlags.Default, w => { w.Write(NoId); w.Write(NoId); w.Write(5); w.Write(NoId); w.Write(10f); }),
            Evaluate(A, 10))));

        StoryScene.Run(() => scene.PlayCutscene(1));
        Seconds(1f);

        Assert.Equal(1, Manager.GetVariable(A));
    }

    /// <summary>A waiting sound step whose sync step has already ended ends at once, without error.</summary>
    [Fact]
    public void ASoundStepWhoseSyncStepHasAlreadyEndedEndsAndTheNextStepsRun()
    {
        // The sound step's first field names step 5, which ended after 0.1 s; A = 1 after one
        // second shows the waiting sound step ended and let the Evaluate run.
        SlimakiScene scene = Slimaki(new CutsceneFile().Add(Utility(1,
            WaitForSeconds(5, 0.1f),
            Step(CutsceneType.Sound, NoId, CutsceneFlags.Blocker, w => { w.Write(5); w.Write(NoId); w.Write(NoId); w.Write(NoId); w.Write("click"); w.Write(true); w.Write(0); }),
            Evaluate(A, 10))));

        StoryScene.Run(() => scene.PlayCutscene(1));
        Seconds(1f);

        Assert.Equal(1, Manager.GetVariable(A));
    }
}
