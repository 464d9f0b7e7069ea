/*
 * Drives one scene item of the Slimaki scene through clicks, swipes and inventory use. Start
 * builds a cutscene file (a pick-up on click, a removal on use, and Violett's two reactions),
 * starts the scene with it, and gives the fly item a BroadcastCollider. Tests then feed input
 * phases or drags to that collider and read inventory counts, variable 3217 and which cutscene is
 * playing. The constructor and Dispose both set ViolettPlayerPrefs.NoSwipe to false. One theory
 * changes this shared setting, and without the reset it would carry into later tests.
 */
using System;
using UnityEngine;
using Xunit;
using Steps = System.Action<GameBinaryWriter>;

/// <summary>
/// J16 clicking, touching and swiping a scene item, and J17 using an inventory item on it, in the
/// Slimaki location: its evaluator's expression 10 is 1, 7 is "Var3217 == 11", 2 is false on a
/// new game, and 85 is "the inventory item used is 3043".
/// </summary>
public class ItemTests : EngineTest, IDisposable
{
    /// <summary>
    /// Fly is the scene item under test and Held is the inventory item that expression 85 accepts.
    /// Other is an inventory item that no cutscene in the file takes.
    /// </summary>
    const int Fly = 403, Held = 3043, Other = 3042;
    /// <summary>
    /// These are the root ids in the file Start builds. Hmm and NoNo are registered under Violett's
    /// reaction names, and the tests look them up by id with IsPlayingCut.
    /// </summary>
    const int PickUp = 1, Use = 2, Hmm = 90, NoNo = 91;

    SlimakiScene scene;
    /// <summary>
    /// Built in Start. Collider reads its first collider, so Collider is only usable after Start.
    /// </summary>
    AdventureItem fly;

    public ItemTests()
    {
        ViolettPlayerPrefs.NoSwipe = false;
    }

    void IDisposable.Dispose()
    {
        // Runs the inherited engine cleanup before resetting the shared swipe setting.
        Dispose();
        ViolettPlayerPrefs.NoSwipe = false;
    }

    static AdventureManager Manager
    {
        get { return AdventureManager.Instance; }
    }

    BroadcastCollider Collider
    {
        // Tests feed input to this collider directly, so every input path in this class goes
        // through fly's first collider.
        get { return fly.Colliders[0]; }
    }

    /// <summary>
    /// The fly on its own collider: clicking it picks it up (puts it in the inventory) when the
    /// given expressions hold, and using item 3043 on it takes one 3043 from the inventory. The file
    /// also holds Violett's two reactions, each lasting a second. The scene holds no hint manager,
    /// so the item's use and input hints are off.
    /// </summary>
    void Start(GestureType gesture, int[] pickUpRequirements, Action<AdventureItem> setup = null)
    {
        // Only a non-empty list becomes a Requirements step, so an empty array leaves the pick-up
        // unconditional. For example, new[] { 2 } makes pick-up need expression 2, which is false
        // on a new game.
        Steps[] requirements = pickUpRequirements.Length == 0 ? new Steps[0] : new[] { CutsceneFile.Requirements(pickUpRequirements) };
        // InventorySet gets the fly id, c0 and 10. InventoryRemove gets a count of 1 and the Held
        // id, which J17 sees as Held going from 2 to 1.
        CutsceneFile file = new CutsceneFile().Add(
            CutsceneFile.Root(PickUp, "PickUp", Fly, AdventureCutsceneMode.OnClick, requirements,
                CutsceneFile.Step(CutsceneType.InventorySet, CutsceneFile.NoId, CutsceneFlags.Default, w => { w.Write(Fly); w.Write("c0"); w.Write(10); })),
            CutsceneFile.Root(Use, "UseBottle", Fly, AdventureCutsceneMode.OnUse, new[] { CutsceneFile.Requirements(85) },
                CutsceneFile.Step(CutsceneType.InventoryRemove, CutsceneFile.NoId, CutsceneFlags.Default, w => { w.Write(1); w.Write(Held); })),
            CutsceneFile.Root(Hmm, AdventureScene.VIOLETT_HMM, -1, AdventureCutsceneMode.Utility, CutsceneFile.WaitForSeconds(CutsceneFile.NoId, 1f)),
            CutsceneFile.Root(NoNo, AdventureScene.VIOLETT_NONO, -1, AdventureCutsceneMode.Utility, CutsceneFile.WaitForSeconds(CutsceneFile.NoId, 1f)));
        scene = StoryScene.Start<SlimakiScene>(Location.Slimaki, file, s =>
        {
            // Assigned here, before the caller's setup runs, because StartSwipeItem's setup reads
            // scene.gameUI.cam while Start has not yet returned.
            scene = s;
            fly = StoryScene.Item<AdventureItem>(Fly, "Mucha");
            fly.transform.position = new Vector3(0f, 0f, 10f);
            StoryScene.Add<BoxCollider>(fly.gameObject);
            StoryScene.Add<BroadcastCollider>(fly.gameObject);
            fly.gestureType = gesture;
            fly.allowUseHint = false;
            fly.allowInputHint = false;
            // The caller's setup runs last, so its changes (forceNoNo, swipe angles, reaction
            // flags) override the defaults set above.
            if (setup != null)
                setup(fly);
        });
    }

    /// <summary>A press and release on the collider, as TraceCollider gives them.</summary>
    static void Click(BroadcastCollider collider)
    {
        collider.SetInputType(InputType.Mouse);
        collider.AddInputPhase(InputPhase.InputBegan, true);
        collider.AddInputPhase(InputPhase.InputEnded, true);
    }

    [Fact]
    public void J16_ClickingAnItemPlaysItsCutscene()
    {
        Start(GestureType.TouchUp, new int[0]);

        Collider.SetInputType(InputType.Mouse);
        Collider.AddInputPhase(InputPhase.InputBegan, true);
        // Between press and release nothing is picked up yet: the count stays -1, the same value
        // the failing cases below assert for an item never added.
        Assert.Equal(-1, Manager.GetUIItemCount(Fly));
        Collider.AddInputPhase(InputPhase.InputEnded, true);

        // After the release InventorySet has run, the fly is counted once, and neither reaction
        // plays.
        Assert.Equal(1, Manager.GetUIItemCount(Fly));
        Assert.False(scene.IsPlayingHmmOrNoNoCutscene);
    }

    /// <summary>
    /// Both rows refuse the pick-up. In the first, TouchUp needs expression 2, which is false. In
    /// the second, TouchDown's expression 10 holds, but forceNoNo still yields the NoNo reaction.
    /// </summary>
    [Theory]
    [InlineData(GestureType.TouchUp, 2, false)]
    [InlineData(GestureType.TouchDown, 10, true)]
    public void AClickThatPlaysNoCutsceneGetsViolettsNoNo(GestureType gesture, int requirement, bool forceNoNo)
    {
        Start(gesture, new[] { requirement }, f => f.forceNoNo = forceNoNo);

        StoryScene.Run(() => Click(Collider));

        Assert.Equal(-1, Manager.GetUIItemCount(Fly));
        Assert.True(CutsceneManager.Instance.IsPlayingCut(NoNo));
    }

    /// <summary>Angle 0: a drag to the right (80°–100° from up) sets Var3217 to 11; a missed swipe sets it to 3.</summary>
    void StartSwipeItem()
    {
        // Requirement 7 is Var3217 == 11, so PickUp plays only once a swipe has set the variable
        // through angle 0.
        Start(GestureType.Swipe, new[] { 7 }, f =>
        {
            f.AddAngle("right");
            f.angleData[0].variable = "Var3217";
            f.angleData[0].varValue = 11;
            f.angleData[0].minAngle = 80f;
            f.angleData[0].maxAngle = 100f;
            f.AddAngle("left");
            f.angleData[1].variable = "Var3217";
            f.angleData[1].varValue = 4;
            f.angleData[1].minAngle = 260f;
            f.angleData[1].maxAngle = 280f;
            // A swipe inside neither range sets Var3217 to the fail value 3, because canSwipeFail
            // is on.
            f.canSwipeFail = true;
            f.swipeFailvariable = "Var3217";
            f.swipeFailvarValue = 3;
            // A cursor is built because the swipe test asserts afterwards that
            // CursorScript.Instance is not locked.
            GameObject cursor = StoryScene.Make("Cursor");
            StoryScene.Add<MeshRenderer>(cursor);
            StoryScene.Add<Sprite>(cursor);
            StoryScene.Add<CursorScript>(cursor).cam = scene.gameUI.cam;
        });
        // Set after Start, because Collider reads fly, which exists only once Start has built it.
        Collider.sourceCamera = scene.mainCamera;
    }

    /// <summary>
    /// In row one the drag goes from (640,360) to (1000,362): dx 360 and dy 2 give about 90° from
    /// up, inside 80°–100°. Var3217 becomes 11, requirement 7 holds and the fly is picked. In row
    /// two the drag ends at (640,362): about 0° from up, in neither range. Var3217 becomes 3, the
    /// pick-up is refused and Hmm plays.
    /// </summary>
    [Theory]
    [InlineData(1000f, 11, 1, false)]
    [InlineData(640f, 3, -1, true)]
    public void ASwipeAlongTheItemsAnglePlaysItsCutsceneAndAMissedOneGetsViolettsHmm(float endX, int variable, int picked, bool hmm)
    {
        StartSwipeItem();

        StoryScene.Run(() =>
        {
            Collider.SetInputType(InputType.Mouse);
            Collider.AddInputPhase(InputPhase.InputBegan, true);
            Collider.OnDragInput(new Vector3(640f, 360f, 0f));
            Collider.OnDragInput(new Vector3(endX, 362f, 0f));
            Collider.AddInputPhase(InputPhase.InputEnded, true);
        });

        Assert.Equal(variable, Manager.GetVariable(3217));
        Assert.Equal(picked, Manager.GetUIItemCount(Fly));
        Assert.Equal(hmm, CutsceneManager.Instance.IsPlayingCut(Hmm));
        Assert.False(CursorScript.Instance.IsLocked);
    }

    /// <summary>
    /// In both rows the index that ends up applied is 0, whose value is 11. With NoSwipe off that
    /// is the swipe index; with NoSwipe on it is the default index. So the call returns PickUp and
    /// sets Var3217 to 11 either way.
    /// </summary>
    [Theory]
    [InlineData(false, 0, 1)]
    [InlineData(true, 1, 0)]
    public void ASwipePlayedForThePlayerSetsItsAngleVariableAndReportsTheCutscene(bool noSwipe, int swipeIndex, int defaultIndex)
    {
        StartSwipeItem();
        // Set after StartSwipeItem; Dispose puts it back.
        ViolettPlayerPrefs.NoSwipe = noSwipe;

        Assert.Equal(PickUp, fly.PlaySwipeSuccess(swipeIndex, defaultIndex));

        Assert.Equal(11, Manager.GetVariable(3217));
        Assert.Equal(1, Manager.GetUIItemCount(Fly));
    }

    [Fact]
    public void J17_UsingAnInventoryItemOnASceneObjectPlaysItsUseCutscene()
    {
        Start(GestureType.TouchUp, new int[0]);
        // Two Held items, so the use cutscene's removal of one leaves 1.
        scene.InventorySet(Held, "c0", 2);

        // UseItem returns true because Held satisfies expression 85. The removal shows only after
        // the next frame runs.
        Assert.True(scene.UseItem(Collider, Held));
        EngineLoop.Frame();

        Assert.Equal(Held, Manager.InventoryItem);
        Assert.Equal(1, Manager.GetUIItemCount(Held));
    }

    [Theory]
    [InlineData(Held, true, true)]
    [InlineData(Other, true, true)]
    [InlineData(Other, false, false)]
    public void AHeldItemOverAnObjectGlowsWhenItWouldBeUsedOrGetAReactionAndPlaysNothing(int itemId, bool reactions, bool usable)
    {
        // One line sets both reaction flags. Held is usable through expression 85, and Other
        // counts as usable only while a reaction is allowed. CanUseItem itself consumes and plays
        // nothing.
        Start(GestureType.TouchUp, new int[0], f => f.allowViolettUseWithHmmCutscene = f.allowViolettNoNoCutscene = reactions);
        scene.InventorySet(Held, "c0", 2);

        Assert.Equal(usable, scene.CanUseItem(Collider, itemId));
        EngineLoop.Frame();

        Assert.Equal(2, Manager.GetUIItemCount(Held));
        Assert.False(CutsceneManager.Instance.IsPlaying);
    }

    /// <summary>
    /// When Other is used on the fly, it gets Hmm if allowViolettUseWithHmmCutscene is set and NoNo
    /// otherwise. Used with a null collider, meaning on no object, it gets NoNo even with the Hmm
    /// flag set.
    /// </summary>
    [Theory]
    [InlineData(true, true, Hmm)]
    [InlineData(true, false, NoNo)]
    [InlineData(false, true, NoNo)]
    public void AnItemUsedWhereNoCutsceneTakesItGetsViolettsReaction(bool onObject, bool useWithHmm, int reaction)
    {
        Start(GestureType.TouchUp, new int[0], f => f.allowViolettUseWithHmmCutscene = useWithHmm);
        scene.InventorySet(Held, "c0", 2);

        // Returns false because no cutscene takes Other; the reaction plays instead, and Held
        // stays at 2.
        Assert.False(scene.UseItem(onObject ? Collider : null, Other));
        EngineLoop.Frame();

        Assert.True(CutsceneManager.Instance.IsPlayingCut(reaction));
        Assert.Equal(2, Manager.GetUIItemCount(Held));
    }
}
