/*
 * Checks the IncrementPower and EnablePower cutscene steps against AdventureManager's power
 * values, the power balls in the inventory and the amulet's three gems. Scene turns each given
 * step into its own root cutscene, numbered by position, and fits the gems with the particle
 * objects they use before the location starts. Tests set manager variables and powers before
 * Scene, play a cutscene by index, and wait for the amulet's task queue to empty. They then read a
 * gem's private level by reflection and its grey amount from its material.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>J21: the power steps move the power balls in the inventory and the amulet's gems.</summary>
public class PowerTests : EngineTest
{
    static AdventureManager Manager
    {
        get { return AdventureManager.Instance; }
    }

    /// <summary>
    /// Slimaki whose cutscene i is the i-th given step; the inventory strip gets its scroll
    /// collider, and each amulet gem the fill-bar particle and the ball particle its scene object
    /// holds. Runs until the amulet has shown its gems' start state.
    /// </summary>
    static SlimakiScene Scene(params Action<GameBinaryWriter>[] steps)
    {
        CutsceneFile file = new CutsceneFile();
        // Cutscene i holds only step i, so PlayCutscene(i) runs that one step.
        for (int i = 0; i < steps.Length; i++)
            file.Add(CutsceneFile.Root(i, "Power" + i, -1, AdventureCutsceneMode.Utility, steps[i]));
        SlimakiScene scene = StoryScene.Start<SlimakiScene>(Location.Slimaki, file,
            s =>
            {
                StoryScene.Add<BoxCollider>(s.gameUI.inventory.gameObject);
                // Each gem's parts[2] gets a ParticleSystem, and a new Bar child carries the
                // GuiBarParticle with its Zero and Full transforms.
                foreach (GuiAElement gem in new[] { s.gameUI.amulet.Green, s.gameUI.amulet.Blue, s.gameUI.amulet.Sky })
                {
                    StoryScene.Add<ParticleSystem>(gem.parts[2]);
                    GameObject bar = StoryScene.Make(gem.name + "Bar", gem.transform);
                    StoryScene.Add<ParticleSystem>(bar);
                    gem.particle = StoryScene.Add<GuiBarParticle>(bar);
                    gem.particle.procZero = StoryScene.Make("Zero", gem.transform).transform;
                    gem.particle.procOneHundret = StoryScene.Make("Full", gem.transform).transform;
                }
            });
        // Waits up to 60 frames for the amulet to finish its start tasks.
        Assert.True(EngineLoop.RunUntil(() => !scene.gameUI.amulet.tasks.IsThereAnyTask, 60));
        return scene;
    }

    static Action<GameBinaryWriter> IncrementPower(AdventureManager.PowerType type, int val)
    {
        // The step's payload is the power type as int, then the amount; EnablePower writes the
        // type and the state the same way.
        return CutsceneFile.Step(CutsceneType.IncrementPower, CutsceneFile.NoId, CutsceneFlags.Default, w => { w.Write((int)type); w.Write(val); });
    }

    static Action<GameBinaryWriter> EnablePower(AdventureManager.PowerType type, int state)
    {
        return CutsceneFile.Step(CutsceneType.EnablePower, CutsceneFile.NoId, CutsceneFlags.Default, w => { w.Write((int)type); w.Write(state); });
    }

    /// <summary>The gem's fill level (0 to 1).</summary>
    static float Level(GuiAElement gem)
    {
        // Reads the private level field; GetField returns null if the field is renamed.
        return (float)typeof(GuiAElement).GetField("level", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gem);
    }

    static float Gray(GuiAElement gem)
    {
        // The _gray float of parts[0]'s material: 1 for a grey gem and 0 for a lit one in these
        // tests.
        return gem.parts[0].GetComponent<Renderer>().material.GetFloat("_gray");
    }

    [Fact]
    public void J21_PowerStepsFillTheBallInTheInventoryThenLightTheAmuletGemThatTakesIt()
    {
        SlimakiScene scene = Scene(IncrementPower(AdventureManager.PowerType.Water, 3), EnablePower(AdventureManager.PowerType.Water, 2));
        GuiInventory inventory = scene.gameUI.inventory;
        GuiAElement blue = scene.gameUI.amulet.Blue;
        Assert.False(blue.gameObject.activeSelf);
        Assert.Equal(1f, Gray(blue));

        // Three water power goes to the manager and shows as inventory item 2 with count 3.
        StoryScene.Run(() => scene.PlayCutscene(0), 60);
        Assert.Equal(3, Manager.WaterPower);
        Assert.Equal(3, inventory.GetInventoryItem(2).count);

        // The enable step gets one frame, then up to 1200 for the amulet's tasks. With state 2 in
        // variable 30012 the gem lights at level 3/71 ≈ 0.0423, and ball item 2 leaves the
        // inventory.
        StoryScene.Run(() => scene.PlayCutscene(1), 1);
        Assert.True(EngineLoop.RunUntil(() => !scene.gameUI.amulet.tasks.IsThereAnyTask, 1200));

        Assert.Equal(2, Manager.GetVariable(30012));
        Assert.True(blue.gameObject.activeSelf);
        Assert.Equal(0f, Gray(blue));
        Assert.Equal(3f / 71f, Level(blue), 4);
        Assert.Null(inventory.GetInventoryItem(2));
        Assert.False(Manager.HasUIItem(2));
    }

    /// <summary>A ball goes to the inventory unless the amulet's gem for that power is lit (state 2) or the medallion holds the power.</summary>
    [Theory]
    [InlineData(0, AdventureManager.PowerMask.None, 3)]
    [InlineData(1, AdventureManager.PowerMask.Flora | AdventureManager.PowerMask.Water, 3)]
    [InlineData(2, AdventureManager.PowerMask.None, -1)]
    [InlineData(0, AdventureManager.PowerMask.Air, -1)]
    public void AnAirPowerStepAddsItsBallOnlyWhileTheGemIsUnlitAndTheMedallionLacksAir(int amuletState, AdventureManager.PowerMask medalion, int balls)
    {
        // Set before Scene so the location starts with this air gem state and medallion.
        Manager.SetVariable(30013, amuletState);
        Manager.medalion = medalion;
        SlimakiScene scene = Scene(IncrementPower(AdventureManager.PowerType.Air, 3));

        StoryScene.Run(() => scene.PlayCutscene(0), 60);

        Assert.Equal(3, Manager.AirPower);
        Assert.Equal(balls, Manager.GetUIItemCount(3));
        // A missing inventory item maps to -1, so both checks compare against the same balls
        // value.
        Assert.Equal(balls, scene.gameUI.inventory.GetInventoryItem(3) == null ? -1 : scene.gameUI.inventory.GetInventoryItem(3).count);
    }

    /// <summary>The power stays within 0..71, and a lit gem shows it as a part of the maximum.</summary>
    [Theory]
    [InlineData(70, 5, 71)]
    [InlineData(2, -5, 0)]
    public void APowerStepClampsThePowerAndTheLitGemShowsIt(int power, int increment, int expected)
    {
        // 70 + 5 clamps to 71, and 2 - 5 clamps to 0. With flora's gem lit, its level starts at
        // power/71 (70/71 ≈ 0.9859) and ends at expected/71.
        Manager.SetVariable(30011, 2);
        Manager.FloraPower = power;
        SlimakiScene scene = Scene(IncrementPower(AdventureManager.PowerType.Flora, increment));
        Assert.Equal(power / 71f, Level(scene.gameUI.amulet.Green), 4);

        StoryScene.Run(() => scene.PlayCutscene(0), 1);
        Assert.True(EngineLoop.RunUntil(() => !scene.gameUI.amulet.tasks.IsThereAnyTask, 1200));

        Assert.Equal(expected, Manager.FloraPower);
        Assert.Equal(expected / 71f, Level(scene.gameUI.amulet.Green), 4);
    }

    /// <summary>State 0 hides the gem, 1 shows it grey; neither applies the power nor takes the ball.</summary>
    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void AnEnablePowerStepBelowTwoShowsOrHidesTheGreyGemAndLeavesTheBall(int state, bool shown)
    {
        // The gem starts grey at state 1, and three flora puts three balls in item 1. The enable
        // step then sets the variable to the row's state while the gem stays grey at level 0 and
        // the balls remain.
        Manager.SetVariable(30011, 1);
        SlimakiScene scene = Scene(IncrementPower(AdventureManager.PowerType.Flora, 3), EnablePower(AdventureManager.PowerType.Flora, state));
        GuiAElement green = scene.gameUI.amulet.Green;
        StoryScene.Run(() => scene.PlayCutscene(0), 60);

        StoryScene.Run(() => scene.PlayCutscene(1), 1);
        Assert.True(EngineLoop.RunUntil(() => !scene.gameUI.amulet.tasks.IsThereAnyTask, 1200));

        Assert.Equal(state, Manager.GetVariable(30011));
        Assert.Equal(shown, green.gameObject.activeSelf);
        Assert.Equal(1f, Gray(green));
        Assert.Equal(0f, Level(green));
        Assert.Equal(3, scene.gameUI.inventory.GetInventoryItem(1).count);
    }
}
