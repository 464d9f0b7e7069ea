/*
 * Checks story conditions two ways: each location's evaluator computing numbered expressions from
 * AdventureManager variables, and RequirementsEvaluator comparing variables with values and
 * joining the results left to right with And/Or. Conditions are built with Operation and run
 * through Evaluator, which lets one frame pass first. The gamepad zone test wires a
 * RequirementsEvaluator to a GamepadHintAreaDetector and reads the hint manager before and after
 * the variable changes.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// J14: each location's evaluator answers the story conditions from the game state.
/// J15: RequirementsEvaluator checks a list of variable conditions for the detectors that hold it.
/// </summary>
public class EvaluatorTests : EngineTest
{
    /// <summary>
    /// The id of the variable that the conditions below find under the name "Var30378"; tests
    /// change it through SetVariable.
    /// </summary>
    const int Counter = 30378;

    static AdventureManager Manager
    {
        get { return AdventureManager.Instance; }
    }

    [Fact]
    public void J14_EveryLocationGetsItsEvaluatorWhichAnswersFromTheGameState()
    {
        // The loop steps through the enum by value from Poczatek to Samolot, so every value in
        // that range must be a location with an evaluator type named after it.
        for (Location location = Location.Poczatek; location <= Location.Samolot; location++)
            Assert.Equal(location + "Evaluator", BaseSceneEvaluator.CreateEvaluator(location).GetType().Name);

        SlimakiScene scene = StoryScene.Start<SlimakiScene>(Location.Slimaki, new CutsceneFile());
        // Four is the edge value: expression 32 gives 4 + 1 = 5 and expression 28 gives 0, since 4
        // > 4 is false.
        Manager.SetVariable(Counter, 4);

        // Slimaki's expression 32 is the counter plus one, 28 is "counter > 4".
        Assert.Equal(5, scene.sceneEvaluator.EvaluateExpression(32));
        Assert.Equal(0, scene.sceneEvaluator.EvaluateExpression(28));
    }

    [Theory]
    [InlineData(Location.Menu)]
    [InlineData(Location.Movie)]
    public void APlaceThatIsNoStoryLocationHasNoEvaluator(Location location)
    {
        Assert.Null(BaseSceneEvaluator.CreateEvaluator(location));
    }

    [Fact]
    public void J15_AGamepadHintZoneOffersItsItemOnlyWhileItsRequirementsHold()
    {
        GamepadHintAreaDetector zone = null;
        SlimakiScene scene = StoryScene.Start<SlimakiScene>(Location.Slimaki, new CutsceneFile(), s =>
        {
            HintManager(s.gameUI);
            AdventureItem item = StoryScene.Item<AdventureItem>(403, "Mucha");
            StoryScene.Add<BoxCollider>(item.gameObject);
            StoryScene.Add<BroadcastCollider>(item.gameObject);
            GameObject go = StoryScene.Make("HintZone");
            // With id -1 the variable is found by its name; the zone's condition needs the counter
            // at 2 or more.
            StoryScene.Add<RequirementsEvaluator>(go).operations = new[] { Operation("Var30378", -1, RequirementRationalOperator.GreaterOrEqual, 2) };
            zone = StoryScene.Add<GamepadHintAreaDetector>(go);
            zone.item = item;
        });
        GameObject hero = new GameObject("Violett");
        hero.tag = "Player";
        Collider heroCollider = hero.AddComponent<BoxCollider>();
        Platform.InputManagerScript.SwitchToGamePad();

        // SendMessage calls the zone's trigger handler directly, without a physics step; the
        // counter has not been set yet, so the condition fails and no hint appears.
        zone.SendMessage("OnTriggerStay", heroCollider);
        Assert.False(scene.gameUI.hintManager.HasHint(AdventureItemHintType.GamePadShortcut));

        // Two meets GreaterOrEqual 2, so the same trigger call now makes the hint manager show the
        // gamepad shortcut.
        Manager.SetVariable(Counter, 2);
        zone.SendMessage("OnTriggerStay", heroCollider);
        Assert.True(scene.gameUI.hintManager.HasHint(AdventureItemHintType.GamePadShortcut));
    }

    /// <summary>
    /// With the counter at 3 each row traces one comparison: 3 == 3 true, 3 != 3 false, 3 &gt; 3
    /// false, 3 &gt;= 3 true, 3 &lt; 4 true, 3 &lt;= 2 false.
    /// </summary>
    [Theory]
    [InlineData(RequirementRationalOperator.Equal, 3, true)]
    [InlineData(RequirementRationalOperator.NotEqual, 3, false)]
    [InlineData(RequirementRationalOperator.Greater, 3, false)]
    [InlineData(RequirementRationalOperator.GreaterOrEqual, 3, true)]
    [InlineData(RequirementRationalOperator.Less, 4, true)]
    [InlineData(RequirementRationalOperator.LessOrEqual, 2, false)]
    public void AConditionComparesTheVariableWithItsValue(RequirementRationalOperator operation, int value, bool expected)
    {
        RequirementsEvaluator evaluator = Evaluator(new RequirementBoolOperator[0], Operation("Var30378", -1, operation, value));
        Manager.SetVariable(Counter, 3);

        Assert.Equal(expected, evaluator.CheckRequirements());
    }

    /// <summary>"a or b and c" is read left to right as (a || b) &amp;&amp; c: with a true and c false it fails.</summary>
    [Fact]
    public void ConditionsAreJoinedLeftToRightWithoutPrecedence()
    {
        RequirementsEvaluator evaluator = Evaluator(new[] { RequirementBoolOperator.Or, RequirementBoolOperator.And },
            Operation("Var30378", -1, RequirementRationalOperator.Equal, 0),
            Operation("Var30378", -1, RequirementRationalOperator.Equal, 1),
            Operation("Var30378", -1, RequirementRationalOperator.Equal, 2));

        // Under the usual precedence a || (b && c) would pass here, so the false result is what
        // shows the left-to-right joining.
        Assert.False(evaluator.CheckRequirements());
    }

    /// <summary>
    /// Row one finds the counter by name and ignores id 3217; row two falls back to id 3217, whose
    /// variable does not read 3; row three finds nothing by name or by id -1 and counts as met.
    /// </summary>
    [Theory]
    [InlineData("Var30378", 3217, true)]
    [InlineData("NoSuchVariable", 3217, false)]
    [InlineData("NoSuchVariable", -1, true)]
    public void AConditionFindsItsVariableByNameThenByIdAndOneNotFoundIsMet(string name, int id, bool expected)
    {
        RequirementsEvaluator evaluator = Evaluator(new RequirementBoolOperator[0], Operation(name, id, RequirementRationalOperator.Equal, 3));
        Manager.SetVariable(Counter, 3);

        Assert.Equal(expected, evaluator.CheckRequirements());
    }

    /// <summary>A requirements component as a scene holds it, started by the engine.</summary>
    static RequirementsEvaluator Evaluator(RequirementBoolOperator[] bools, params RequirementOperation[] operations)
    {
        RequirementsEvaluator evaluator = new GameObject("Requirements").AddComponent<RequirementsEvaluator>();
        evaluator.operations = operations;
        evaluator.bools = bools;
        // One frame lets the engine start the new component before the test calls
        // CheckRequirements.
        EngineLoop.Frame();
        return evaluator;
    }

    static RequirementOperation Operation(string variableName, int variableId, RequirementRationalOperator operation, int value)
    {
        return new RequirementOperation { itemName = variableName, itemID = variableId, operation = operation, val = value };
    }

    /// <summary>The GUI's hint manager: its three placeholders and the gamepad hint prefab (an asset, not a scene object).</summary>
    static void HintManager(SuperGui gui)
    {
        GuiHintManager hints = gui.hintManager = StoryScene.Add<GuiHintManager>(StoryScene.Make("Hints", gui.transform));
        hints.hintsParent = new GameObject[3];
        for (int i = 0; i < hints.hintsParent.Length; i++)
            hints.hintsParent[i] = StoryScene.Make("HintsParent" + i, hints.transform);

        // While CreatingAsset is set, new objects become assets rather than scene objects; the
        // finally clears it so later objects, including the next test's, land in the scene again.
        EngineLoop.CreatingAsset = true;
        try
        {
            hints.gamepadHintPrefab = new GameObject("GamepadHint");
            AnimationClip clip = new AnimationClip();
            clip.name = "Show";
            clip.length = 1f;
            hints.gamepadHintPrefab.AddComponent<Animation>().clip = clip;
            hints.gamepadHintPrefab.AddComponent<GuiGamepadHint>();
        }
        finally
        {
            EngineLoop.CreatingAsset = false;
        }
    }
}
