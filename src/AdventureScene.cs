/*
 * Runs one adventure scene. Start gathers every BaseAdventureItem and runs their initialize,
 * preload and enter passes around the cutscene file load; when entering from a save it also
 * restores item states, the walk surface, the hero and the look. Walk surface clicks go to the
 * hero's NPCController, while item use, inventory and the three powers lead to cutscenes, amulet
 * updates and achievements. Update times help hints from the last variable access, takes memory
 * snapshots and periodic disk saves tracked per slot in a static table, and reads developer keys.
 * Scene changes and loads fade out, leave the location, then load the loading scene.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Threading;

/// <summary>
/// Derives from BaseAdventureItem, so the scene-wide scan in Start adds this component to
/// adventureItems. Its OnInitialize override therefore runs in the same loop as the items' own, and
/// that is where cutsceneScript, dictItems and the walk surfaces get set up.
/// </summary>
[AddComponentMenu("Adventure/AdventureScene")]
public class AdventureScene : BaseAdventureItem
{
    private bool isInitialized = false;

    /// <summary>
    /// Used by help, count show last time help was shown, after closing it last time
    /// </summary>
    [System.NonSerialized]
    public int hintShownInARow = 0;

    public delegate void ItemClikedEventHandler(BaseAdventureItem item);
    public delegate void ItemUsedEventHandler(BroadcastCollider item);

    /// <summary>
    /// Cached by Instance and cleared in SceneLeaveLocation, so the first lookup after a scene
    /// change finds the new scene's component instead of the one being left.
    /// </summary>
    static AdventureScene instance;

    /// <summary>
    /// Holds the current scene type.
    /// </summary>
    public SceneType sceneType;
    public AdventureCamera adventureCamera;
    public Camera mainCamera;

    /// <summary>
    /// The pause camera data.
    /// </summary>
    public CameraData[] pauseCameraData;

    /// <summary>
    /// Camera set handed to TraceCollider while playing. PauseGame and PauseInput swap it for
    /// pauseCameraData, ResumeGame and EnableInput bring it back, and TraceCollider.NullCameraData
    /// replaces it while input is disabled. Awake passes it through TraceCollider.RepairCameraData
    /// before first use.
    /// </summary>
    public CameraData[] playingCameraData;
    /// <summary>
    /// Indexed directly by PlayTalk with the talk id, so a talk id is a position in this array;
    /// FindTalk maps a name to that position.
    /// </summary>
    public AdventureTalk[] talks;
    /// <summary>
    /// Searched by name in FindWalkArea, which returns the array index of the first match.
    /// </summary>
    public BaseAdventureArea[] areas;

    /// <summary>
    /// One walkable configuration of the scene. Only the surface chosen by EnableSurface has its
    /// colliders enabled. At startup InitializeSurface hides the renderers and disables the
    /// colliders of every surface, and subscribes the walk and under colliders to the click
    /// handlers.
    /// </summary>
    [Serializable]
    public class WalkSurface
    {
        public string name;
        public BroadcastCollider[] WalkColliders;
        public BroadcastCollider[] UnderColliders;
        public NavigationMesh[] propertyMeshes;
        public Collider[] wallColliders;
    }
    
    /// <summary>
    /// Indexed by EnableSurface and CurrentSurface, and the chosen index is stored in
    /// AdventureManager.ActiveWalkMesh so a load can restore it. Names must be unique, because
    /// OnInitialize adds each surface to dictSurfaces and Dictionary.Add throws on a repeated key.
    /// </summary>
    public WalkSurface[] surfaces;
    /// <summary>
    /// Start appends every BaseAdventureItem found in the scene that is not already listed, and
    /// PreloadItem appends instantiated items. Order matters to Write, which skips index 0.
    /// </summary>
    public List<BaseAdventureItem> adventureItems;

    /// <summary>
    /// Seconds without any AdventureManager variable access before the first help hint is
    /// requested. It is NonSerialized, so the inspector cannot override this default.
    /// </summary>
    [System.NonSerialized]
    public float firstHintDisplayInterval = 60.0f;

    /// <summary>
    /// Once a hint has been shown, the seconds that must pass both since the last variable access
    /// and since the last hint before the next hint is requested.
    /// </summary>
    [System.NonSerialized]
    public float nextHintDisplayInterval = 7.0f;

    /// <summary>
    /// Time.time of the last successful help hint; -1 until the first one.
    /// </summary>
    [System.NonSerialized]
    public float lastHintDisplayTime = -1;    

    /// <summary>
    /// Set by Update when a hint is due and kept set across frames until RequestHelpHint succeeds,
    /// so a frame with no hintable item on screen just retries on the next frame.
    /// </summary>
    private bool requestHelpHint;

    /// <summary>
    /// Holds all GUI elements.
    /// </summary>
    public SuperGui gameUI;
    public Location location;
    public SoundSystem soundSystem;

    /// <summary>
    /// Deactivated by ApplyLowestQuality when the lowest quality preference is on; null entries are
    /// skipped.
    /// </summary>
    public List<GameObject> objectsToDisable = new List<GameObject>();

    /// <summary>
    /// Holds current scene state.
    /// </summary>    
    public enum SceneState
    {
        Unknown,
        FadeIn,
        Playing,
        Paused,
        FadeOut
    }

    /// <summary>
    /// Holds different scene types.
    /// </summary>
    public enum SceneType
    {
        Orthogonal,
        FullPerspective,
        CheatPerspective,
    }

    /// <summary>
    /// Passed to CutsceneManager.LoadPreloadCutsceneFile in Start, between the items' OnInitialize
    /// pass and their OnPreload pass.
    /// </summary>
    public string cutsceneFilePath;
    public Localization localization;    
    public Fade fade;
    public TransparencySortMode transparencySortMode;

    public event ItemClikedEventHandler ItemClicked;
    public event ItemUsedEventHandler ItemUsed;
    /// <summary>
    /// Raises ItemUsed; the null check covers an event with no subscribers. UseItem calls this
    /// before its own null check, so listeners can receive a null collider.
    /// </summary>
    public void OnItemUsed(BroadcastCollider item)
    {
        if (ItemUsed != null)
            ItemUsed(item);
    }
    /// <summary>
    /// Raises ItemClicked only when at least one handler is subscribed.
    /// </summary>
    public void OnItemCLicked(BaseAdventureItem item)
    {
        if (ItemClicked != null)
            ItemClicked(item);
    }
    
    /// <summary>
    /// Filled in OnInitialize from surfaces, keyed by surface name.
    /// </summary>
    protected Dictionary<string, WalkSurface> dictSurfaces;
    protected Dictionary<string, BaseAdventureArea> dictAreas;
    protected Dictionary<string, AdventureTalk> dictTalks;
    /// <summary>
    /// Built in OnInitialize and extended by PreloadItem. It is the lookup behind GetAdventureItem,
    /// the CurrentHeroId setter and Read.
    /// </summary>
    protected Dictionary<int, BaseAdventureItem> dictItems;

    /// <summary>
    /// Assigned from AdventureManager.Instance at the start of Start, before the items'
    /// OnInitialize pass. OnInitialize and the CurrentHeroId setter both use it, so neither may run
    /// earlier.
    /// </summary>
    protected AdventureManager managerScript;
    /// <summary>
    /// Set in OnInitialize and set to null in SceneLeaveLocation. CanPlayCutscene treats null as
    /// not allowed, but most other members dereference it directly.
    /// </summary>
    protected CutsceneManager cutsceneScript;

    /// <summary>
    /// Looks the component up with FindObjectOfType on first use, or after SceneLeaveLocation
    /// cleared the cache. Returns null when the scene has no AdventureScene.
    /// </summary>
    public static AdventureScene Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType(typeof(AdventureScene)) as AdventureScene;
            return instance;
        }
    }

    /// <summary>
    /// Unlike Instance it does not store what it finds, so every call made while nothing is cached
    /// repeats the FindObjectOfType search.
    /// </summary>
    public static bool Exists
    {
        get
        {
            if (instance != null)
                return true;
            return (FindObjectOfType(typeof(AdventureScene)) as AdventureScene) != null;
        }
    }

    public BaseSceneEvaluator sceneEvaluator = null;

    public AutoFocusColliderCollection[] autoFocusCollection;    
    
    /// <summary>
    /// Starts false and is set true in OnInitialize; CanPlayCutscene and its variants all require
    /// it.
    /// </summary>
    bool allowCutscene = false;
    public bool AllowCutscene { get { return allowCutscene; } set { allowCutscene = value; } }

    /// <summary>
    /// -1 means no surface is enabled. OnInitialize resets it, and afterwards only EnableSurface
    /// changes it.
    /// </summary>
    protected int currentSurfaceIdx;
    /// <summary>
    /// Returns null rather than throwing when no surface is chosen or the stored index lies outside
    /// surfaces, for example -1.
    /// </summary>
    public WalkSurface CurrentSurface
    {
        get
        {
            if (surfaces == null || surfaces.Length == 0 || currentSurfaceIdx < 0 || currentSurfaceIdx >= surfaces.Length)            
                return null;            
            return surfaces[currentSurfaceIdx];            
        }
    }
    /// <summary>
    /// -1 means there is no hero.
    /// </summary>
    protected int _currentHeroId = -1;
    /// <summary>
    /// The setter also pushes the id into AdventureManager.CurrentHero and resolves currentHero
    /// through dictItems, so managerScript must be set and OnInitialize must have run. A negative
    /// value clears the hero. An unknown id, or an item that is not an AdventureNPC, leaves
    /// currentHero null; the unknown case also logs a warning from GetAdventureItem.
    /// </summary>
    public int CurrentHeroId
    {
        get
        {
            return _currentHeroId;
        }
        set
        {            
            _currentHeroId = value;
            managerScript.CurrentHero = value;
            if (value < 0)
                currentHero = null;
            else
                currentHero = GetAdventureItem<AdventureNPC>(value);
        }
    }
    protected AdventureNPC currentHero;
    public AdventureNPC CurrentHero { get { return currentHero; } }

    GameObject postprocessGO = null;

    public Transform[] targets;
    public NPCController ctrl;
    public int currentTarget;

    /// <summary>
    /// Accepts ids 1 through 23 and logs and ignores anything else. The id is cast straight to
    /// AchievementType, so valid ids must match that enum's values.
    /// </summary>
    public void SetAchievement(string s, int id)
    {
        if (id < 1 || id >= (int)AchievementType.Last)
        {
            Debug.LogWarning("Achievement id out of range: " + id);
            return;
        }
        if (DebuggerLog.AdventureScene) Debug.Log("Set achievement id = " + id + ", " + ((AchievementType)id));
        Platform.Current.SetAchievement((AchievementType)id, null, true);
    }

    void InitDebugConsole()
    {
        if (!AdventureManager.IsDeveloper)
            return;        
        DebugConsole.RegisterCommand("achiev", Console_Achiev);
        DebugConsole.RegisterCommand("pathvisible", Console_PathVisible);
        DebugConsole.RegisterCommand("getvar", Console_GetVar);
        DebugConsole.RegisterCommand("setlocation", Console_SetLocation);
        DebugConsole.RegisterCommand("load", Console_Load);
        DebugConsole.RegisterCommand("save", Console_Save);
        DebugConsole.RegisterCommand("listsavegames", Console_ListSaveGames);
    }

    /// <summary>
    /// Finds the PostProcessGUI object once, caches it, and sends it a ToggleGUI message, which
    /// SendMessage delivers to every component on that object with such a method.
    /// Console_SetLocation calls it before leaving the scene.
    /// </summary>
    void UnpauseConsole()
    {
        if (postprocessGO == null)
            postprocessGO = GameObject.Find("PostProcessGUI");

        if (postprocessGO != null)
            postprocessGO.SendMessage("ToggleGUI");
    }

    /// <summary>
    /// args[0] is the command word, so exactly one argument is expected. Only "on" in any case
    /// shows the paths; every other word hides them. It toggles the Renderer of each
    /// BroadcastCollider on the GlobalLayers.Path layer and skips colliders without a Renderer.
    /// </summary>
    public object Console_PathVisible(params string[] args)
    {
        bool vis = true;
        if (args.Length == 2)
            vis = args[1].ToLower().Equals("on");
        else
            return "Usage: pathvisible [on|off]";
        UnityEngine.Object[] objs = UnityEngine.Object.FindObjectsOfType(typeof(BroadcastCollider));
        foreach (BroadcastCollider o in objs)
        {
            if (o.gameObject.layer == GlobalLayers.Path)
            {
                if (o.GetComponent<Renderer>() != null)
                    (o.GetComponent<Renderer>()).enabled = vis;
            }
        }
        return "Path visibility: " + vis;
    }

    /// <summary>
    /// Three forms, chosen by argument count. No argument lists each platform achievement's log
    /// line. Two arguments set an index and a completion flag, where only "1" counts as completed.
    /// The single word "reset" clears all achievements. For example, "achiev 3 0" marks achievement
    /// 3 as not completed. Any other shape returns the usage text.
    /// </summary>
    public object Console_Achiev(params string[] args)
    {
        if (args.Length <= 1)
        {            
            IPlatformAchievement[] a = Platform.Current.GetAchievements();
            StringBuilder sb = new StringBuilder();
            sb.Append("Achievements: ");
            sb.AppendLine(a.Length.ToString());
            foreach (IPlatformAchievement ach in a)
            {              
                sb.AppendLine(ach.log);
            }
            return sb.ToString();
        }
        else if (args.Length == 3)
        {
            int idx = -1;
            if (!Int32.TryParse(args[1], out idx))
                return "Invalid achievement index " + args[1];
            
            bool completed = args[2] == "1";
            
            Platform.Current.SetAchievement((AchievementType)idx, null, completed);
            return string.Format("Achievements {0} set to {1}", idx, completed);
        }
        else if (args.Length == 2 && args[1].ToLower() == "reset")
        {                     
            Platform.Current.ResetAchievements(null);            
            return string.Format("Achievements has been reset");
        }
        
        return "Usage:\nachiev - list all achievements and completion\nachiev {index} {completed}, ie achiev 3 1\nachiev reset - reset all achievements";
    }

    /// <summary>
    /// With no argument it lists every variable in AdventureManager.varsByName. With one it looks
    /// up the exact name and, failing that, lists every variable whose name contains the text;
    /// "door" would match both "door_open" and "backdoor". With two or more it sets the named
    /// variable to the integer in args[2]. Extra arguments are ignored, and an unknown name is
    /// reported rather than created.
    /// </summary>
    public object Console_GetVar(params string[] args)
    {
        if (args.Length <= 1)
        {                
            StringBuilder b = new StringBuilder();
            b.Append("Variable(s) count: ");
            b.Append(managerScript.varsByName.Count);
            b.AppendLine();
            foreach (var v in managerScript.varsByName)
            {
                b.Append('"');
                b.Append(v.Value.name);
                b.Append("\" = ");
                b.Append(v.Value.value);
                b.AppendLine();
            }
            return b.ToString();
        }
        else if (args.Length == 2)
        {
            string name = args[1];
            AdventureVariable v = null;
            if (!managerScript.varsByName.TryGetValue(name, out v))
            {
                StringBuilder b = new StringBuilder();
                foreach (var vx in managerScript.varsByName)
                {
                    if (vx.Key.Contains(name))
                    {
                        b.Append('"');
                        b.Append(vx.Value.name);
                        b.Append("\" = ");
                        b.Append(vx.Value.value);
                        b.AppendLine();
                    }
                }
                if (b.Length == 0)
                    return string.Format("Variable \"{0}\" not found", name);
                return b.ToString();
            }
            return string.Format("\"{0}\" = {1}", name, v.value);
        }
        else
        //set var
        {
            string name = args[1];
            AdventureVariable v = null;
            if (!managerScript.varsByName.TryGetValue(name, out v))
                return string.Format("Variable \"{0}\" not found", name);
            int value = 0;
            if (!Int32.TryParse(args[2], out value))
                return string.Format("Error parsing vaule \"{0}\"", args[2]);            
            v.value = value;
            return string.Format("\"{0}\" = {1}", name, v.value);
        }
    }

    /// <summary>
    /// Without an argument it re-enters the current location. A name is parsed by Enum.Parse
    /// ignoring case, which also accepts numeric text. A failed parse is reported instead of
    /// thrown. UnpauseConsole runs before SetLocation starts the fade-out.
    /// </summary>
    public object Console_SetLocation(params string[] args)
    {
        if (args.Length <= 1)
        {
            SetLocation(location);
            return "Command OK";
        }
        bool found = false;
        Location loc = Location.Poczatek;
        try
        {
            loc = (Location)Enum.Parse(typeof(Location), args[1], true);
            found = true;
        }
        catch { found = false; }
        if (!found)
            return string.Format("Unknown location \"{0}\"", args[1]);
        UnpauseConsole();
        SetLocation(loc);
        return string.Format("Setting location \"{0}\"",loc.ToString());
    }

    public object Console_Load(params string[] args)
    {
        return "Incorrect slot number";
    }

    public object Console_Save(params string[] args)
    {
        return "Incorrect slot number";
    }

    /// <summary>
    /// Lists the file paths Platform.Current reports as save games, preceded by their count.
    /// </summary>
    public object Console_ListSaveGames(params string[] args)
    {
        Debug.Log("Console_ListSaveGames");
        string[] paths = Platform.Current.GetSaveGamesFiles();
        StringBuilder sb = new StringBuilder();
        sb.Append("Save games: ");
        sb.AppendLine(paths.Length.ToString());
        for (int i = 0; i < paths.Length; i++)
        {
            sb.Append(paths[i]);
            sb.AppendLine();
        }
        return sb.ToString();
    }
    
    /// <summary>
    /// True only when the flag is set and Start found the cutscene by name. An id below zero from
    /// FindCutsceneIdByName keeps these false whatever the flag says.
    /// </summary>
    public bool AllowViolettHmmCutscene { get { return allowViolettHmmCutscene && violettHmmCutsceneId >= 0; } set { allowViolettHmmCutscene = value; } }
    public bool AllowViolettNoNoCutscene { get { return allowViolettNoNoCutscene && violettNoNoCutsceneId >= 0; } set { allowViolettNoNoCutscene = value; } }

    /// <summary>
    /// Looks up the post effects by type name with GetComponent(string), so this code needs no
    /// reference to their types and a missing effect just yields null. Bloom, antialiasing, fast
    /// bloom and sun shafts all end up disabled, and the lowest quality preference additionally
    /// calls ApplyLowestQuality.
    /// </summary>
    public void AdjustQuality()
    {
        if (DebuggerLog.AdventureScene)
            Debug.Log("Current quality: " + QualitySettings.names[QualitySettings.GetQualityLevel()] + " = " + QualitySettings.GetQualityLevel());
        MonoBehaviour bloom = (MonoBehaviour)GetComponent("Bloom");
        MonoBehaviour sunShafts = (MonoBehaviour)GetComponent("SunShafts");
        if (bloom != null)
            bloom.enabled = false;
        MonoBehaviour antialiasing = (MonoBehaviour)GetComponent("AntialiasingAsPostEffect");
        if (antialiasing != null)
            antialiasing.enabled = false;
        MonoBehaviour fastbloom = (MonoBehaviour)GetComponent("FastBloom");
        if (fastbloom != null)
            fastbloom.enabled = false;

        if (QualitySettings.GetQualityLevel() < 2 && antialiasing != null)
            antialiasing.enabled = false;
        if (QualitySettings.GetQualityLevel() < 1 && fastbloom != null)
            fastbloom.enabled = false;

        if (ViolettPlayerPrefs.LowestQuality)
            ApplyLowestQuality();

        if (antialiasing != null)
            antialiasing.enabled = false;
        if (antialiasing != null)
            antialiasing.enabled = false;
        if (bloom != null)
            bloom.enabled = false;
        if (sunShafts != null)
            sunShafts.enabled = false;
    }

    /// <summary>
    /// Virtual, so a scene can switch off more; this base version only deactivates
    /// objectsToDisable.
    /// </summary>
    protected virtual void ApplyLowestQuality()
    {
        if (objectsToDisable != null)
        {
            foreach (var o in objectsToDisable)
            {
                if (o != null)
                    o.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs before any Start, so the platform layer and the quality settings are ready when Start
    /// saves and loads. Camera.main must exist here, or the sort mode assignment throws. When
    /// gameUI is not assigned it falls back to the first SuperGui found.
    /// </summary>
    public virtual void Awake()
    {
        Platform.Initialize();
        AdjustQuality();

        TraceCollider.RepairCameraData(playingCameraData);
        Camera.main.transparencySortMode = transparencySortMode;
      
        if (gameUI == null)        
            gameUI = (SuperGui)FindObjectOfType(typeof(SuperGui));        
    }

    /// <summary>
    /// Allow the SaveGame() to save with enter to scene state, or not
    /// Base implementation returns always true
    /// </summary>
    public virtual bool AllowEnterSceneAutoSave { get { return true; } }

    /// <summary>
    /// Order matters here. managerScript must be set before the items' OnInitialize pass, which
    /// includes this scene's own override that sets cutsceneScript. Cutscene preloading sits
    /// between OnInitialize and OnPreload, and saved item states are read only after every item
    /// exists. A fresh entry writes an enter-scene save first; a load continues AdventureManager's
    /// load, then restores items, surface, hero and look.
    /// </summary>
    public virtual void Start()
    {
        InitDebugConsole();
        // Both save timers start now. The first memory snapshot therefore comes after
        // saveGameInterval, and the first disk auto-save after lastDiskSaveGameInterval.
        lastSaveGame = Time.time;
        lastDiskSaveGame = Time.time;
        AllowSaveGame = true;
        managerScript = AdventureManager.Instance;
        // Either loading state means this entry comes from a save, and in that case no enter-scene
        // save is written.
        bool loading = managerScript.EnterState == AdventureManager.SceneEnterState.Loading ||
            managerScript.EnterState == AdventureManager.SceneEnterState.StartSceneLoading;

        if (!loading && AllowEnterSceneAutoSave)        
            SaveGame(-1, AdventureManager.SaveMode.EnterScene, true);

        // FindObjectsOfType returns only active objects, so inactive items must be listed in
        // adventureItems by hand. The Contains check keeps hand-listed items from being added
        // twice.
        UnityEngine.Object[] objs = UnityEngine.Object.FindObjectsOfType(typeof(BaseAdventureItem));
        foreach (BaseAdventureItem o in objs)
        {
            if (!adventureItems.Contains(o))
                adventureItems.Add(o);
        }
        localization = Localization.Instance;

        allowViolettHmmCutscene = true;
        allowViolettNoNoCutscene = true;

        if (loading)
        {
            managerScript.ContinueLoad();
        }
        // StartSceneLoading lasts only one entry. After ContinueLoad it becomes Normal, so the
        // check below finalizes the load at once instead of reading scene items.
        if (managerScript.EnterState == AdventureManager.SceneEnterState.StartSceneLoading)
        {
            managerScript.EnterState = AdventureManager.SceneEnterState.Normal;
        }
        

        for (int i = 0; i < adventureItems.Count; i++)
            adventureItems[i].OnInitialize();
        
        cutsceneScript.LoadPreloadCutsceneFile(cutsceneFilePath);

        for (int i = 0; i < adventureItems.Count; i++)
            adventureItems[i].OnPreload(true);

        cutsceneScript.ContinueLoadCutsceneFile();

        if (loading && managerScript.EnterState == AdventureManager.SceneEnterState.Normal)
            FinalizeLoading();


        // Only the plain Loading state restores saved item states. CurrentHeroId is set after
        // EnableSurface, and the look after the hero, because SetViolettLook needs CurrentHero.
        if (managerScript.EnterState == AdventureManager.SceneEnterState.Loading)
        {
            LoadSceneItems(managerScript.LoadingReader);
            gameUI.InstantProceed();
            EnableSurface(managerScript.ActiveWalkMesh);
            CurrentHeroId = managerScript.CurrentHero;
            // Variable 30021 is where SetViolettLook stores the look, so this reapplies the saved
            // one.
            this.SetViolettLook((ViolettNPCConfigurableLook)managerScript.GetVariable(30021));
        }

        // A missing id is logged only when scene logging is on; the matching Allow property then
        // stays false.
        violettHmmCutsceneId = CutsceneManager.Instance.FindCutsceneIdByName(VIOLETT_HMM);
        if (violettHmmCutsceneId < 0 && DebuggerLog.AdventureScene)
            Debug.LogError("violettHmmCutsceneId: Moze by tak podlaczyc Global.xml ?!");
        violettNoNoCutsceneId = CutsceneManager.Instance.FindCutsceneIdByName(VIOLETT_NONO);
        if (violettNoNoCutsceneId < 0  && DebuggerLog.AdventureScene)
            Debug.LogError("violettNoNoCutsceneId: Moze by tak podlaczyc Global.xml ?!");        

        // The fade-in starts before the items get OnBeforeEnter and OnEnter. Fade also disables
        // input until its finish handler runs.
        this.Fade(FadeType.FadeIn, 0.5f);
        for (int i = 0; i < adventureItems.Count; i++)
            adventureItems[i].OnBeforeEnter(true);
        for (int i = 0; i < adventureItems.Count; i++)
            adventureItems[i].OnEnter(true);
        
        // On a normal entry the look is taken from the variable after the items have entered; on a
        // load it was already applied above.
        if (managerScript.EnterState == AdventureManager.SceneEnterState.Normal)
            this.SetViolettLook((ViolettNPCConfigurableLook)managerScript.GetVariable(30021));

        adventureCamera.Initialize();

        MonoBehaviour sunShafts = (MonoBehaviour)GetComponent("SunShafts");
        if (sunShafts != null)
            sunShafts.enabled = false;
    }

    /// <summary>
    /// The first boolean of the stream says whether item states follow. False means there are no
    /// saved states: loading is finalized at once and nothing more is read. True passes the rest of
    /// the stream to Read, which expects the layout produced by Write.
    /// </summary>
    public virtual void LoadSceneItems(GameBinaryReader reader)
    {
        bool readValue = reader.ReadBoolean();
        //Normal start
        if (!readValue)
        {
            managerScript.FinalizeLoading();            
            return;
        }
        Read(reader);               
    }

    /// <summary>
    /// Virtual hook, so a scene can add its own work; the base version only forwards to
    /// AdventureManager.
    /// </summary>
    public virtual void FinalizeLoading()
    {
        managerScript.FinalizeLoading();
    }

    /// <summary>
    /// Called from Start's loop over adventureItems, with managerScript already set. It resets
    /// hero, surface and cutscene permission, then builds dictItems and dictSurfaces and creates
    /// the location's evaluator. Next it starts the manager and the UI and seeds the amulet from
    /// saved variables and powers. Last, it disables all walk surfaces until EnableSurface picks
    /// one.
    /// </summary>
    public override void OnInitialize()
    {
        base.OnInitialize();

        currentSurfaceIdx = -1;
        _currentHeroId = -1;
        currentHero = null;
        allowCutscene = true;

        soundSystem.OnInitialize();        
        
        // TraceCollider gets the null camera set until EnableInput, PauseInput or ResumeGame
        // assigns a real one.
        TraceCollider.Instance.cameras = TraceCollider.NullCameraData;

        dictItems = new Dictionary<int, BaseAdventureItem>();
        // A null entry or a repeated ItemId is logged and skipped. The first item with a given id
        // therefore wins, and later duplicates cannot be found by id.
        for (int i = 0; i < adventureItems.Count; i++)
        {
            if (adventureItems[i] == null)
                Debug.LogError(string.Format("Null adventureitem, index {0}", i), this);
            else if (dictItems.ContainsKey(adventureItems[i].ItemId))
                Debug.LogError(string.Format("Duplicate adventure id {0} found, name \"{1}\"", adventureItems[i].ItemId, adventureItems[i].Id), adventureItems[i]);
            else
                dictItems.Add(adventureItems[i].ItemId, adventureItems[i]);
        }

        dictSurfaces = new Dictionary<string, WalkSurface>();
        for (int i = 0; i < surfaces.Length; i++)
            dictSurfaces.Add(surfaces[i].name, surfaces[i]);

        cutsceneScript = CutsceneManager.Instance;        
        sceneEvaluator = BaseSceneEvaluator.CreateEvaluator(location);
        // A missing evaluator is only a warning, and sceneEvaluator stays null.
        if (sceneEvaluator == null)
            Debug.LogWarning(string.Format("Scene evaluator for {0} not found", location.ToString()));

        managerScript.ContinueGame(location);
        if (gameUI != null)
        {
            managerScript.StartUI(gameUI);
            // Variables 30011, 30012 and 30013 hold the amulet state of Flora, Water and Air, and
            // SetPowerVisible writes them. The last argument is true here and false in
            // SetPowerVisible.
            gameUI.amulet.SetAmuletState(AdventureManager.PowerType.Flora, AdventureManager.Instance.GetVariable(30011), true);
            gameUI.amulet.SetAmuletState(AdventureManager.PowerType.Water, AdventureManager.Instance.GetVariable(30012), true);
            gameUI.amulet.SetAmuletState(AdventureManager.PowerType.Air, AdventureManager.Instance.GetVariable(30013), true);
            this.SetupPower(AdventureManager.PowerType.Flora, managerScript.FloraPower, true);
            this.SetupPower(AdventureManager.PowerType.Water, managerScript.WaterPower, true);
            this.SetupPower(AdventureManager.PowerType.Air, managerScript.AirPower, true);
        }        
        InitializeSurfaces();

        isInitialized = true;
    }
    
    /// <summary>
    /// Runs every frame from Update and drops finished save jobs from the static table under its
    /// lock, which is what lets DataSaveGame accept that slot again. Keys are collected in
    /// _dictRemove first, because removing from a Dictionary while enumerating it throws. Jobs
    /// still Initialized or Saving stay in the table.
    /// </summary>
    private void UpdateSlots()
    {     
        _dictRemove.Clear();
        lock (saveGameSlots)
        {
            foreach (var kv in saveGameSlots)
            {
                switch (kv.Value.State)
                {
                    case ThreadedSaveGame.ThreadedSaveGameState.SaveOK:
                        if (DebuggerLog.AdventureScene)
                            Debug.Log(string.Format("Save \"{0}\" saved successfully", kv.Value.path));
                        _dictRemove.Add(kv.Key);
                        break;
                    case ThreadedSaveGame.ThreadedSaveGameState.SaveError:
                        Debug.Log(string.Format("Save \"{0}\" error while saving", kv.Value.path));
                        Debug.Log(kv.Value.ErrorMessage);
                        _dictRemove.Add(kv.Key);
                        break;                    
                }
            }

            for (int i = 0; i < _dictRemove.Count; i++)
                saveGameSlots.Remove(_dictRemove[i]);
        }
    }

    /// <summary>
    /// Pauses at once when the application is suspended. The IsPaused check matters because
    /// TogglePause flips the state and would otherwise unpause.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus && gameUI != null && !gameUI.pause.IsPaused)
        {
            this.TogglePause(true);
        }
    }

    /// <summary>
    /// Same as the pause handler, but triggered when the application loses focus.
    /// </summary>
    private void OnApplicationFocus(bool focusStatus)
    {
        if (!focusStatus && gameUI != null && !gameUI.pause.IsPaused)
        {
            this.TogglePause(true);
        }
    }


    /// <summary>
    /// Virtual; the base version hands off to gameUI.pause, so gameUI must be set.
    /// </summary>
    public virtual void TogglePause(bool immediate = false)
    {
        gameUI.pause.TogglePause(immediate);
    }

    /// <summary>
    /// Toggles pause from Escape or the gamepad start button, but only when the game is not paused,
    /// no fade is running, and the pause manager's state is something other than Transition.
    /// </summary>
    public virtual void GoBack()
    {
        if (!gameUI.pause.IsPaused && !fade.IsFading && gameUI.pause.state != PauseUI.PauseUIState.Transition)
            TogglePause(false);
    }

    /// <summary>
    /// Developer quick-save keys. Update maps F1 to slot 0 through F5 to slot 4, and holding
    /// loadModifier turns the key into a load.
    /// </summary>
    private KeyCode[] saveKeys = new KeyCode[] 
    { 
        KeyCode.F1, 
        KeyCode.F2, 
        KeyCode.F3,
        KeyCode.F4,
        KeyCode.F5
    };
    private KeyCode loadModifier = KeyCode.LeftShift;

    /// <summary>
    /// Each frame handles help hint timing, the back or pause input, finished save jobs and
    /// periodic saves, then the developer keys.
    /// </summary>
    public override void Update()
    {
        // A pending request is retried every frame. Only a successful hint records its time and
        // counts toward hintShownInARow.
        if (requestHelpHint)
        {
            bool s = RequestHelpHint();
            if (s)
            {
                requestHelpHint = false;
                lastHintDisplayTime = Time.time;
                hintShownInARow++;
            }
        }

        // The first hint waits firstHintDisplayInterval seconds without a variable access. For
        // example, with the last access at 30 s the request is raised just after 90 s.
        if (hintShownInARow == 0)
        {
            if (!requestHelpHint)
            {
                float lastVarTime = Time.time - AdventureManager.Instance.lastVariableAccessTime;
                if (lastVarTime > firstHintDisplayInterval)
                {
                    requestHelpHint = true;
                }
            }
        }
        else
        {
            // Later hints need both timers past nextHintDisplayInterval. For example, with a hint
            // at 100 s and the last access at 30 s, the next request comes just after 107 s. Any
            // variable access newer than the last hint resets the count, so the longer first
            // interval applies again.
            if (!requestHelpHint)
            {                
                float lastVarTime = Time.time - AdventureManager.Instance.lastVariableAccessTime;
                float lastHintTime = Time.time - lastHintDisplayTime;
                if (lastVarTime > nextHintDisplayInterval && lastHintTime > nextHintDisplayInterval)
                {
                    requestHelpHint = true;
                }
                else if (lastHintDisplayTime < AdventureManager.Instance.lastVariableAccessTime)
                    hintShownInARow = 0;
            }
            else
            {
                // A variable access newer than the last hint cancels a pending request and resets
                // the count.
                if (lastHintDisplayTime < AdventureManager.Instance.lastVariableAccessTime)
                {
                    hintShownInARow = 0;
                    requestHelpHint = false;
                }
            }
        }

        // && binds tighter than ||, so the gamepad start button counts only while
        // InputManager.AllowGamePad is true; Escape always counts.
        if (Input.GetKeyDown(KeyCode.Escape) || InputManager.AllowGamePad && Platform.InputManagerScript.start)
            GoBack();        

        // UpdateSlots runs before UpdateSaveGame, so a slot freed by a finished job can be reused
        // in the same frame.
        UpdateSlots();
        UpdateSaveGame();

        if (AdventureManager.IsDeveloper)
        {
            // Space toggles the time scale between 5 and 1, and any scale below 2 counts as
            // normal. PageDown toggles between 0.05 and 1.
            if (Input.GetKeyDown(KeyCode.Space))
            {                
                if (Time.timeScale < 2)
                    Time.timeScale = 5.0f;
                else
                    Time.timeScale = 1.0f;
            }

            if (Input.GetKeyDown(KeyCode.PageDown))
            { 
                if (Time.timeScale > 0.05f)
                    Time.timeScale = 0.05f;
                else
                    Time.timeScale = 1.0f;
            }

            for (int i = 0; i < saveKeys.Length; i++)
            {
                if (Input.GetKeyDown(saveKeys[i]))
                {
                    // KeyCode.F1 through F5 are consecutive enum values, so subtracting F1 gives 0
                    // for F1 and 4 for F5.
                    int slot = (int)saveKeys[i] - (int)KeyCode.F1;
                    bool useMod = Input.GetKey(loadModifier);
                    Debug.Log((useMod ? "Load" : "Save") + " game, slot " + slot);
                    if (useMod)
                        LoadGame(slot);
                    else
                        SaveGame(slot);
                    // At most one save or load per frame.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Latest memory snapshot from AdventureManager.MemorySaveGame. It is kept so SaveGameNow can
    /// still write something when saving is not allowed at that moment, and it is cleared after
    /// each disk write.
    /// </summary>
    private byte[] lastSaveGameData;
    private float lastSaveGame = -1f;
    private float lastDiskSaveGame;
    /// <summary>
    /// Seconds between memory snapshots, and seconds between disk auto-saves.
    /// </summary>
    private float saveGameInterval = 10f;
    private float lastDiskSaveGameInterval = 65f;
    /// <summary>
    /// Set true in Start. CanSaveGame requires it, so clearing it blocks new snapshots but not the
    /// writing of an older snapshot.
    /// </summary>
    public bool AllowSaveGame;

    /// <summary>
    /// Takes a memory snapshot every saveGameInterval seconds while CanSaveGame holds, and calls
    /// SaveGameNow every lastDiskSaveGameInterval seconds whether or not saving is allowed. With
    /// the defaults that means a snapshot every 10 s and a disk write every 65 s; while saving is
    /// blocked, the disk write uses the last snapshot taken.
    /// </summary>
    protected void UpdateSaveGame()
    {
        if (Time.time - lastSaveGame > saveGameInterval && CanSaveGame)
        {
            if (DebuggerLog.SaveGameSystem)
                Debug.Log("MEMORY SAVE");            
            lastSaveGameData = managerScript.MemorySaveGame();
            lastSaveGame = Time.time;
        }
        if (Time.time - lastDiskSaveGame > lastDiskSaveGameInterval)
        {
            Debug.Log("Auto-saving...");
            SaveGameNow();
        }
    }

    /// <summary>
    /// Writes to the effective slot for the last used save slot. It uses a fresh snapshot when
    /// CanSaveGame holds or force is set, otherwise the last memory snapshot, and returns false
    /// only when neither exists. Both timers restart after a write. The disk timer restarts even
    /// when nothing is written, so a blocked auto-save waits a full interval before trying again.
    /// </summary>
    public bool SaveGameNow(bool force=false)
    {
        bool isNowSaved = false;
        if (CanSaveGame || force)
        {
            Debug.Log("if (CanSaveGame || force)" + CanSaveGame + "|" + force);
            lastSaveGameData = managerScript.MemorySaveGame();
        }
        else if (lastSaveGameData != null)
        {
            Debug.Log(string.Format("USING MEMORY SAVEGAME, {0} SECONDS OLD", (Time.time - lastSaveGame)));
            if (DebuggerLog.SaveGameSystem)
                Debug.Log(string.Format("USING MEMORY SAVEGAME, {0} SECONDS OLD", (Time.time - lastSaveGame)));
        }

        if (lastSaveGameData != null)
        {
            Debug.Log("STAGE1: lastSaveGameDatat is not null, trying to save....");
            if(DebuggerLog.SaveGameSystem)
                Debug.Log("DISK SAVE");
            DataSaveGame(GetEffectiveSlot(ViolettPlayerPrefs.LastSaveGameSlot), lastSaveGameData);
            lastSaveGame = Time.time;
            lastDiskSaveGame = Time.time;
            // Cleared so a snapshot is never written twice; the next blocked save needs a new
            // snapshot from UpdateSaveGame.
            lastSaveGameData = null;
            isNowSaved = true;
        }
        else
        {
            lastDiskSaveGame = Time.time;
            Debug.Log("CANNOT SAVEGAME AND NO SAVEGAME IN MEMORY");
        }
        return isNowSaved;
    }

    /// <summary>
    /// Behaves like an auto-save. Without force, while saving is blocked it falls back to the
    /// memory snapshot.
    /// </summary>
    public void SaveFromGUIExit()
    {
        SaveGameNow();
    }

    
    /// <summary>
    /// One list is shared across all surfaces, so a collider listed in several surfaces is
    /// subscribed to the click handlers only once and does not fire twice per click.
    /// </summary>
    protected void InitializeSurfaces()
    {
        List<BroadcastCollider> allColliders = new List<BroadcastCollider>();
        for (int i = 0; i < surfaces.Length; i++)
            InitializeSurface(surfaces[i], allColliders);
    }

    /// <summary>
    /// Hides and disables every collider of the surface; walk and under colliders also get their
    /// click handler and the Walk cursor. Each of these objects must carry a Collider component,
    /// because GetComponent&lt;Collider&gt;() is dereferenced without a check.
    /// </summary>
    protected void InitializeSurface(WalkSurface surface, List<BroadcastCollider> allColliders)
    {
        for (int i = 0; i < surface.WalkColliders.Length; i++)
        {
            if (!allColliders.Contains(surface.WalkColliders[i]))
            {
                allColliders.Add(surface.WalkColliders[i]);
                if (surface.WalkColliders[i].GetComponent<Renderer>() != null)
                    (surface.WalkColliders[i].GetComponent<Renderer>()).enabled = false;
                surface.WalkColliders[i].gameObject.GetComponent<Collider>().enabled = false;
                surface.WalkColliders[i].Input += new BroadcastCollider.InputEventHandler(OnSurfaceInput);
                surface.WalkColliders[i].cursor = AdventureItemHintIcon.Walk;
            }
        }
        for (int i = 0; i < surface.UnderColliders.Length; i++)
        {
            if (!allColliders.Contains(surface.UnderColliders[i]))
            {
                allColliders.Add(surface.UnderColliders[i]);
                if (surface.UnderColliders[i].GetComponent<Renderer>() != null)
                    (surface.UnderColliders[i].GetComponent<Renderer>()).enabled = false;
                surface.UnderColliders[i].gameObject.GetComponent<Collider>().enabled = false;
                surface.UnderColliders[i].Input += new BroadcastCollider.InputEventHandler(OnSurfaceUnderInput);
                surface.UnderColliders[i].cursor = AdventureItemHintIcon.Walk;
            }
        }
        // Property meshes and walls are disabled but not subscribed; SetSurfaceEnabled switches
        // them back on together with the rest.
        for (int i = 0; i < surface.propertyMeshes.Length; i++)
        {
            if (surface.propertyMeshes[i].GetComponent<Renderer>() != null)
                (surface.propertyMeshes[i].GetComponent<Renderer>()).enabled = false;
            surface.propertyMeshes[i].gameObject.GetComponent<Collider>().enabled = false;
        }
        for (int i = 0; i < surface.wallColliders.Length; i++)
        {
            if (surface.wallColliders[i].GetComponent<Renderer>() != null)
                (surface.wallColliders[i].GetComponent<Renderer>()).enabled = false;
            surface.wallColliders[i].enabled = false;
        }
    }

    protected void UninitializeSurfaces()
    {
        for (int i = 0; i < surfaces.Length; i++)   
            UninitializeSurface(surfaces[i]);
    }

    /// <summary>
    /// Removing a newly built delegate works because delegate equality compares target and method,
    /// so it matches the handler added in InitializeSurface.
    /// </summary>
    protected void UninitializeSurface(WalkSurface surface)
    {
        for (int i = 0; i < surface.WalkColliders.Length; i++)
            surface.WalkColliders[i].Input -= new BroadcastCollider.InputEventHandler(OnSurfaceInput);
        for (int i = 0; i < surface.UnderColliders.Length; i++)
            surface.UnderColliders[i].Input -= new BroadcastCollider.InputEventHandler(OnSurfaceUnderInput);
    }
     
    /// <summary>
    /// Reacts only to release. With no hero or no controller the click is ignored. When a cutscene
    /// may start, it stops the current cutscene, drops any held inventory item, and sends
    /// TraceCollider's hit point to the controller's under-click handler.
    /// </summary>
    protected virtual void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (inputPhase != InputPhase.InputEnded) return;
        if (CurrentHero == null || CurrentHero.NPCController == null)
        {
            return;
        }

        if (CanPlayCutscene)
        {
            cutsceneScript.StopCutscene();
            AdventureScene.Instance.InventoryCancelUse();
            CurrentHero.NPCController.OnUnderClicked(TraceCollider.Instance.Hit.point);
        }
    }

    /// <summary>
    /// Same gate as OnSurfaceUnderInput, but the hit point goes to OnNavMeshClicked.
    /// </summary>
    protected virtual void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (inputPhase != InputPhase.InputEnded) return;
        if (CurrentHero == null || CurrentHero.NPCController == null)
        {
            return;
        }

        if (CanPlayCutscene)
        {
            cutsceneScript.StopCutscene();
            AdventureScene.Instance.InventoryCancelUse();
            CurrentHero.NPCController.OnNavMeshClicked(TraceCollider.Instance.Hit.point);
        }
    }

    /// <summary>
    /// Does nothing if the index is already current. Otherwise it disables the old surface, records
    /// the new index here and in AdventureManager.ActiveWalkMesh for saving, and enables the new
    /// surface when the index is in range. Passing -1 leaves no surface enabled.
    /// </summary>
    public void EnableSurface(int index)
    {
        if (currentSurfaceIdx == index)
        {
            return;
        }
        if (currentSurfaceIdx >= 0)
            SetSurfaceEnabled(CurrentSurface, false);

        currentSurfaceIdx = index;
        managerScript.ActiveWalkMesh = currentSurfaceIdx;
        if (currentSurfaceIdx >= 0 && currentSurfaceIdx < surfaces.Length)        
            SetSurfaceEnabled(CurrentSurface, true);
    }

    /// <summary>
    /// Switches only colliders; the renderers stay hidden as InitializeSurface left them.
    /// </summary>
    protected void SetSurfaceEnabled(WalkSurface surface, bool state)
    {
        for (int i = 0; i < surface.WalkColliders.Length; i++)
            surface.WalkColliders[i].gameObject.GetComponent<Collider>().enabled = state;

        for (int i = 0; i < surface.UnderColliders.Length; i++)
            surface.UnderColliders[i].gameObject.GetComponent<Collider>().enabled = state;

        for (int i = 0; i < surface.propertyMeshes.Length; i++)
            surface.propertyMeshes[i].gameObject.GetComponent<Collider>().enabled = state;

        for (int i = 0; i < surface.wallColliders.Length; i++)
            surface.wallColliders[i].enabled = state;
    }

    /// <summary>
    /// Returns null both for an unknown id and for an item of another type; only the unknown case
    /// logs a warning.
    /// </summary>
    public T GetAdventureItem<T>(int itemId) where T : BaseAdventureItem
    {
        return GetAdventureItem(itemId) as T;
    }

    /// <summary>
    /// Needs dictItems, so it must not be called before OnInitialize.
    /// </summary>
    public BaseAdventureItem GetAdventureItem(int itemId)
    {        
        BaseAdventureItem res = null;
        if (!dictItems.TryGetValue(itemId, out res))        
            Debug.LogWarning(string.Format("Adventure item id {0} not found", itemId));                
        return res;
    }    

    /// <summary>
    /// Linear search by name. Returns true with the first matching index, which EnableSurface
    /// accepts, or false with id -1.
    /// </summary>
    public bool FindWalkMesh(string walkMeshName, out int id)
    {
        id = -1;
        for (int i = 0; i < surfaces.Length; i++)
        {
            if (surfaces[i] != null && surfaces[i].name.Equals(walkMeshName))
            {
                id = i;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same search over areas, returning the first index whose name matches.
    /// </summary>
    public bool FindWalkArea(string areaName, out int id)
    {
        id = -1;
        for (int i = 0; i < areas.Length; i++)
        {
            if (areas[i] != null && areas[i].name.Equals(areaName))
            {
                id = i;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same search over talks; the index it returns is what PlayTalk expects.
    /// </summary>
    public bool FindTalk(string talkName, out int id)
    {
        id = -1;
        for (int i = 0; i < talks.Length; i++)
        {
            if (talks[i] != null && talks[i].name.Equals(talkName))
            {
                id = i;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An itemId of -1 means the item the player is holding, and the count left in the manager then
    /// goes to inventory.UseItem. Any other id updates that inventory slot through SetItem with the
    /// count RemoveInventory returns. If -1 is given while nothing is held, -1 is passed on as an
    /// ordinary id.
    /// </summary>
    public void InventoryRemove(int itemId, int count)
    {
        if (DebuggerLog.AdventureScene)
            Debug.Log(string.Format("InventoryRemove id {0}, nr {1} use {2}", itemId, count, itemId == -1));
        bool use = false;
        if (itemId == -1 && gameUI.inventory.itemHeld != null)
        {
            itemId = gameUI.inventory.itemHeld.id;
            use = true;
        }
        if (use)
        {
            int c = managerScript.RemoveInventory(itemId, count);
            gameUI.inventory.UseItem(c);
        }
        else
        {
            int c = managerScript.RemoveInventory(itemId, count);
            gameUI.inventory.SetItem(itemId, c);
        }
    }
    
    /// <summary>
    /// Adds nr of the item to the manager's inventory and shows the new total. A power ball whose
    /// amulet power is already active is never added.
    /// </summary>
    public void InventorySet(int itemId, string frameName, int nr)
    {
        if (DebuggerLog.AdventureScene)
        {
            Debug.Log(string.Format("InventorySet id {0}, frameName {1}, nr {2}", itemId, frameName, nr));
        }

        if (IsActiveAmuletPowerBall(itemId))
        {
            return;
        }

        int c = managerScript.AddInventory(itemId, frameName, nr);
        gameUI.inventory.SetItem(itemId, c);
    }

    /// <summary>
    /// Items 1, 2 and 3 are the Flora, Water and Air balls, matching GetPowertAdventureItemId, and
    /// their amulet variables are 30011 to 30013. State 2 is the one in which SetPowerVisible
    /// applies the power. &amp; binds tighter than |, so this reads as three id-and-state pairs,
    /// and the non-short-circuit operators read all three variables on every call.
    /// </summary>
    private bool IsActiveAmuletPowerBall(int itemId)
    {
        if (itemId == 1 & AdventureManager.Instance.GetVariable(30011) == 2
            | itemId == 2 & AdventureManager.Instance.GetVariable(30012) == 2
            | itemId == 3 & AdventureManager.Instance.GetVariable(30013) == 2)
        {
            return true;
        }

        return false;
    }

    public void InventoryCancelUse()
    {
        gameUI.inventory.DropItem(true);
    }

    /// <summary>
    /// Stores the state in the power's amulet variable and updates the amulet. State 2 also applies
    /// the stored power value and, if the power's ball is in the UI inventory, removes it, passing
    /// int.MinValue as the count. Other power types change nothing, and GetPowertAdventureItemId
    /// then gives -1.
    /// </summary>
    public void SetPowerVisible(AdventureManager.PowerType powerType, int powerState)
    {
        if (DebuggerLog.AdventureScene)
            Debug.Log(string.Format("SetPowerVisible \"{0}\", visible {1}", powerType, powerState));
        switch (powerType)
        {
            case AdventureManager.PowerType.Flora:
                AdventureManager.Instance.SetVariable(30011, powerState);
                gameUI.amulet.SetAmuletState(AdventureManager.PowerType.Flora, powerState, false);
                if (powerState == 2)
                    this.SetupPower(AdventureManager.PowerType.Flora, managerScript.FloraPower);
                break;
            case AdventureManager.PowerType.Water:
                AdventureManager.Instance.SetVariable(30012, powerState);
                gameUI.amulet.SetAmuletState(AdventureManager.PowerType.Water, powerState, false);
                if (powerState == 2)
                    this.SetupPower(AdventureManager.PowerType.Water, managerScript.WaterPower);
                break;
            case AdventureManager.PowerType.Air:
                AdventureManager.Instance.SetVariable(30013, powerState);
                gameUI.amulet.SetAmuletState(AdventureManager.PowerType.Air, powerState, false);
                if (powerState == 2)
                    this.SetupPower(AdventureManager.PowerType.Air, managerScript.AirPower);
                break;
        }
        if (powerState == 2 & managerScript.HasUIItem(GetPowertAdventureItemId(powerType)))
            this.InventoryRemove(GetPowertAdventureItemId(powerType), int.MinValue);
    }

    /// <summary>
    /// Throws UnityException for any type other than the three powers.
    /// </summary>
    public int GetPower(AdventureManager.PowerType powerType)
    {
        switch (powerType)
        {
            case AdventureManager.PowerType.Flora:
                return managerScript.FloraPower;
            case AdventureManager.PowerType.Water:
                return managerScript.WaterPower;
            case AdventureManager.PowerType.Air:
                return managerScript.AirPower;
            default:
                throw new UnityException("Unsupported power " + powerType.ToString());
        }
    }

    /// <summary>
    /// Stores the value, then checks the achievement thresholds against all three powers, not only
    /// the changed one. Any call can therefore grant achievements whose thresholds were already
    /// met. The checks use integer arithmetic: power * 2 &gt;= 71 means 36 or more, since 35 gives
    /// 70, and sum * 2 &gt;= 213 means 107 or more. FloorToInt gives 63 and 191, and the last check
    /// needs a sum of 212.
    /// </summary>
    public void SetPower(AdventureManager.PowerType powerType, int power)
    {
        switch (powerType)
        {
            case AdventureManager.PowerType.Flora:
                managerScript.FloraPower = power;
                break;
            case AdventureManager.PowerType.Water:
                managerScript.WaterPower = power;
                break;
            case AdventureManager.PowerType.Air:
                managerScript.AirPower = power;
                break;
        }

        if (managerScript.AirPower * 2 >= 71)
            Instance.SetAchievement(string.Empty, (int)AchievementType.CzeladnikMocyPowietrza);
        if (managerScript.FloraPower * 2 >= 71)
            Instance.SetAchievement(string.Empty, (int)AchievementType.CzeladnikMocyZiemii);
        if (managerScript.WaterPower * 2 >= 71)
            Instance.SetAchievement(string.Empty, (int)AchievementType.CzeladnikMocyWody);
        if ((managerScript.AirPower + managerScript.WaterPower + managerScript.FloraPower) * 2 >= 213)
            Instance.SetAchievement(string.Empty, (int)AchievementType.CzeladnikZywiolow);
        if (managerScript.AirPower >= Mathf.FloorToInt(63.9f))
            Instance.SetAchievement(string.Empty, (int)AchievementType.WladcaMocyPowietrza);
        if (managerScript.FloraPower >= Mathf.FloorToInt(63.9f))
            Instance.SetAchievement(string.Empty, (int)AchievementType.WladcaMocyZiemii);
        if (managerScript.WaterPower >= Mathf.FloorToInt(63.9f))
            Instance.SetAchievement(string.Empty, (int)AchievementType.WladcaMocyWody);
        if (managerScript.AirPower + managerScript.WaterPower + managerScript.FloraPower >= Mathf.FloorToInt(191.7f))
            Instance.SetAchievement(string.Empty, (int)AchievementType.WladcaZywiolow);
        if (managerScript.AirPower + managerScript.WaterPower + managerScript.FloraPower >= 212)
            Instance.SetAchievement(string.Empty, (int)AchievementType.MocyPrzybywaj);
    }

    /// <summary>
    /// Inventory item ids of the power balls; -1 for any other type.
    /// </summary>
    public int GetPowertAdventureItemId(AdventureManager.PowerType powerType)
    {
        switch (powerType)
        {
            case AdventureManager.PowerType.Flora:
                return 1;
            case AdventureManager.PowerType.Water:
                return 2;
            case AdventureManager.PowerType.Air:
                return 3;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Adds val to the current power through SetupPower, which clamps it. If medalion lacks this
    /// power's bit, the same amount is also added to inventory as the power's ball. The bit is 1
    /// shifted left by the type's value, so a value of 2 gives mask 4.
    /// </summary>
    public void IncPower(AdventureManager.PowerType powerType, int val = 1)
    {
        if (DebuggerLog.AdventureScene)
            Debug.Log(string.Format("IncPower \"{0}\", val {1}", powerType, val));
        int p = this.GetPower(powerType);
        this.SetupPower(powerType, p + val);

        AdventureManager.PowerMask mask = (AdventureManager.PowerMask)(1 << (int)powerType);
        if ((managerScript.medalion & mask) == AdventureManager.PowerMask.None)
        {
            switch (powerType)
            {
                case AdventureManager.PowerType.Flora:                    
                    InventorySet(1, "flora", val);
                    break;
                case AdventureManager.PowerType.Water:                    
                    InventorySet(2, "water", val);
                    break;
                case AdventureManager.PowerType.Air:                    
                    InventorySet(3, "air", val);
                    break;
            }
        }
    }

    /// <summary>
    /// Clamps the power to 0..MAX_POWER for this type; with a maximum of 50, a request for 53
    /// stores 50 and a negative request stores 0. Whenever gameUI exists it updates the amulet bar
    /// and adds 20 hint experience, even if the value did not change. It then stores the value
    /// through SetPower.
    /// </summary>
    public void SetupPower(AdventureManager.PowerType powerType, int power, bool now = false)
    {
        int idx = (int)powerType;
        int maxPower = AdventureManager.MAX_POWER[(int)powerType];
        power = Mathf.Clamp(power, 0, maxPower);
        if (DebuggerLog.AdventureScene)
            Debug.Log(string.Format("IncPower \"{0}\", power {1}, val {2}",
                powerType, power, (float)power / (float)maxPower));
        if (gameUI != null)
        {
            gameUI.amulet.SetAmuletPower(powerType, power, maxPower, now);
            if (gameUI.hints != null)
                gameUI.hints.HintExpPlus(20);
        }

        SetPower(powerType, power);
    }

    /// <summary>
    /// Can we play cutscene
    /// </summary>
    public virtual bool CanPlayCutscene
    {
        // True when no cutscene plays or the current one can be broken, AllowCutscene is set, and
        // there is either no hero or a hero whose controller allows cutscenes and
        // AllowGamePadFromDetector. False while cutsceneScript is null, for example after
        // SceneLeaveLocation.
        get
        {
            if (cutsceneScript == null)
                return false;
            return
                (!cutsceneScript.IsPlaying || cutsceneScript.CanBreak)
                 && AllowCutscene
                 && (CurrentHero == null || (CurrentHero != null && CurrentHero.NPCController.CanPlayCutscene && CurrentHero.NPCController.AllowGamePadFromDetector)
            );
        }
    }

    public virtual bool CanPlayCutsceneBezDrabin
    {
        // Same as CanPlayCutscene, but without the hero condition and without the null check on
        // cutsceneScript.
        get
        {
            return (!cutsceneScript.IsPlaying || cutsceneScript.CanBreak) && AllowCutscene;            
        }
    }

    public virtual bool CanPlayCutsceneNoBreak
    {
        // Stricter than CanPlayCutscene: any playing cutscene blocks, even one that can be broken.
        get
        {
            return (cutsceneScript != null && !cutsceneScript.IsPlaying) && AllowCutscene;
        }
    }

    public virtual bool CanSaveGame
    {
        // Asks CutsceneManager.Instance directly rather than cutsceneScript. It also needs
        // AllowSaveGame and, when there is a hero, that controller's CanSave.
        get
        {          
            return
                !CutsceneManager.Instance.IsPlaying && AllowSaveGame &&
                (CurrentHero == null || (CurrentHero != null && CurrentHero.NPCController.CanSave));
        }
    }

    /// <summary>
    /// Plays the cutscene.
    /// </summary>
    /// <param name="cutsceneId">Cutscene identifier.</param>
    public RootCutscene PlayCutscene(int cutsceneId, bool stopHero = true)
    {        
        // With stopHero, the hero stops and the running cutscene is stopped first. With false, the
        // new cutscene is handed to the manager while the current one keeps going. The
        // RootCutscene the manager returns goes back to the caller, and UseItem inspects it.
        if (stopHero && Instance.CurrentHero != null)
            Instance.CurrentHero.NPCController.Stop(false);        
        if (stopHero)
            cutsceneScript.StopCutscene();
        
        return cutsceneScript.PlayCutscene(cutsceneId);
    }

    /// <summary>
    /// Sets the location of the new scene.
    /// </summary>
    public virtual void SetLocation(Location targetLocation)
    {
        // The location being left becomes the back location.
        SetLocation(targetLocation, managerScript.currentLocation);        
    }

    /// <summary>
    /// Cuts input and starts a 1 second fade-out. ChangeSceneLoading runs when the fade finishes
    /// and loads the loading scene. The manager is told about the move now, before the fade ends.
    /// </summary>
    public virtual void SetLocation(Location targetLocation, Location backLocation)
    {
        DisableInput();
        Platform.InputManagerScript.Disable();
        fade.FadeFinished += ChangeSceneLoading;
        fade.FadeOut(1.0f);

        AdventureManager.Instance.SetLocation(location, targetLocation, backLocation);        
    }

    /// <summary>
    /// Same sequence with Location.Movie as the target; the movie name is stored on the manager for
    /// the next scene.
    /// </summary>
    public virtual void SetMovieLocation(Location backLocation, string movieName)
    {
        DisableInput();
        Platform.InputManagerScript.Disable();
        fade.FadeFinished += ChangeSceneLoading;
        fade.FadeOut(1.0f);

        AdventureManager.Instance.SetLocation(location, Location.Movie, backLocation);
        AdventureManager.Instance.MovieName = movieName;
    }

    /// <summary>
    /// A negative slot means the last used slot. So 2 gives 2, -1 with a last slot of 3 gives 3,
    /// and -1 with a last slot of -1 gives 0 plus a warning.
    /// </summary>
    public int GetEffectiveSlot(int slot)
    {
        int ns = slot < 0 ? ViolettPlayerPrefs.LastSaveGameSlot : slot;
        if (ns < 0)
        {
            Debug.LogWarning("Effective slot out of bounds");
            ns = 0;
        }
        return ns;
    }

    /// <summary>
    /// Snapshots the game in the given mode and writes it to the effective slot. An enter-scene
    /// save also fills the location's auto-save slot, location value plus 10 (value 4 gives slot
    /// 14). That slot is written only when its file does not exist yet, so it keeps the first
    /// entry.
    /// </summary>
    public virtual void SaveGame(int slot = -1, AdventureManager.SaveMode saveMode = AdventureManager.SaveMode.Normal, bool now = false)
    {        
        int nSlot = GetEffectiveSlot(slot);
        if (DebuggerLog.SaveGameSystem)
            Debug.Log(string.Format("SAVEGAME {0}, Mode {1}, Now {2}", nSlot, saveMode, now));
        byte[] sd = managerScript.MemorySaveGame(saveMode);
        DataSaveGame(nSlot, sd, now);

        if (saveMode == AdventureManager.SaveMode.EnterScene)
        {
            int nAutoSaveSlot = ((int)location + 10);
            if (!Platform.Current.IsFileExists(Platform.Current.GetSaveGameFilePath(nAutoSaveSlot, false)))
                DataSaveGame(nAutoSaveSlot, sd, now);
        }
    }

    /// <summary>
    /// Static table of save jobs by slot, shared with worker threads and locked around adds and
    /// removals. An entry stays until UpdateSlots sees it finished.
    /// </summary>
    static Dictionary<int, ThreadedSaveGame> saveGameSlots = new Dictionary<int, ThreadedSaveGame>();
    /// <summary>
    /// Scratch list reused by UpdateSlots and cleared at the start of each call.
    /// </summary>
    static List<int> _dictRemove = new List<int>();

    /// <summary>
    /// Refuses a slot that still has a job in the table: it logs a warning, returns, and this data
    /// is not written. Otherwise it registers a ThreadedSaveGame and runs it on the thread pool
    /// when now is set and the platform enables threaded saving, or synchronously on this thread. A
    /// synchronous save keeps its entry until the next UpdateSlots, so a second save to the same
    /// slot in one frame is refused.
    /// </summary>
    public void DataSaveGame(int slot, byte[] data, bool now = false)
    {
        if (saveGameSlots.ContainsKey(slot))
        {
            Debug.LogWarning("Slot being used for saving...adding to queue");
            return;
        }
        var ts = new ThreadedSaveGame(slot, Platform.Current.GetSaveGameFilePath(slot, false), 
            Platform.Current.GetSaveGameFilePath(slot, true), data);
        lock (saveGameSlots)
        {            
            saveGameSlots.Add(slot, ts);
        }
        if (now && Platform.Current.EnableTheadedSave)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(SaveGameThreadProc), ts);
        }
        else
            SaveGameThreadProc(ts);
    }

    /// <summary>
    /// WaitCallback entry point. Save catches its own exceptions, so nothing escapes onto a pool
    /// thread.
    /// </summary>
    private static void SaveGameThreadProc(object stateInfo)
    {
        ThreadedSaveGame ts = (ThreadedSaveGame)stateInfo;
        ts.Save();
    }

    /// <summary>
    /// One pending write of a save slot. Its State moves from Initialized to Saving, then to SaveOK
    /// or SaveError, and UpdateSlots reads it on the main thread.
    /// </summary>
    internal class ThreadedSaveGame
    {
        internal int slot;
        internal string path;
        internal string tempPath;
        internal byte[] saveGameData;

        internal enum ThreadedSaveGameState
        {
            Initialized,
            Saving,
            SaveOK,
            SaveError,
        }
        ThreadedSaveGameState state = ThreadedSaveGameState.Initialized;
        string errorMessage;
        internal int counter = 1;

        internal ThreadedSaveGame(int slot, string path, string tempPath, byte[] saveGameStream)
        {
            this.slot = slot;
            this.path = path;
            this.tempPath = tempPath;
            saveGameData = saveGameStream;
            State = ThreadedSaveGameState.Initialized;
        }

        /// <summary>
        /// The synchronized accessors lock on the instance, so the main thread and the worker do
        /// not access the value at the same moment.
        /// </summary>
        internal string ErrorMessage
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get { return errorMessage; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { errorMessage = value; }
        }

        internal ThreadedSaveGameState State
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get { return state; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { state = value; }
        }

        /// <summary>
        /// Any exception from SaveNow ends in SaveError with the exception text instead of
        /// propagating.
        /// </summary>
        internal void Save()
        {        
            try
            {
                State = ThreadedSaveGameState.Saving;
                SaveNow();                
                State = ThreadedSaveGameState.SaveOK;
                errorMessage = string.Empty;
            }
            catch (Exception e)
            {                
                State = ThreadedSaveGameState.SaveError;
                errorMessage = e.ToString();
            }
        }

        /// <summary>
        /// Recomputes both paths from the slot. With ShouldWriteTempFirst the data goes to the temp
        /// file, then any existing save is deleted and the temp file moved into place, so a failed
        /// write leaves the old save untouched. Otherwise the temp path is the final path and the
        /// data is written directly.
        /// </summary>
        internal void SaveNow()
        {
            string path = Platform.Current.GetSaveGameFilePath(slot, false);
            string tempPath = Platform.Current.GetSaveGameFilePath(slot, Platform.Current.ShouldWriteTempFirst);
            
            Platform.Current.WriteFile(tempPath, saveGameData);            
            if (Platform.Current.ShouldWriteTempFirst)
            {                
                if (Platform.Current.IsFileExists(path))
                    Platform.Current.DeleteFile(path);
                Platform.Current.MoveFile(tempPath, path);
            }            
        }
    }

    /// <summary>
    /// Remembers the slot, cuts input and fades out for 1 second; OnBeginGameLoad starts the actual
    /// load when the fade ends.
    /// </summary>
    public virtual void LoadGame(int slot)
    {        
        _saveSlot = slot;
        DisableInput();
        fade.FadeFinished += OnBeginGameLoad;
        fade.FadeOut(1.0f);
    }    

    /// <summary>
    /// Slot carried from LoadGame to OnBeginGameLoad across the fade.
    /// </summary>
    int _saveSlot;

    /// <summary>
    /// Developer overlay showing save permission, the last slot, cursor blocking, and whether the
    /// hero's navigation agent is still computing a path.
    /// </summary>
    private void OnGUI()
    {
        if (AdventureManager.IsDeveloper)
        {
            GUILayout.Label("");
            GUILayout.Label(
                string.Format("Can save: {0}, slot: {1}, block: {2}, agent: {3}",
                CanSaveGame,
                ViolettPlayerPrefs.LastSaveGameSlot,
                cutsceneScript != null ? cutsceneScript.cutscenesBlockCursor.ToString() : "NULL",
                Instance.CurrentHero == null ? "NULL" : Instance.CurrentHero.NPCController.Agent.pathPending.ToString()
                )
           );
        }
    }

    /// <summary>
    /// Unsubscribes itself first, so it runs once per fade. The manager is given the slot to load
    /// before the scene is left and the loading scene started.
    /// </summary>
    private void OnBeginGameLoad(FadeType fadeType)
    {
        fade.FadeFinished -= OnBeginGameLoad;
        managerScript.LoadGame(_saveSlot);
        
        SceneLeaveLocation();

        SceneManager.LoadScene("loading");
    }

    /// <summary>
    /// One-shot handler for SetLocation and SetMovieLocation: unsubscribes, leaves the location,
    /// then loads the loading scene.
    /// </summary>
    private void ChangeSceneLoading(FadeType fadeType)
    {
        if (DebuggerLog.AdventureScene) Debug.Log("ChangeScene ");
        fade.FadeFinished -= ChangeSceneLoading;
        SceneLeaveLocation();

        SceneManager.LoadScene("loading");
    }

    /// <summary>
    /// Lets the manager and every item leave, and drops the cutscene and sound references. It then
    /// calls the static LeaveLocation of both systems and clears the cached instance, so Instance
    /// finds the next scene's component. Afterwards, members that use cutsceneScript or soundSystem
    /// must not run.
    /// </summary>
    private void SceneLeaveLocation()
    {
        managerScript.LeaveLocation();
        for (int i = 0; i < adventureItems.Count; i++)
            adventureItems[i].LeaveLocation();        
        cutsceneScript = null;
        soundSystem = null;
        CutsceneManager.LeaveLocation();
        SoundSystem.LeaveLocation();
        instance = null;
    }

    private int lastTalkId = -1;

    /// <summary>
    /// talkId is an index into talks and is not range checked. It is remembered so StopCurrentTalk
    /// can stop that talk later.
    /// </summary>
    public AdventureTalk PlayTalk(int talkId, string speech = null)
    {
        lastTalkId = talkId;
        talks[talkId].StartTalk(speech);        
        return talks[talkId];
    }

    public void StopCurrentTalk()
    {        
        // Stops the last started talk only while it is still playing; the range check covers -1
        // before any talk has started.
        if (lastTalkId >=0 && lastTalkId < talks.Length && talks[lastTalkId].IsPlaying)
        {
            talks[lastTalkId].StopTalk();
        }
    }

    public void SetAreaActive(int areaId, bool state)
    {
        areas[areaId].gameObject.SetActive(state);
    }

    /// <summary>
    /// Stops scaled time and sound effects and gives TraceCollider the pause cameras. ResumeGame
    /// restores a time scale of 1, which overrides any developer scale set in Update.
    /// </summary>
    public void PauseGame()
    {
        Time.timeScale = 0;
        TraceCollider.Instance.cameras = pauseCameraData;
        soundSystem.PauseSFX();
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        TraceCollider.Instance.cameras = playingCameraData;
        soundSystem.Resume();
    }

    /// <summary>
    /// Restores the playing camera set and allows gamepad input. DisableInput swaps in the null
    /// camera set without touching AllowGamePad.
    /// </summary>
    public virtual void EnableInput()
    {
        TraceCollider.Instance.cameras = playingCameraData;
        InputManager.AllowGamePad = true;
    }

    public virtual void DisableInput()
    {        
        TraceCollider.Instance.cameras = TraceCollider.NullCameraData;
    }

    /// <summary>
    /// Keeps input working on the pause cameras, so the pause menu stays usable.
    /// </summary>
    public void PauseInput()
    {        
        TraceCollider.Instance.cameras = pauseCameraData;
        InputManager.AllowGamePad = true;
    }

    /// <summary>
    /// Each call subscribes OnFadeFinished, which unsubscribes itself when it runs. Input stays off
    /// until then, and is switched back on when the finished fade is a FadeIn (the screen is clear).
    /// </summary>
    public void Fade(FadeType fadeType, float speed)
    {         
        fade.StartFade(fadeType, speed);
        fade.FadeFinished += OnFadeFinished;
        DisableInput();
        Platform.InputManagerScript.Disable();
    }

    public void SetSkin(AdventureItemData item, string skinName)
    {
        item.skinName = skinName;
    }

    /// <summary>
    /// Without a skin name nothing is loaded. The localized prefab is instantiated under the skin
    /// name. If it carries a BaseAdventureItem with a new ItemId, that item is listed, initialized,
    /// registered, and given the cutscenes the cutscene manager holds for item.id. A duplicate id
    /// is logged, and the copy stays in the scene unregistered.
    /// </summary>
    public void PreloadItem(AdventureItemData item)
    {
        if (string.IsNullOrEmpty(item.skinName))
            return;
        if (DebuggerLog.AdventureScene)
            Debug.Log(string.Format("Preloading \"{0}\"", item.skinName));
        
        GameObject go = Localization.current.LoadLocalizedItem(item.skinName) as GameObject;
        
        if (go != null)
        {            
            go = Instantiate<GameObject>(go);
            go.name = item.skinName;
            BaseAdventureItem ai = go.GetComponent<BaseAdventureItem>();
            if (ai != null)
            {
                if (dictItems.ContainsKey(ai.ItemId))
                {
                    Debug.LogError(string.Format("Preload: Duplicate adventure id {0} found, name \"{1}\"", ai.ItemId, ai.Id), ai);
                    return;
                }                
                adventureItems.Add(ai);
                ai.OnInitialize();
                dictItems.Add(ai.ItemId, ai);

                List<RootCutscene> cuts = cutsceneScript.ConsumeOprhanedCutscenes(item.id);
                if (cuts != null)
                {
                    foreach (var c in cuts)
                    {
                        c.Initialize();
                        ai.AddCutscene(c);
                    }
                }
            }
        }
    }

    protected virtual void OnFadeFinished(FadeType fadeType)
    {        
        fade.FadeFinished -= OnFadeFinished;        
        if (fadeType == FadeType.FadeIn)
        {
            EnableInput();
            Platform.InputManagerScript.Enable();
        }
    }

    #region Level Saving

    /// <summary>
    /// Writes the number of items after index 0, then each item's ItemId followed by its own data;
    /// index 0 is not written. Read matches items by id, so the order on disk need not follow the
    /// list.
    /// </summary>
    public override void Write(GameBinaryWriter writer)
    {
        base.Write(writer);
        writer.Write(adventureItems.Count - 1);
        for (int i = 1; i < adventureItems.Count; i++)
        {
            writer.Write(adventureItems[i].ItemId);
            adventureItems[i].Write(writer);
        }
    }

    /// <summary>
    /// Every saved id must exist in dictItems when reading, including preloaded items. An unknown
    /// id throws UnityException and stops the load, since the stream holds no length that would let
    /// the reader skip that item's data.
    /// </summary>
    public override void Read(GameBinaryReader reader)
    {
        base.Read(reader);
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
        {            
            int itemId = reader.ReadInt32();
            BaseAdventureItem item = GetAdventureItem(itemId);
            if (item == null)
                throw new UnityException(string.Format("Unknown scene item id {0}", itemId));
            item.Read(reader);
        }
    }
    #endregion

    #region Talks, items and doors

    /// <summary>
    /// Ignored without a hero. mogeBezDrabin chooses the gate: CanPlayCutsceneBezDrabin, which
    /// skips the hero's controller checks, or the full CanPlayCutscene. The hero picks a cutscene
    /// for the mode, and only a non-negative id is played.
    /// </summary>
    public void OnDoorCollider(Collider other, AdventureCutsceneMode mode, bool mogeBezDrabin)
    {
        if (CurrentHero != null)
        {
            if ((CanPlayCutscene && !mogeBezDrabin) || (CanPlayCutsceneBezDrabin && mogeBezDrabin) )
            {
                int cutId = CurrentHero.PlayCutscenesChecked(mode, false);
                if (cutId >= 0)
                    cutsceneScript.PlayCutscene(cutId);
            }
        }
    }

    public BaseAdventureItem GetItemByTag(string tag)
    {
        return CurrentHero;
    }

    /// <summary>
    /// Needs a hero with ViolettLookScript; otherwise it warns and leaves the stored look
    /// unchanged. On success it stores the look in variable 30021, which Start reads back both on
    /// entry and after loading.
    /// </summary>
    public void SetViolettLook(ViolettNPCConfigurableLook look)
    {
        if (DebuggerLog.AdventureScene)
            Debug.Log("--------------------------------- Setting violett look: " + look);
        if (CurrentHero == null)
        {
            Debug.LogWarning("SetViolettLook needs violett as hero");
            return;
        }
        ViolettLookScript script = CurrentHero.GetComponent<ViolettLookScript>();
        if (script == null)
        {
            Debug.LogWarning("Hero does not have look ViolettLookScript");
            return;
        }
        script.CurrentLook = look;
        managerScript.SetVariable(30021, (int)look);
    }

    /// <summary>
    /// Linear search; the first item that claims the collider wins.
    /// </summary>
    public BaseAdventureItem GetItemContainingBroadcastCollider(BroadcastCollider bcoll)
    {
        for (int i = 0; i < adventureItems.Count; i++)
        {
            if (adventureItems[i].HasBroadcastCollider(bcoll))
                return adventureItems[i];
        }
        return null;
    }

    /// <summary>
    /// Fires ItemUsed first, even for null, and a null target plays the no-no reaction. The target
    /// is the collider's own BaseAdventureItem or the item that lists the collider. useWithId is
    /// stored as the manager's InventoryItem before OnUse, so the item can choose a cutscene for
    /// it. Returns true only when a cutscene started and either still plays or reports
    /// AnyMinigfullCutscenePlayed. Otherwise the item's flags pick the hmm reaction first, then the
    /// no-no one.
    /// </summary>
    public bool UseItem(BroadcastCollider item, int useWithId)
    {
        OnItemUsed(item);
        if (item == null)
        {            
            PlayViolettNoNoCutscene();
            return false;
        }
        if (DebuggerLog.AdventureScene)
            Debug.Log(string.Format("Use Item \"{0}\"", item.name));
        BaseAdventureItem ai = item.GetComponent<BaseAdventureItem>();

        if (ai == null)
        {
            ai = GetItemContainingBroadcastCollider(item);
            if (ai == null)
                return false;
        }
        if (DebuggerLog.AdventureScene) Debug.Log("Set inv item to: " + useWithId);

        managerScript.InventoryItem = useWithId;
        int cutId = ai.OnUse(false);
        if (cutId >= 0)
        {
            RootCutscene r = PlayCutscene(cutId);
            //check if no cutscene played
            if (r != null && !r.IsPlaying && !r.AnyMinigfullCutscenePlayed)
            {
                if (DebuggerLog.AdventureScene)
                    Debug.LogWarning(string.Format("Cutscene {0} played, but stopped immidiatelly and no minigful cutscenes has been played", cutId), this);
            }
            else
                return true;            
        }       

        if (ai.allowViolettUseWithHmmCutscene)
        {
            if (allowViolettHmmCutscene)
                PlayViolettHmmCutscene();
        }
        else if (ai.allowViolettNoNoCutscene)
        {
            if (allowViolettNoNoCutscene)
                PlayViolettNoNoCutscene();
        }
        return false;
    }

    /// <summary>
    /// Same lookup and OnUse call as UseItem, but plays nothing. Returns true when OnUse gives a
    /// cutscene id or the matching reaction is allowed. Like UseItem, it leaves useWithId in the
    /// manager's InventoryItem.
    /// </summary>
    public bool CanUseItem(BroadcastCollider item, int useWithId)
    {        
        if (item == null) return false;
            
        BaseAdventureItem ai = item.GetComponent<BaseAdventureItem>();

        if (ai == null)
        {
            ai = GetItemContainingBroadcastCollider(item);            
            if (ai == null)
                return false;
        }
        
        managerScript.InventoryItem = useWithId;
        int cutId = ai.OnUse(false);
        if (cutId >= 0)
            return true;         
        if (ai.allowViolettUseWithHmmCutscene)
        {
            if (allowViolettHmmCutscene) return true;                          
        }
        else if (ai.allowViolettNoNoCutscene)
        {
            if (allowViolettNoNoCutscene) return true;            
        }
        return false;
    }

    

    #region *** Camera displacements
    public void SetCameraDisplacement(ref Vector3 displacement)
    {
        adventureCamera.cameraDisplacement = displacement;
    }
    #endregion Camera displacements

    #region Object specials
    /// <summary>
    /// With recursion every descendant's own active flag is set too, so a later call that activates
    /// only the parent leaves the children as they were set here.
    /// </summary>
    public void SetObjectActive(GameObject go, bool state, bool recursively)
    {
        go.SetActive(state);
        if (recursively)
            foreach (Transform t in go.transform)
                SetObjectActive(t.gameObject, state, recursively);
    }

    /// <summary>
    /// Renderer.materials gives the renderer its own material instances, so the queue change
    /// applies to this object only and not to others sharing the material; each access also returns
    /// a new array.
    /// </summary>
    public void SetObjectRenderQueue(GameObject go, int renderQueue, bool recursively)
    {
        Renderer r = go.GetComponent<Renderer>(); 
        if (r != null)
        {
            for (int i = 0; i < r.materials.Length; i++)
            {
                r.materials[i].renderQueue = renderQueue;
                if (DebuggerLog.AdventureScene) Debug.Log("ZNALAZLEM MATERIAL: "+r.materials[i].name+ " === "+r.materials[i].renderQueue);
            }
        }
        if (recursively)
            foreach (Transform t in go.transform)
                SetObjectRenderQueue(t.gameObject, renderQueue, recursively);
    }

    /// <summary>
    /// Only toggles renderers; colliders and scripts on the object keep working.
    /// </summary>
    public void SetObjectVisible(GameObject go, bool state, bool recursively)
    {
        Renderer r = go.GetComponent<Renderer>();
        if (r != null)
            r.enabled = state;
        if (recursively)
            foreach (Transform t in go.transform)
                SetObjectVisible(t.gameObject, state, recursively);
    }

    public void SetObjectCollider(GameObject go, bool state, bool recursively)
    {
        if (DebuggerLog.AdventureScene)
            Debug.Log(string.Format("SetObjectCollider {0}, {1}, {2}", go.name, state, recursively), go);
        
        Collider r = go.GetComponent<Collider>();
        if (r != null)
            r.enabled = state;
        if (recursively)
            foreach (Transform t in go.transform)
                SetObjectCollider(t.gameObject, state, recursively);
    }

    #endregion Object specials

    #endregion Talks, items and doors

    #region Hint system
    public void RequestVisualHint(string hint)
    {
        gameUI.hintManager.SetInputHint(hint);
    }

    /// <summary>
    /// Asks every item whose help hint is on screen, whereas RequestHelpHint picks just one of them
    /// at random.
    /// </summary>
    public void RequestAllVisibleHelpHints()
    {
        for (int i = 0; i < adventureItems.Count; i++)
            if (adventureItems[i].IsHintOnScreen(AdventureItemHintType.Help))
                adventureItems[i].RequestHint(AdventureItemHintType.Help, null);
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so any index from 0 to Count-1 can
    /// be chosen. Returns false when no item qualifies or the chosen item refuses, and Update then
    /// tries again on the next frame.
    /// </summary>
    public bool RequestHelpHint()
    {
        List<BaseAdventureItem> items = new List<BaseAdventureItem>();
        for (int i = 0; i < adventureItems.Count; i++)
            if (adventureItems[i].IsHintOnScreen(AdventureItemHintType.Help))
                items.Add(adventureItems[i]);
        if (items.Count > 0)
        {
            return items[UnityEngine.Random.Range(0, items.Count)].RequestHint(AdventureItemHintType.Help, null);
        }
        return false;
    }

    public void ShowAllUseHints()
    {        
        for (int i = 0; i < adventureItems.Count; i++)
        {
            if (adventureItems[i].IsHintOnScreen(AdventureItemHintType.Use))
                adventureItems[i].RequestHint(AdventureItemHintType.Use, null);
        }
    }
    #endregion
    
    /// <summary>
    /// Cutscene names looked up in Start. FindCutsceneIdByName returns a negative id when no loaded
    /// cutscene file defines them.
    /// </summary>
    public static readonly string VIOLETT_HMM = "Global_ViolettHmm";
    public static readonly String VIOLETT_NONO = "Global_ViolettNoNo";

    /// <summary>
    /// Ids found in Start; a negative id keeps the matching Allow property false.
    /// </summary>
    private int violettHmmCutsceneId;
    private int violettNoNoCutsceneId;

    /// <summary>
    /// Queues the reaction only when it is allowed, a cutscene may start, and it is neither playing
    /// nor already queued, so repeated failed uses do not pile it up. The current cutscene is
    /// stopped and the held item dropped first.
    /// </summary>
    public virtual void PlayViolettHmmCutscene()
    {
        if (AllowViolettHmmCutscene && CanPlayCutscene && !cutsceneScript.IsPlayingCut(violettHmmCutsceneId) && !cutsceneScript.IsInQueue(violettHmmCutsceneId))
        {
            cutsceneScript.StopCutscene();
            AdventureScene.Instance.InventoryCancelUse();
            CutsceneManager.Instance.QueueCutscene(violettHmmCutsceneId);
        }
    }

    public virtual void PlayViolettNoNoCutscene()
    {
        if (AllowViolettNoNoCutscene && CanPlayCutscene && !cutsceneScript.IsPlayingCut(violettNoNoCutsceneId) && !cutsceneScript.IsInQueue(violettNoNoCutsceneId))
        {
            cutsceneScript.StopCutscene();
            AdventureScene.Instance.InventoryCancelUse();
            CutsceneManager.Instance.QueueCutscene(violettNoNoCutsceneId);
        }
    }

    /// <summary>
    /// A queued reaction counts as playing.
    /// </summary>
    public bool IsPlayingHmmCutscene
    {
        get
        {
            return (cutsceneScript.IsPlayingCut(violettHmmCutsceneId) || cutsceneScript.IsInQueue(violettHmmCutsceneId));
        }
    }

    public bool IsPlayingNoNoCutscene
    {
        get
        {
            return (cutsceneScript.IsPlayingCut(violettNoNoCutsceneId) || cutsceneScript.IsInQueue(violettNoNoCutsceneId));
        }
    }

    public bool IsPlayingHmmOrNoNoCutscene
    {
        get
        {
            return IsPlayingHmmCutscene || IsPlayingNoNoCutscene;
        }
    }

    /// <summary>
    /// Removes both reactions from the queue before stopping them, so a queued one cannot start
    /// right after the stop.
    /// </summary>
    public void StopHmmNonoCutscene()
    {
        cutsceneScript.RemoveQueuedCutscene(violettNoNoCutsceneId);
        cutsceneScript.RemoveQueuedCutscene(violettHmmCutsceneId);

        cutsceneScript.StopCutscene(violettNoNoCutsceneId);
        cutsceneScript.StopCutscene(violettHmmCutsceneId);        
    }
    
    #region Methods called by the engine, may be overriden

    /// <summary>
    /// Empty hook for subclasses.
    /// </summary>
    public virtual void OnNPCControllerWalking()
    {
        
    }

    /// <summary>
    /// Forwards the new resolution and fullscreen flag to the adventure camera.
    /// </summary>
    public virtual void OnResolutionChanged(Resolution res, bool fullscreen)
    {
        adventureCamera.OnResolutionChanged(res, fullscreen);
    }

    #endregion
}
