/*
 * Tests that the adventure state survives a save to a numbered slot and a load back. Each test
 * starts the Slimaki location through StoryScene, or calls AdventureManager directly, then
 * inspects the slot file. Header reads the start of that file so tests can check the version,
 * location and save mode without a full load. Load tests wait for the "loading" scene, then start
 * Slimaki again so the restored state is applied to fresh scene objects.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>J10–J12: the game state, saving it to a slot and loading it back.</summary>
public class StoryStateTests : EngineTest
{
    public StoryStateTests()
    {
        // xUnit builds a new instance for each test, so every test starts with the last slot reset
        // to 0.
        ViolettPlayerPrefs.LastSaveGameSlot = 0;
    }


    static AdventureManager Manager
    {
        get { return AdventureManager.Instance; }
    }

    static string SlotFile(int slot, bool temp = false)
    {
        return Platform.Current.GetSaveGameFilePath(slot, temp);
    }

    /// <summary>
    /// The setup callback runs while the scene is built, which lets a test add or change items
    /// before the state is saved or restored.
    /// </summary>
    static SlimakiScene Slimaki(Action<SlimakiScene> setup = null)
    {
        return StoryScene.Start(Location.Slimaki, new CutsceneFile(), setup);
    }

    /// <summary>Version, location and mode at the head of a save file.</summary>
    static (int version, Location location, AdventureManager.SaveMode mode) Header(int slot)
    {
        // Every field must be read in order, including the ones thrown away, or the later fields
        // come from the wrong offsets.
        using (GameBinaryReader reader = new GameBinaryReader(File.OpenRead(SlotFile(slot))))
        {
            int version = reader.ReadInt32();
            reader.ReadInt64();
            Location location = (Location)reader.ReadInt32();
            reader.ReadInt32();
            return (version, location, (AdventureManager.SaveMode)reader.ReadInt32());
        }
    }

    [Fact]
    public void J10_AdventureManagerKeepsVariablesItemsInventoryPowersAndLocation()
    {
        SlimakiScene scene = Slimaki();

        Manager.SetVariable("AmuletFlora", 1);
        StoryScene.Run(() => scene.IncPower(AdventureManager.PowerType.Flora, 3), 60);

        Assert.Equal(Location.Slimaki, Manager.CurrentLocation);
        // The value is set by name and read back by id, so this passes only if "AmuletFlora"
        // resolves to variable 30011.
        Assert.Equal(1, Manager.GetVariable(30011));
        Assert.Equal("Violett", Manager.GetItemData(0).name);
        Assert.Equal(3, Manager.FloraPower);
        Assert.Equal(3, Manager.GetUIItemCount(1));
        Assert.Equal(1, Manager.GetUIItemFrameIdx(1));
    }

    [Fact]
    public void J11_SaveGameWritesTheSlotThroughATempFile()
    {
        SlimakiScene scene = Slimaki();
        // Placing text in the slot first means the header check can only pass if the save replaced
        // the old file.
        File.WriteAllText(SlotFile(3), "an older save");

        scene.SaveGame(3);

        // The temp file must be gone once the save ends, so only the final slot file remains.
        Assert.False(File.Exists(SlotFile(3, true)));
        Assert.Equal((AdventureManager.Version, Location.Slimaki, AdventureManager.SaveMode.Normal), Header(3));
    }

    [Fact]
    public void J12_LoadGameRestoresTheSavedStateAndSceneItems()
    {
        // The hint flag is cleared only before the save. The reloaded item is not changed, so its
        // false value must come from the save.
        SlimakiScene scene = Slimaki(s => StoryScene.Item<AdventureItem>(403, "Mucha").allowHelpHint = false);
        Manager.SetVariable(30011, 1);
        StoryScene.Run(() => scene.IncPower(AdventureManager.PowerType.Flora, 3), 60);
        scene.SaveGame(4);
        // These changes after the save must all be undone by the load.
        Manager.SetVariable(30011, 0);
        StoryScene.Run(() => scene.IncPower(AdventureManager.PowerType.Flora, 5), 60);

        scene.LoadGame(4);
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "loading", 120));
        AdventureItem mucha = null;
        Slimaki(s => mucha = StoryScene.Item<AdventureItem>(403, "Mucha"));

        Assert.Equal(4, ViolettPlayerPrefs.LastSaveGameSlot);
        Assert.Equal(1, Manager.GetVariable(30011));
        Assert.Equal(3, Manager.FloraPower);
        Assert.Equal(3, Manager.GetUIItemCount(1));
        Assert.False(mucha.allowHelpHint);
    }

    [Fact]
    public void EnteringALocationSavesToTheLastSlotAndFillsItsAutoSaveSlotOnlyOnce()
    {
        // With Location.Slimaki as 1, for example, this auto slot would be 11.
        int autoSlot = (int)Location.Slimaki + 10;
        ViolettPlayerPrefs.LastSaveGameSlot = 2;
        Slimaki();
        byte[] autoSave = File.ReadAllBytes(SlotFile(autoSlot));
        byte[] lastSave = File.ReadAllBytes(SlotFile(2));

        EngineLoop.Reset();
        Slimaki();

        Assert.NotEqual(lastSave, File.ReadAllBytes(SlotFile(2)));
        // The auto-save bytes stay the same on the second entry, which shows the auto slot is
        // written only the first time.
        Assert.Equal(autoSave, File.ReadAllBytes(SlotFile(autoSlot)));
        Assert.Equal(AdventureManager.SaveMode.EnterScene, Header(2).mode);
        Assert.Equal(AdventureManager.SaveMode.EnterScene, Header(autoSlot).mode);
    }

    [Theory]
    [InlineData(4, 1, 4)]
    [InlineData(-1, 2, 2)]
    [InlineData(-1, -1, 0)]
    public void ANegativeSlotSavesToTheLastSlotOrElseToSlotZero(int slot, int lastSlot, int written)
    {
        ViolettPlayerPrefs.LastSaveGameSlot = lastSlot;

        Assert.True(Manager.SaveGame(slot));

        Assert.True(File.Exists(SlotFile(written)));
        // No scene was started, so the saved location is Menu.
        Assert.Equal(Location.Menu, Header(written).location);
    }

    [Fact]
    public void ASecondSaveToTheSameSlotInOneFrameIsRefused()
    {
        SlimakiScene scene = Slimaki();
        scene.SaveGame(6);
        byte[] first = File.ReadAllBytes(SlotFile(6));

        Manager.SetVariable(30011, 2);
        scene.SaveGame(6);
        // The second save in the same frame is refused, so the file keeps the first content even
        // though variable 30011 changed.
        Assert.Equal(first, File.ReadAllBytes(SlotFile(6)));

        EngineLoop.Frame();
        scene.SaveGame(6);
        Assert.NotEqual(first, File.ReadAllBytes(SlotFile(6)));
    }

    [Fact]
    public void AParentedNPCIsRestoredAtItsSavedPlace()
    {
        SlimakiScene scene = Slimaki(s => NPC(new Vector3(1, 0, 0)));
        scene.SaveGame(5);

        scene.LoadGame(5);
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "loading", 120));
        AdventureNPC npc = null;
        Slimaki(s => npc = NPC(Vector3.zero));

        // The boat sits at x = 10 and the saved local x was 1, so the saved world x is 11. The
        // reloaded NPC starts at local zero, so x = 11 can only come from the save.
        Assert.Equal(new Vector3(11, 0, 0), npc.transform.position);
    }

    static AdventureNPC NPC(Vector3 localPosition)
    {
        GameObject boat = StoryScene.Make("Boat");
        boat.transform.position = new Vector3(10, 0, 0);
        AdventureNPC npc = StoryScene.Item<AdventureNPC>(403, "Mucha", boat.transform);
        npc.transform.localPosition = localPosition;
        return npc;
    }

    [Fact]
    public void AnEnterSceneSaveLoadsTheStateAndEntersTheLocationNormally()
    {
        ViolettPlayerPrefs.LastSaveGameSlot = 1;
        Manager.SetVariable(30011, 2);
        Slimaki();
        EngineLoop.Reset();

        Manager.LoadGame(1);
        Slimaki();

        Assert.Equal(2, Manager.GetVariable(30011));
        Assert.Equal(AdventureManager.SceneEnterState.Normal, Manager.EnterState);
        // After an EnterScene load the location is entered normally and the loading reader is
        // cleared.
        Assert.Null(Manager.LoadingReader);
    }

    [Fact]
    public void AVersion3SaveIsReadInTheOldLayoutAndItsWieliczkaStatesReset()
    {
        using (GameBinaryWriter w = new GameBinaryWriter(File.Create(SlotFile(7))))
        {
            // The fields are written in the same order that Header reads them: version 3, a long,
            // the location, a second location and the mode.
            w.Write(3);
            w.Write(0L);
            w.Write((int)Location.Slimaki);
            w.Write((int)Location.Menu);
            w.Write((int)AdventureManager.SaveMode.EnterScene);
            foreach (AdventureItemData item in Manager.adventureAsset.items)
                if (item.id < 4200)
                    item.Write(w);
            // Variables 4200–4244 and any id of 30436 or above are left out of this file.
            foreach (AdventureVariable v in Manager.adventureAsset.variables)
                if ((v.id < 4200 || v.id > 4244) && v.id < 30436)
                {
                    w.Write(v.id);
                    w.Write(v.id == 30011 || v.id == 2601 || v.id == 30335 ? 2 : 0);
                }
            w.Write((byte)0);
            w.Write(0);
            w.Write(new byte[3]);
            w.Write(0);
        }

        Manager.LoadGame(7);
        Slimaki();

        Assert.Equal(2, Manager.GetVariable(30011));
        // The file stores 2 for both variables, but the test expects 2601 to load as 10 and 30335
        // as 0.
        Assert.Equal(10, Manager.GetVariable(2601));
        Assert.Equal(0, Manager.GetVariable(30335));
    }

    [Fact]
    public void LoadingAnEmptySlotThrowsAndKeepsTheLastSlot()
    {
        ViolettPlayerPrefs.LastSaveGameSlot = 2;

        Assert.ThrowsAny<Exception>(() => Manager.LoadGame(8));

        // A failed load must leave the last-used slot unchanged.
        Assert.Equal(2, ViolettPlayerPrefs.LastSaveGameSlot);
    }
}
