using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Orrery;
using UnityEngine;
using Xunit;

/// <summary>
/// Does a location scene's part: creates, as the location's Unity scene holds them, the objects
/// AdventureScene needs to start (the scene component, cameras, fade, sound system, cutscene
/// manager, trace collider, the in-game GUI), then runs the first frame, in which the scene starts,
/// and the frames its enter-scene save takes.
/// Objects are made inactive, given their inspector fields, and activated together, so that every
/// Awake sees a whole scene.
/// </summary>
public static class StoryScene
{
    static readonly List<GameObject> pending = new List<GameObject>();

    /// <summary>
    /// Builds the scene of the location with the given cutscene file, lets <paramref name="setup"/>
    /// add or change objects (made with <see cref="Make"/> and <see cref="Add{T}"/>), then starts it.
    /// </summary>
    public static TScene Start<TScene>(Location location, CutsceneFile file, Action<TScene> setup = null) where TScene : AdventureScene
    {
        TScene scene = Build<TScene>(location, file);
        if (setup != null)
            setup(scene);
        Run(() => Activate());
        WaitForSaves();
        return scene;
    }

    /// <summary>
    /// Runs frames until no save job is pending in AdventureScene's slot table (the enter-scene
    /// save runs on the thread pool), so that the next save to a slot is taken.
    /// </summary>
    public static void WaitForSaves()
    {
        IDictionary jobs = (IDictionary)typeof(AdventureScene).GetField("saveGameSlots", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.True(EngineLoop.RunUntil(() => jobs.Count == 0, 600));
    }

    /// <summary>An inactive scene object, activated with the rest when the scene starts.</summary>
    public static GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (parent != null)
            go.transform.parent = parent;
        pending.Add(go);
        return go;
    }

    /// <summary>Adds a component as a scene holds it: serialized arrays, lists and classes empty, not null.</summary>
    public static T Add<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        for (Type t = typeof(T); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (f.IsNotSerialized || f.GetValue(c) != null)
                    continue;
                if (f.FieldType.IsArray)
                    f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
                else if (f.FieldType.IsClass && f.FieldType.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(string))
                    f.SetValue(c, Activator.CreateInstance(f.FieldType, true));
            }
        }
        return c;
    }

    /// <summary>A scene item with its adventure id (an inactive object, made before the scene starts).</summary>
    public static T Item<T>(int itemId, string name, Transform parent = null) where T : BaseAdventureItem
    {
        T item = Add<T>(Make(name, parent));
        item.ItemId = itemId;
        return item;
    }

    /// <summary>Activates the objects made since the last start (their Awake and OnEnable run).</summary>
    public static void Activate()
    {
        foreach (GameObject go in pending)
            go.SetActive(true);
        pending.Clear();
    }

    /// <summary>Runs the action and some frames, and fails on any exception the engine logged meanwhile.</summary>
    public static void Run(Action action, int frames = 1)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
            EngineLoop.Frames(frames);
        }
        finally
        {
            Console.SetOut(console);
            console.Write(log.ToString());
        }
        Assert.False(log.ToString().Contains("Exception: "), log.ToString());
    }

    static TScene Build<TScene>(Location location, CutsceneFile file) where TScene : AdventureScene
    {
        pending.Clear();
        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        AdventureCamera adventureCamera = Add<AdventureCamera>(camera);

        Add<TraceCollider>(Make("TraceCollider"));
        Add<CutsceneManager>(Make("CutsceneManager"));
        SoundSystem sound = Add<SoundSystem>(Make("SoundSystem"));

        GameObject fadeObject = Make("Fade");
        Add<MeshRenderer>(fadeObject);
        Animation animation = Add<Animation>(fadeObject);
        FadeClip(animation, "fadeIn", 0);
        FadeClip(animation, "fadeOut", 1);
        Fade fade = Add<Fade>(fadeObject);

        TScene scene = Add<TScene>(Make("Scene"));
        scene.ItemId = -1;
        scene.location = location;
        scene.cutsceneFilePath = file.Save("Story" + location);
        scene.adventureCamera = adventureCamera;
        scene.mainCamera = camera.GetComponent<Camera>();
        scene.soundSystem = sound;
        scene.fade = fade;
        scene.gameUI = Gui();
        return scene;
    }

    /// <summary>
    /// The in-game GUI as far as starting, loading and the inventory use it: task queue, input
    /// blocker, busy icon, backpack, inventory with its slot pool, amulet with its three gems; the
    /// pause menu is held but left inactive.
    /// </summary>
    static SuperGui Gui()
    {
        GameObject root = Make("SuperGui");
        SuperGui gui = Add<SuperGui>(root);
        gui.cam = Add<Camera>(root);
        gui.tasks = Add<GuiTaskQueue>(Make("Tasks", root.transform));
        gui.InputBlocker = Add<BoxCollider>(Make("InputBlocker", root.transform));
        gui.mobileBusyIcon = Add<MobileBusyIcon>(Make("BusyIcon", root.transform));
        GameObject pause = new GameObject("PauseUI");
        pause.SetActive(false);
        gui.pause = Add<PauseUI>(pause);
        gui.pauseShow = Panel<GuiState>(gui, "PauseShow");
        gui.backPack = Panel<GuiBackpack>(gui, "Backpack");
        gui.backPack.button = Button<ButtonBase>(Make("Button", gui.backPack.transform));

        GuiInventory inventory = gui.inventory = Panel<GuiInventory>(gui, "Inventory");
        inventory.tasks = Add<GuiTaskQueue>(inventory.gameObject);
        inventory.button = Button<ButtonBase>(Make("Button", inventory.transform));
        inventory.mover = Add<GuiMover>(Make("Mover", inventory.transform));
        inventory.mover.gui = gui;
        inventory.mover.Target = Make("Target", inventory.transform).transform;
        inventory.mover.nodes = new Transform[8];
        inventory.SlotsNode = Make("Slots", inventory.transform).transform;
        inventory.arrowMats = new[] { new Material(), new Material() };
        inventory.superGUIAsset = ScriptableObject.CreateInstance<SpriteAsset>();
        inventory.superGUIAsset.spriteNames = new[] { "c0", "flora", "water", "air" };
        inventory.dummy = Slot<GuiDummy>(gui, "Dummy", inventory.transform);
        for (int i = 0; i < 8; i++)
        {
            GuiItem item = Slot<GuiItem>(gui, "Item" + i, inventory.SlotsNode);
            item.button = Button<ButtonBase>(Make("Button", item.transform));
            inventory.slots.Add(item);
            inventory.mover.nodes[i] = Make("Node" + i, inventory.mover.transform).transform;
        }

        GuiAmulet amulet = gui.amulet = Panel<GuiAmulet>(gui, "Amulet");
        amulet.tasks = Add<GuiTaskQueue>(amulet.gameObject);
        amulet.Green = Gem(gui, "Green");
        amulet.Blue = Gem(gui, "Blue");
        amulet.Sky = Gem(gui, "Sky");
        return gui;
    }

    static T Panel<T>(SuperGui gui, string name) where T : GuiState
    {
        T panel = Add<T>(Make(name, gui.transform));
        panel.gui = gui;
        panel.Show = Make(name + "Show", gui.transform).transform;
        panel.Hide = Make(name + "Hide", gui.transform).transform;
        return panel;
    }

    /// <summary>A clickable button on the object's own collider.</summary>
    public static T Button<T>(GameObject go) where T : ButtonBase
    {
        Add<BoxCollider>(go);
        T button = go.AddComponent<T>();
        button.broadCollider = Add<BroadcastCollider>(go);
        return button;
    }

    /// <summary>An inventory slot with its picture and two count digits.</summary>
    static T Slot<T>(SuperGui gui, string name, Transform parent) where T : GuiSlot
    {
        T slot = Add<T>(Make(name, parent));
        slot.gui = gui;
        slot.counters = new Sprite[3];
        for (int i = 0; i < slot.counters.Length; i++)
        {
            GameObject go = Make("Counter" + i, slot.transform);
            Add<MeshRenderer>(go);
            slot.counters[i] = Add<Sprite>(go);
            slot.counters[i].spriteAsset = gui.inventory.superGUIAsset;
        }
        return slot;
    }

    static GuiAElement Gem(SuperGui gui, string name)
    {
        GameObject go = Make(name, gui.amulet.transform);
        Add<MeshRenderer>(go);
        Add<Sprite>(go).spriteAsset = ScriptableObject.CreateInstance<SpriteAsset>();
        GuiAElement gem = Add<GuiAElement>(go);
        gem.gui = gui;
        gem.parts = new GameObject[3];
        for (int i = 0; i < gem.parts.Length; i++)
        {
            gem.parts[i] = Make(name + "Part" + i, go.transform);
            Add<MeshRenderer>(gem.parts[i]);
        }
        return gem;
    }

    /// <summary>A one-second fade clip whose end calls Fade.OnFinished, as the fade's animation does.</summary>
    static void FadeClip(Animation animation, string name, int fadeType)
    {
        animation.AddClip(Clip(name, 1f, new AnimationEvent { functionName = "OnFinished", time = 1f, intParameter = fadeType }), name);
    }

    /// <summary>A blank clip of the given name and length, with the events its asset holds.</summary>
    public static AnimationClip Clip(string name, float length, params AnimationEvent[] events)
    {
        AnimationClip clip = new AnimationClip();
        clip.name = name;
        clip.length = length;
        foreach (AnimationEvent e in events)
            clip.AddEvent(e);
        return clip;
    }

    /// <summary>A legacy Animation on the object holding blank clips of the given names and length.</summary>
    public static Animation Clips(GameObject go, float length, params string[] names)
    {
        Animation animation = go.GetComponent<Animation>() ?? Add<Animation>(go);
        foreach (string name in names)
            animation.AddClip(Clip(name, length), name);
        return animation;
    }
}
