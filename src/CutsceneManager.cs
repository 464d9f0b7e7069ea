/*
 * Loads the game's scripted sequences from a packed binary resource, keeps the top-level ones by
 * id and name, and drives their playback every frame. The file also defines several step types
 * that run inside those sequences. Loading has two phases: LoadPreloadCutsceneFile opens the
 * stream and reads the first block, and ContinueLoadCutsceneFile reads the next block from the
 * same reader and closes it. LoadCutscene is a factory keyed on a type code, and GroupCutscene
 * calls it recursively through Instance. Each frame, Update advances the running roots, drops
 * finished ones, starts queued ids once nothing is playing, and updates the busy icon.
 * GroupCutscene walks its children in order, runs non-blocking ones side by side, and holds at a
 * blocker until that blocker ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using System.Text;

/// <summary>
/// Scene-level component, found lazily through Instance; every collection below is created by
/// OnInitialize, which only the Instance getter calls.
/// </summary>
public class CutsceneManager : MonoBehaviour
{
    /// <summary>
    /// Cached by the Instance getter and cleared by LeaveLocation, so the next access looks up the
    /// component again.
    /// </summary>
    static CutsceneManager instance;

    /// <summary>
    /// Top-level sequences keyed by Id; Dictionary.Add in LoadCutsceneFile throws on a repeated id,
    /// so ids must be unique across both load phases.
    /// </summary>
    protected Dictionary<int, RootCutscene> cutscenes;
    /// <summary>
    /// Same roots keyed by cutsceneName; names must also be unique, or loading throws.
    /// </summary>
    protected Dictionary<string, RootCutscene> cutscenesByName;

    protected List<RootCutscene> playingAmbientCutscenes;
    /// <summary>
    /// Roots started by PlayCutscene; an entry can stay here after it stops playing, until the next
    /// Update removes it and calls OnFinished.
    /// </summary>
    protected List<RootCutscene> playingCutscenes;

    /// <summary>
    /// FIFO of root ids waiting until nothing is playing; QueueCutscene keeps the ids unique.
    /// </summary>
    protected Queue<int> queuedCutscenes;

    /// <summary>
    /// Held open between LoadPreloadCutsceneFile and ContinueLoadCutsceneFile so the second phase
    /// continues at the stream position where the first stopped.
    /// </summary>
    protected GameBinaryReader reader;
    /// <summary>
    /// Roots whose item id did not resolve at load time, grouped by item id; this exists only
    /// between the two load calls and is set to null afterwards.
    /// </summary>
    protected Dictionary<int, List<RootCutscene>> orpanedCutscenes;

    public bool cutscenesBlockCursor = true;
    /// <summary>
    /// True while this manager, not something else, has shown the busy icon; CursorLockCheck uses
    /// it so it only hides what it showed itself.
    /// </summary>
    public bool lockCursorFromCutsceneManager = false;
    // when cutscene stops this variable is updated to current time (time of stopping last cutscene)
    float lastCutsceneTime = 0;

    public static CutsceneManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Takes the first active CutsceneManager in the scene; OnInitialize then runs
                // exactly once for that object, before any caller can use the collections.
                instance = GameObject.FindObjectOfType(typeof(CutsceneManager)) as CutsceneManager;
                if (instance == null)
                    throw new UnityException("[CutsceneManager] CutsceneManager instance is missing");
                instance.OnInitialize();
            }
            return instance;
        }
    }

    public static void LeaveLocation()
    {
        // Clearing the cache makes the next Instance access bind to the manager in the new
        // location and rebuild empty collections.
        instance = null;
    }

    void OnInitialize()
    {
        // Counts the time since the last sequence from initialization, so the idle time starts at
        // zero even if nothing has played yet.
        lastCutsceneTime = Time.time;
        cutscenes = new Dictionary<int, RootCutscene>();
        cutscenesByName = new Dictionary<string, RootCutscene>();
        playingCutscenes = new List<RootCutscene>();
        playingAmbientCutscenes = new List<RootCutscene>();

        queuedCutscenes = new Queue<int>();
    }    
    
    /// <summary>
    /// First load phase; it must run before ContinueLoadCutsceneFile, which reuses the reader
    /// created here.
    /// </summary>
    public void LoadPreloadCutsceneFile(string cutsceneFileName)
    {
        // A new orphan map for this load; ConsumeOprhanedCutscenes reads it until the second phase
        // ends.
        orpanedCutscenes = new Dictionary<int, List<RootCutscene>>();

        // Resources.Load takes a path relative to a Resources folder, without the file extension,
        // so a name of "intro" loads "Adventure/intro".
        string path = string.Format("Adventure/{0}", cutsceneFileName);
        TextAsset asset = null;

        asset = Resources.Load<TextAsset>(path);

        if (asset == null)        
            throw new UnityException(string.Format("Cutscene file \"{0}\" not found", path));        

        // The whole asset is wrapped in memory, so both phases read from one in-memory stream.
        reader = new GameBinaryReader(new MemoryStream(asset.bytes));


        if (DebuggerLog.CutsceneManager)
            Debug.Log("Loading preload cutscenes...");

        LoadCutsceneFile(reader);
    }

    /// <summary>
    /// Second load phase; it depends on reader from LoadPreloadCutsceneFile and ends the loading
    /// window by closing the reader and dropping the orphan map.
    /// </summary>
    public void ContinueLoadCutsceneFile()
    {
        if (DebuggerLog.CutsceneManager)
            Debug.Log("Loading other cutscenes...");

        LoadCutsceneFile(reader);

        reader.Close();
        reader = null;

        orpanedCutscenes = null;
    }

    /// <summary>
    /// Reads an Int32 count followed by that many serialized roots; the stream is expected to hold
    /// a root type code for each entry, because the result is cast to RootCutscene.
    /// </summary>
    void LoadCutsceneFile(GameBinaryReader reader)
    {
        int cutsceneCount = reader.ReadInt32();

        if (DebuggerLog.CutsceneManager)
            Debug.Log(string.Format("Cutscene count: {0}", cutsceneCount));

        // A count of zero returns early and leaves the stream at the start of any next block.
        if (cutsceneCount == 0)
            return;

        for (int i = 0; i < cutsceneCount; ++i)
        {
            // A type code that is not RootCutscene makes the as-cast give null, and the next line
            // then fails on root.Id.
            RootCutscene root = LoadCutscene(reader) as RootCutscene;
            cutscenes.Add(root.Id, root);
            cutscenesByName.Add(root.cutsceneName, root);

            // A non-negative itemId binds the root to an item; a negative one binds it to the
            // scene.
            if (root.itemId >= 0)
            {
                BaseAdventureItem item = AdventureScene.Instance.GetAdventureItem(root.itemId);
                if (item == null)
                {
                    // item was not found (probably is created in runtime)
                    // then add cutscene to orphans list
                    List<RootCutscene> orphansList = null;
                    // Creates the list on the first orphan for an item id; later orphans for the
                    // same id append to it.
                    if (!orpanedCutscenes.TryGetValue(root.itemId, out orphansList))
                    {
                        orphansList = new List<RootCutscene>();
                        orpanedCutscenes.Add(root.itemId, orphansList);
                    }
                    orphansList.Add(root);
                    // Orphans skip Initialize here; they are returned as they are through
                    // ConsumeOprhanedCutscenes.
                    continue;
                }
                item.AddCutscene(root);
            }
            else
            {
                AdventureScene.Instance.AddCutscene(root);
            }
            // Runs only for roots that were attached, after they were registered in both maps.
            root.Initialize();
        }
    }

    /// <summary>
    /// Hands the orphaned roots for itemId to the caller once and removes the entry, so a second
    /// call for the same id returns null. It must be called before ContinueLoadCutsceneFile sets
    /// the map to null.
    /// </summary>
    public List<RootCutscene> ConsumeOprhanedCutscenes(int itemId)
    {
        List<RootCutscene> orphansList = null;
        if (orpanedCutscenes.TryGetValue(itemId, out orphansList))
        {
            orpanedCutscenes.Remove(itemId);
        }
        return orphansList;
    }

    /// <summary>
    /// Returns -1 when the name is unknown, so callers can tell a miss from a real id.
    /// </summary>
    public int FindCutsceneIdByName(string name)
    {
        RootCutscene root = FindCutsceneByName(name);
        return (root != null) ? root.Id : -1;
    }

    public RootCutscene FindCutsceneByName(string name)
    {
		RootCutscene root = null;
		if (cutscenesByName.TryGetValue(name, out root))
        {
            return root;
        }
        if (DebuggerLog.CutsceneManager)
        {
            Debug.LogWarning(string.Format("Cutscene \"{0}\" not found", name));
        }
        return null;
    }

    /// <summary>
    /// Reads an Int32 type code, then lets the matching constructor read that type's payload from
    /// the same stream position. Group types call back in here for each nested entry, so one call
    /// can use up a whole subtree.
    /// </summary>
    public Cutscene LoadCutscene(GameBinaryReader reader)
    {
        CutsceneType t = (CutsceneType)reader.ReadInt32();
        switch (t)
        {
            case CutsceneType.RootCutscene:
                return new RootCutscene(reader);

            case CutsceneType.GroupCutscene:
                return new GroupCutscene(reader);

            case CutsceneType.AnimationItem:
                return new AnimationItemCutscene(reader);

            case CutsceneType.AnimationNPC:
                return new AnimationNPCCutscene(reader);
            case CutsceneType.AnimatorItem:
                return new AnimatorItemCutscene(reader);

            case CutsceneType.AnimationSceneObject:
                return new AnimationSceneObjectCutscene(reader);
            case CutsceneType.Requirements:
                return new EvaluatorRequirementsCutscene(reader);
            case CutsceneType.Evaluate:
                return new EvaluateCutscene(reader);
            case CutsceneType.Wait:
                return new WaitCutscene(reader);
            case CutsceneType.SetHero:
                return new SetHeroCutscene(reader);
            case CutsceneType.SetActiveWalkMesh:
                return new SetActiveMeshCutscene(reader);
            case CutsceneType.Walk:
                return new WalkCutscene(reader);
            case CutsceneType.SetPlacement:
                return new SetPlacementCutscene(reader);
            case CutsceneType.SetBreak:
                return new SetBreakCutscene(reader);
            case CutsceneType.SetFastForward:
                return new SetFastForwardCutscene(reader);
            case CutsceneType.SetMusic:
                return new SetMusicCutscene(reader);
            case CutsceneType.Talk:
                return new TalkCutscene(reader);
            case CutsceneType.Sound:
                return new SoundCutscene(reader);
            case CutsceneType.Save:
                return new SaveCutscene(reader);
            case CutsceneType.ItemSample:
                return new ItemSample(reader);
            case CutsceneType.SceneObjectSample:
                return new SceneObjectSample(reader);
            case CutsceneType.SetFrame:
                return new SetFrameCutscene(reader);
            case CutsceneType.SetLocation:
                return new SetLocationCutscene(reader);
            case CutsceneType.AbortCutscene:
                return new AbortCutscene(reader);
            case CutsceneType.PlayCutscene:
                return new PlayCutscene(reader);
            case CutsceneType.StopCutscene:
                return new StopCutscene(reader);
            case CutsceneType.QueueCutscene:
                return new QueueCutscene(reader);
            case CutsceneType.WaitForSeconds:
                return new WaitForSecondsCutscene(reader);            
            case CutsceneType.SetAreaAcitve:
                return new SetAreaActiveCutscene(reader);
            case CutsceneType.Invoke:
                return new InvokeCutscene(reader);
            case CutsceneType.InventorySet:
                return new InventorySetCutscene(reader);
            case CutsceneType.InventoryRemove:
                return new InventoryRemoveCutscene(reader);
            case CutsceneType.Randomize:
                return new RandomizeCutscene(reader);
            case CutsceneType.PreloadCut:
                return new PreloadCutscene(reader);
            case CutsceneType.SetSkinCut:
                return new SetSkinCutscene(reader);
            case CutsceneType.DebugLog:
                return new DebugLogCutscene(reader);
            case CutsceneType.SetViolettLook:
                return new SetViolettLookCutscene(reader);
            case CutsceneType.Attach:
                return new AttachCutscene(reader);
            case CutsceneType.Detach:
                return new DetachCutscene(reader);
            case CutsceneType.WalkLayer:
                return new WalkLayerCutscene(reader);
            case CutsceneType.AvatarAnimation:
                return new AvatarAnimationCutscene(reader);
            case CutsceneType.SetCameraDisplacement:
                return new SetCameraDisplacementCutscene(reader);
            case CutsceneType.SetObjectActive:
                return new SetObjectActiveCutscene(reader);
            case CutsceneType.SetObjectVisible:
                return new SetObjectVisibleCutscene(reader);
            case CutsceneType.SetObjectCollider:
                return new SetObjectColliderCutscene(reader);
            case CutsceneType.IncrementPower:
                return new IncrementPowerCutscene(reader);
            case CutsceneType.SetItemActive:
                return new SetItemActiveCutscene(reader);
            case CutsceneType.SetItemVisible:
                return new SetItemVisibleCutscene(reader);
            case CutsceneType.SetItemCollider:
                return new SetItemColliderCutscene(reader);
            case CutsceneType.InventoryCancelUse:
                return new InventoryCancelUseCutscene(reader);
            case CutsceneType.ItemInvokeMethod:
                return new ItemInvokeMethodCutscene(reader);
            case CutsceneType.SetRenderQueue:
                return new SetRenderQueueCutscene(reader);
            case CutsceneType.StopNPC:
                return new StopNPCCutscene(reader);
            case CutsceneType.EnablePower:
                return new EnablePowerCutscene(reader);
            case CutsceneType.LookAtItem:
                return new LookAtItemCutscene(reader);
            case CutsceneType.LookAtObject:
                return new LookAtObjectCutscene(reader);
            case CutsceneType.StartNPCIdle:
                return new StartNPCIdleCutscene(reader);
            case CutsceneType.StopNPCIdle:
                return new StopNPCIdleCutscene(reader);
            case CutsceneType.CameraZoomIn:
                return new CameraZoomInCutscene(reader);
            case CutsceneType.CameraZoomOut:
                return new CameraZoomOutCutscene(reader);
            case CutsceneType.ViolettRandomTalk:
                return new ViolettRandomTalkCutscene(reader);
            case CutsceneType.CameraLookAt:
                return new CameraLookAtCutscene(reader);
            case CutsceneType.CameraFollowTarget:
                return new CameraFollowTargetCutscene(reader);
            case CutsceneType.ShowPage:
                return new ShowPageCutscene(reader);
            case CutsceneType.RotateTo:
                return new RotateToCutscene(reader);
            case CutsceneType.StopSound:
                return new StopSoundCutscene(reader);
            case CutsceneType.SetCameraOrthoSize:
                return new SetCameraOrthoSizeCutscene(reader);
            case CutsceneType.WiezaElevator:
                return new WiezaElevatorCutscene(reader);
            case CutsceneType.SetHint:
                return new SetHintCutscene(reader);
            case CutsceneType.SetHeroGlobal:
                return new SetHeroGlobalCutscene(reader);
            default:
                // An unknown code stops loading, because the payload length of an unknown type
                // can't be skipped.
                throw new UnityException(string.Format("Cutscene typeId {0} does not exists!", (int)t));
        }
    }

    /// <summary>
    /// Looks up the id and tests only the root's requirements; with play false it just reports
    /// whether the root could start. Unknown ids and failed requirements both return false.
    /// </summary>
    public bool PlayCutsceneChecked(int cutsceneId, bool play = true)
    {
        RootCutscene root = null;
        if (!cutscenes.TryGetValue(cutsceneId, out root))
        {
            if (DebuggerLog.CutsceneManager)
            {
                Debug.LogWarning(string.Format("[CutsceneManager] Cutscene id {0} cannot be found ", cutsceneId));
            }
            return false;
        }
        if (root.CheckRequirements())
        {
            if (play)
                PlayCutscene(root);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Has an empty body.
    /// </summary>
    public void PlayAmbientCutscene(int cutsceneId)
    {

    }

    /// <summary>
    /// Has an empty body.
    /// </summary>
    public void StopAmbientCutscene(int cutsceneId)
    {

    }

    /// <summary>
    /// Starts the root without checking requirements; returns null and logs when the id is unknown.
    /// </summary>
    public RootCutscene PlayCutscene(int cutsceneId)
    {
        RootCutscene root = null;
        if (!cutscenes.TryGetValue(cutsceneId, out root))
        {
            if (DebuggerLog.CutsceneManager)
            {
                Debug.LogWarning(string.Format("[CutsceneManager] Cutscene id {0} cannot be found ", cutsceneId));
            }            
            return null;
        }
        PlayCutscene(root);
        return root;
    }

    /// <summary>
    /// Reset runs before Start so a root that was played before begins again from its first child.
    /// The root is added even if Start finishes it at once; the next manager Update then removes it
    /// and calls OnFinished.
    /// </summary>
    public void PlayCutscene(RootCutscene cut)
    {        
        playingCutscenes.Add(cut);
        cut.Reset();
        cut.Start();
        // due to different implementatuion param returned from Update doesnt work corectly when cutscene 
        // is played in the same frame when update is called by cutscene manager
        if (cut.IsPlaying)
            cut.Update();
    }
    
    /// <summary>
    /// Reports the root's own IsPlaying flag, whether or not it is still in playingCutscenes;
    /// unknown ids give false.
    /// </summary>
    public bool IsPlayingCut(int cutsceneId)
    {
        RootCutscene root = null;
        if (!cutscenes.TryGetValue(cutsceneId, out root))
        {
            if (DebuggerLog.CutsceneManager)
            {
                Debug.LogWarning(string.Format("[CutsceneManager] Cutscene id {0} cannot be found ", cutsceneId));
            }
            return false;
        }
        if (root.IsPlaying)
            return true;
        return false;
    }

    /// <summary>
    /// Checks the flag instead of the list count, because finished roots can stay in the list until
    /// the next Update.
    /// </summary>
    public bool IsPlaying
    {
        get
        {
            for (int i = 0; i < playingCutscenes.Count; ++i)
                if (playingCutscenes[i].IsPlaying)
                    return true;
            return false;
        }
    }

    /// <summary>
    /// True when no running root is non-breakable; an empty list gives true.
    /// </summary>
    public bool CanBreak
    {
        get
        {
            for (int i = 0; i < playingCutscenes.Count; ++i)
                if (playingCutscenes[i].IsPlaying && !playingCutscenes[i].IsBreakable)
                    return false;
            return true;
        }
    }

    public bool IsInQueue(int id)
    {
        // Queue.Contains is a linear scan over the queued ids.
        return queuedCutscenes.Contains(id);
    }

    /// <summary>
    /// A repeated id is ignored with a warning, so each id is queued at most once.
    /// </summary>
    public void QueueCutscene(int id)
    {
        if (queuedCutscenes.Contains(id))
        {
            if (DebuggerLog.CutsceneManager)
            {
                Debug.LogWarning(string.Format("[CutsceneManager::QueueCutscene] Cutscene {0} alredy in queue!", id));
            }
            return;
        }
        queuedCutscenes.Enqueue(id);
    }

    /// <summary>
    /// Rotates the queue one full cycle and drops every entry that matches id, keeping the order of
    /// the others. Example: [3,5,7] with id 5 dequeues 3 and re-queues it, drops 5, then re-queues
    /// 7, which leaves [3,7].
    /// </summary>
    public void RemoveQueuedCutscene(int id)
    {
        if (!queuedCutscenes.Contains(id))
        {
            if (DebuggerLog.CutsceneManager)
            {
                Debug.LogWarning(string.Format("[CutsceneManager::RemoveQueuedCutscene] Cutscene {0} not in queue!", id));
            }
            return;
        }
        // The count is taken before the loop because re-queuing keeps Count the same while items
        // pass through.
        int queuedCount = queuedCutscenes.Count;
        for (int i = 0; i < queuedCount; ++i)
        {
            int queuedId = queuedCutscenes.Dequeue();
            if (queuedId != id)
                queuedCutscenes.Enqueue(queuedId);
        }
    }


    public float LastCutsceneTime
    {
        get { return lastCutsceneTime; }
        set { lastCutsceneTime = value; }
    }

    /// <summary>
    /// Lets callers reset the idle timer to now without waiting for a sequence to stop.
    /// </summary>
    public void SetLastCutsceneTime()
    {
        lastCutsceneTime = Time.time;
    }

    /// <summary>
    /// Debug overlay state: whether it is shown, its scroll offset, and the index of the root it
    /// shows in detail.
    /// </summary>
    bool showCutceneGUI = false;
    Vector2 guiScrollPos = Vector2.zero;
    int GUISelectedCutscene = 0;
    /// <summary>
    /// Order each frame: debug input, then advance and remove finished roots, then stamp the idle
    /// time, then start queued roots, then restore gamepad input, then the debug dump key, then the
    /// cursor check.
    /// </summary>
    public void Update()
    {
		if (AdventureManager.IsDeveloper)
			UpdateDebugGUI();
        
        // Taken before the loop so the idle time is stamped only on the frame the list goes from
        // non-empty to empty.
        bool listWasNotEmpty = playingCutscenes.Count > 0;
        for (int i = 0; i < playingCutscenes.Count; ++i)
        {
            // Short-circuits: a root that has already stopped is not updated again; a root whose
            // Update returns false is treated as finished.
            if (!playingCutscenes[i].IsPlaying || !playingCutscenes[i].Update())
            {
                if (DebuggerLog.CutsceneManager)
                {
                    Debug.Log(string.Format("[CutsceneManager::Update] Cutscene {0} finished, name {1}", playingCutscenes[i].Id, playingCutscenes[i].cutsceneName));
                }                
                playingCutscenes[i].OnFinished();
                playingCutscenes.RemoveAt(i);
                // Stepping back after RemoveAt keeps the next root, which moved into slot i, from
                // being skipped.
                --i;
            }
        }
        // sets first time when cutscene has finished time
        if(listWasNotEmpty && playingCutscenes.Count == 0)
        {
            lastCutsceneTime = Time.time;
        }
        // if nothing is playing try to play queued cutscenes        
        while (playingCutscenes.Count == 0 && queuedCutscenes.Count > 0)
        {
            int id = queuedCutscenes.Dequeue();
            if (!PlayCutsceneChecked(id))
            {
                if (DebuggerLog.CutsceneManager)
                {
                    Debug.Log(string.Format("[CutsceneManager::Update] queued cutscene {0} requirements not met", id));
                }                
            }
        }
        // Gamepad input from the detector is turned back on only when nothing is playing and
        // nothing is queued.
        if(AdventureScene.Instance.CurrentHero != null && !AdventureScene.Instance.CurrentHero.NPCController.AllowGamePadFromDetector)
        {
            if (playingCutscenes.Count == 0 && queuedCutscenes.Count == 0)
            {
                AdventureScene.Instance.CurrentHero.NPCController.AllowGamePadFromDetector = true;
            }
        }        

        // Developer shortcut Left Alt+2 writes the tree of every running root to the log.
        if (AdventureManager.IsDeveloper && Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Alpha2))
        {
            for (int i = 0; i < playingCutscenes.Count; ++i)
            {
                playingCutscenes[i].Log(string.Empty);
            }
        }

        CursorLockCheck();
        
    }

    /// <summary>
    /// Shows the busy icon when the scene says a sequence can't play now and the cursor isn't
    /// already locked elsewhere, and hides it again once play is possible. With
    /// cutscenesBlockCursor off, it still clears its own icon and also unlocks the cursor.
    /// </summary>
    public void CursorLockCheck()
    {        
        if (cutscenesBlockCursor)
        {
            bool canPlayCutscene = AdventureScene.Instance.CanPlayCutscene;
            // The IsLocked test keeps the manager from taking over a cursor lock owned by other
            // code.
            if (!canPlayCutscene && !lockCursorFromCutsceneManager && !CursorScript.Instance.IsLocked)
            {
                lockCursorFromCutsceneManager = true;
                AdventureScene.Instance.gameUI.ShowMobileBusyIcon();
            }
            else if (canPlayCutscene && lockCursorFromCutsceneManager)
            {
                lockCursorFromCutsceneManager = false;
                AdventureScene.Instance.gameUI.HideMobileBusyIcon(false);
            }
        }
        else if(lockCursorFromCutsceneManager && AdventureScene.Instance.CanPlayCutscene)
        {
            lockCursorFromCutsceneManager = false;
            AdventureScene.Instance.gameUI.HideMobileBusyIcon(false);
            CursorScript.Instance.UnlockCursor();
        }
    }

    /// <summary>
    /// Draws the overlay that is toggled by Backspace in UpdateDebugGUI: a header listing the
    /// running root ids with the selected one in brackets, followed by the selected root's tree.
    /// </summary>
    void OnGUI()
    {
        if (!showCutceneGUI)
            return;

        if (playingCutscenes == null || playingCutscenes.Count == 0)
        {            
            GUILayout.Label("Cutscenes: 0");
        }
        else
        {
           

            // The list can shrink between Update and OnGUI, so the index is clamped before it is
            // used. Example: with three roots and index 2 the header reads "Cutscenes: 3 ::: 10 |
            // 11 | [12]" for ids 10, 11 and 12.
            GUISelectedCutscene = Mathf.Clamp(GUISelectedCutscene, 0, playingCutscenes.Count - 1);
            StringBuilder builder = new StringBuilder();
            builder.Append("Cutscenes: ");
            builder.Append(playingCutscenes.Count);
            builder.Append(" ::: ");
            for (int i = 0; i < playingCutscenes.Count; i++)
            {
                if (i == GUISelectedCutscene)
                    builder.Append("[");
                builder.Append(playingCutscenes[i].Id);
                if (i == GUISelectedCutscene)
                    builder.Append("]");
                if (i < playingCutscenes.Count - 1)
                    builder.Append(" | ");
            }

            GUILayout.BeginVertical("box");
            guiScrollPos = GUILayout.BeginScrollView(guiScrollPos);
            GUILayout.Label(builder.ToString());

            GUIDrawCutscene(playingCutscenes[GUISelectedCutscene], string.Empty);
            GUILayout.EndScrollView();
            GUILayout.EndVertical();
        }
    }

    /// <summary>
    /// Prints one line per node with "[*]" for nodes still playing, then recurses into group
    /// children. The first level below the root uses the "|--&gt;" prefix, and each deeper level
    /// adds three spaces before it.
    /// </summary>
    void GUIDrawCutscene(Cutscene cut, string indent)
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(indent);
        if (cut.IsPlaying)
            builder.Append("[*]");
        builder.Append(cut.GetType().Name);
        builder.Append(", id ");
        builder.Append(cut.Id);
        builder.Append(", ");
        builder.Append("blocker ");
        builder.Append(cut.IsBlocker);
        builder.Append(", ");
        builder.Append("flags ");
        builder.Append(cut.Flags.ToString());
        
        GUILayout.Label(builder.ToString());
        if (cut is GroupCutscene)
        {
            GroupCutscene groupCut = cut as GroupCutscene;            
            if(string.IsNullOrEmpty(indent))
                indent = "|-->";
            else indent = "   " + indent;
            for (int i = 0; i < groupCut.cutscenes.Length; ++i)
            {
                GUIDrawCutscene(groupCut.cutscenes[i], indent);
            }
        }
    }

    /// <summary>
    /// Backspace toggles the overlay; ] and [ step the selected root forward and back with
    /// wrap-around, and only while roots are running.
    /// </summary>
    void UpdateDebugGUI()
    {
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            showCutceneGUI = !showCutceneGUI;
        }

        if(showCutceneGUI && playingCutscenes != null && playingCutscenes.Count > 0)
        {
            if(Input.GetKeyDown(KeyCode.RightBracket))
            {
                // Example: with three roots, index 2 goes to 0.
                GUISelectedCutscene = (GUISelectedCutscene + 1) % playingCutscenes.Count;
            }
            if(Input.GetKeyDown(KeyCode.LeftBracket))
            {
                if(GUISelectedCutscene > 0)
                {
                    GUISelectedCutscene -= 1;
                }
                else
                {
                    // Stepping back from index 0 wraps to the last root.
                    GUISelectedCutscene = playingCutscenes.Count - 1;
                }
            }
        }
    }

    /// <summary>
    /// Stops every root that is still playing, finalizes and removes it; roots that had already
    /// stopped stay in the list for Update to finish.
    /// </summary>
    public void StopCutscene()
    {
        for (int i = 0; i < playingCutscenes.Count; ++i)
        {
            if (playingCutscenes[i].IsPlaying)
            {
                playingCutscenes[i].Stop();
                playingCutscenes[i].FinalizeCutscene();
                playingCutscenes[i].OnFinished();
                playingCutscenes.RemoveAt(i);
                --i;
            }
        }
    }

    /// <summary>
    /// Stops the first playing root with this id, calls FinalizeCutscene, OnFinished and removes
    /// it, then returns. The warning is logged only when no playing root matched.
    /// </summary>
    public void StopCutscene(int id)
    {
        for (int i = 0; i < playingCutscenes.Count; ++i)
        {
            if (playingCutscenes[i].Id == id && playingCutscenes[i].IsPlaying)
            {
                playingCutscenes[i].Stop();
                playingCutscenes[i].FinalizeCutscene();
                playingCutscenes[i].OnFinished();
                playingCutscenes.RemoveAt(i);
                --i;
                return;
            }
        }
        if (DebuggerLog.CutsceneManager)
        {
            Debug.LogWarning(string.Format("Cutscene id {0} currently not playing", id));
        }
    }
}


/// <summary>
/// A step that logs its text with the current game time when DebuggerLog.AllowDebugLogCutscene is
/// set; it always finishes inside Start.
/// </summary>
public class DebugLogCutscene : Cutscene
{
    public string message;
    public DebugLogCutscene(GameBinaryReader reader)
        : base(reader)
    {
        message = reader.ReadString();
    }

    public override void Start()
    {
        IsPlaying = false;
        if (DebuggerLog.AllowDebugLogCutscene)
            Debug.Log(message + " [" + Time.time + "]");
    }
}


/// <summary>
/// The item is resolved once, when the file is read, so it must already exist in the scene at load
/// time; Start detaches it and finishes at once.
/// </summary>
public class DetachCutscene : Cutscene
{
    public BaseAdventureItem sourceItem;
    public DetachCutscene(GameBinaryReader reader)
        : base(reader)
    {
        int sourceId = reader.ReadInt32();
        sourceItem = AdventureScene.Instance.GetAdventureItem(sourceId);
    }
    public override void Start()
    {
        sourceItem.Detach();
        IsPlaying = false;
    }
}public class EnablePowerCutscene : Cutscene
{
    public AdventureManager.PowerType powerType;
    public int powerState;

    public EnablePowerCutscene(GameBinaryReader reader)
        : base(reader)
    {
        powerType = (AdventureManager.PowerType)reader.ReadInt32();
        powerState = reader.ReadInt32();
    }

    public override void Start()
    {
        IsPlaying = false;
        AdventureScene.Instance.SetPowerVisible(powerType, powerState);
    }
}public class EvaluateCutscene : Cutscene
{
    public int variableId;
    public int expressionId;
    public EvaluateCutscene(GameBinaryReader reader)
        : base(reader)
    {
        variableId = reader.ReadInt32();
        expressionId = reader.ReadInt32();
    }
    public override void Start()
    {
        int val = AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expressionId);
        AdventureManager.Instance.SetVariable(variableId, val);
        IsPlaying = false;
    }
}
/// <summary>
/// A condition-only step: its requirements pass only if every listed expression evaluates to a
/// non-zero value.
/// </summary>
public class EvaluatorRequirementsCutscene : Cutscene
{
    public int[] expressionsIds;
    public EvaluatorRequirementsCutscene(GameBinaryReader reader)
        : base(reader)
    {
        expressionsIds = reader.ReadInt32Array();
    }

    public override bool CheckRequirements()
    {
        BaseSceneEvaluator evaluator = AdventureScene.Instance.sceneEvaluator;
        for (int i = 0; i < expressionsIds.Length; ++i)
        {
            // Stops at the first zero result; an empty list passes.
            if (evaluator.EvaluateExpression(expressionsIds[i]) == 0)
                return false;
        }
        return true;

    }
}

/// <summary>
/// Runs its children in order. A child that keeps running after its first Update goes into
/// playingCutscenes; if that child is a blocker, starting further children waits until it ends.
/// Requirements are separate entries checked by CheckRequirements before the group is started.
/// </summary>
public class GroupCutscene : Cutscene
{
    internal enum LastGroupCutsceneStatus
    {
        None,
        Success,
        Fail
    }
    /// <summary>
    /// Children in script order; currentPosition indexes this array.
    /// </summary>
    public Cutscene[] cutscenes;
    public Cutscene[] requirements;
    /// <summary>
    /// Children started and still running; Update advances them and removes the finished ones.
    /// </summary>
    public List<Cutscene> playingCutscenes;
    protected CutsceneManager cutsceneScript;
    /// <summary>
    /// Index of the next child to start, or of the blocker the group is waiting on; -1 until Start.
    /// </summary>
    protected int currentPosition = -1;
    /// <summary>
    /// The running child that holds up PlayNextCutscenes; it is cleared when it finishes or stops
    /// being a blocker.
    /// </summary>
    protected Cutscene currentBlocker = null;
    /// <summary>
    /// Set once any child that is neither a group nor a root has been started since Start.
    /// </summary>
    public bool anyMinigfullCutscenePlayed = false;
    /// <summary>
    /// Whether the last child the group looked at ran; a following ELSE child is skipped when this
    /// is true.
    /// </summary>
    bool lastCommandSucceeded = false;

    /// <summary>
    /// Also looks inside running nested groups, so a step started deep in the tree makes every
    /// enclosing running group report true.
    /// </summary>
    public bool AnyMinigfullCutscenePlayed
    {
        get
        {
            if (anyMinigfullCutscenePlayed)
                return true;
            foreach(Cutscene cut in playingCutscenes)
            {
                GroupCutscene groupCut = cut as GroupCutscene;
                if(groupCut != null && groupCut.AnyMinigfullCutscenePlayed)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Reads a requirements count and that many entries, then a children count and that many
    /// entries, each through LoadCutscene; a negative requirements count gives an empty array.
    /// </summary>
    public GroupCutscene(GameBinaryReader reader)
        : base(reader)
    {
        int count = reader.ReadInt32();
        if (count < 0)
            requirements = new Cutscene[0];
        else
            requirements = new Cutscene[count];

        for (int i = 0; i < count; ++i)
        {
            requirements[i] = CutsceneManager.Instance.LoadCutscene(reader);
        }

        count = reader.ReadInt32();
        cutscenes = new Cutscene[count];
        for (int i = 0; i < count; ++i)
        {
            cutscenes[i] = CutsceneManager.Instance.LoadCutscene(reader);
        }
    }

    /// <summary>
    /// Gives each child this group's Root and sets itself as the child's Parent before initializing
    /// it, so the whole subtree shares one root. Requirements are not initialized here.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        playingCutscenes = new List<Cutscene>();

        for (int i = 0; i < cutscenes.Length; ++i)
        {
            cutscenes[i].Root = Root;
            cutscenes[i].Parent = this;
            cutscenes[i].Initialize();
        }
    }

    /// <summary>
    /// Every requirement must pass; an empty array passes.
    /// </summary>
    public override bool CheckRequirements()
    {
        for (int i = 0; i < requirements.Length; ++i)
        {
            if (!requirements[i].CheckRequirements())
                return false;
        }
        return true;
    }

    /// <summary>
    /// Resets the position and blocker, then starts children at once in the same call until the
    /// first blocker or the end.
    /// </summary>
    public override void Start()
    {
        base.Start();
        if(DebuggerLog.Cutscenes)
            Debug.Log(string.Format("[GroupCutscene::Start] id {0}", Id));
        anyMinigfullCutscenePlayed = false;
        currentBlocker = null;
        currentPosition = 0;
        PlayNextCutscenes();
    }

    /// <summary>
    /// Clears the running list and the ELSE state, and resets every child recursively, so
    /// PlayCutscene can restart the tree.
    /// </summary>
    public override void Reset()
    {
        lastCommandSucceeded = false;
        playingCutscenes.Clear();
        for(int i=0;i<cutscenes.Length;++i)
        {
            cutscenes[i].Reset();
        }
    }

    /// <summary>
    /// Stops, finalizes and finishes each running child, then marks the group stopped so its next
    /// Update ends it.
    /// </summary>
    public override void Stop()
    {
        for(int i=0;i<playingCutscenes.Count;++i)
        {
            playingCutscenes[i].Stop();
            playingCutscenes[i].FinalizeCutscene();
            playingCutscenes[i].OnFinished();
        }
        playingCutscenes.Clear();
        IsPlaying = false;
    }

    /// <summary>
    /// Passes fast-forward only to children that are running now.
    /// </summary>
    public override void FastForward()
    {
        for(int i=0;i<playingCutscenes.Count;++i)
        {
            playingCutscenes[i].FastForward();
        }
    }

    /// <summary>
    /// Returns true when it stops at a blocker and false when every remaining child has been
    /// handled or the root has been stopped (an Abort step). Example: A passes and ends in its first Update; ELSE child B is skipped because A
    /// succeeded; C fails its requirements; D is a blocker still running after Update, so D is
    /// added and the method returns true with currentPosition on D.
    /// </summary>
    protected bool PlayNextCutscenes()
    {
        while (currentPosition < cutscenes.Length && Root.IsPlaying)
        {
            
            // An ELSE skip also resets the flag, so a second ELSE in a row runs if its
            // requirements pass.
            if (cutscenes[currentPosition].IsElseCutscene && lastCommandSucceeded)
            {
                lastCommandSucceeded = false;
                if(DebuggerLog.Cutscenes)
                    Debug.Log(string.Format("[GroupCutscene::PlayNextCutscene] Cutscene id {0} is skipped as ELSE flag is set", cutscenes[currentPosition].Id));
                currentPosition++;
            }
            else if (!cutscenes[currentPosition].CheckRequirements())
            {
                lastCommandSucceeded = false;
                if(DebuggerLog.Cutscenes)
                    Debug.Log(string.Format("[GroupCutscene::PlayNextCutscene] Cutscene id {0} requirements not met", cutscenes[currentPosition].Id));
                currentPosition++;
            }
            else
            {                
                lastCommandSucceeded = true;

                if(DebuggerLog.Cutscenes)
                    Debug.Log(string.Format("[GroupCutscene::PlayNextCutscene] Starting cutscene id {0}, type {1}", cutscenes[currentPosition].Id, cutscenes[currentPosition].GetType().Name));

                cutscenes[currentPosition].Start();
                
                if (!cutscenes[currentPosition].IsGroupCutscene && !cutscenes[currentPosition].IsRootCutscene)
                {
                    anyMinigfullCutscenePlayed = true;
                }

                // The first Update runs in the same call as Start, so steps that finish at once
                // call OnFinished here and never enter playingCutscenes.
                if (cutscenes[currentPosition].Update())
                {
                    playingCutscenes.Add(cutscenes[currentPosition]);
                    if (cutscenes[currentPosition].IsBlocker)
                    {
                        if(DebuggerLog.Cutscenes)
                            Debug.Log(string.Format("[GroupCutscene::PlayNextCutscene] Blocker id {0}", cutscenes[currentPosition].Id));

                        currentBlocker = cutscenes[currentPosition];
                        return true;
                    }
                }
                else cutscenes[currentPosition].OnFinished();
                currentPosition++;
            }
        }
        return false;
    }

    /// <summary>
    /// Updates running children, removes the finished ones, and moves past the blocker when it ends
    /// or its IsBlocker flag goes false. The group stops playing once no child is running after
    /// that step.
    /// </summary>
    public override bool Update()
    {
        if(!IsPlaying)
        {
            if(DebuggerLog.Cutscenes)
                Debug.Log(string.Format("[GroupCutscene::Update] Group id {0} already DEAD", Id));
            return base.Update();
        }
        int i = 0;
        bool blockerFinished = false;
        // The index advances only when a child stays, because RemoveAt moves the next child into
        // slot i.
        while (i < playingCutscenes.Count)
        {
            if (!playingCutscenes[i].Update())
            {
                // A child can stop the group while it is being updated; the group then returns at
                // once and leaves its remaining children as they are.
                if(!IsPlaying)
                {
                    if (DebuggerLog.Cutscenes)
                        Debug.Log(string.Format("[GroupCutscene::Update] Group id {0} stopped by child", Id));

                    return base.Update();
                }
                blockerFinished |= (playingCutscenes[i] == currentBlocker);
                
                playingCutscenes[i].OnFinished();
                playingCutscenes.RemoveAt(i);
            }
            else
            {
                ++i;
            }
        }
        // The increment moves past the blocker, because PlayNextCutscenes left currentPosition on
        // it; a child that stops being a blocker lets later children start while it keeps running.
        if (blockerFinished || (currentBlocker != null && !currentBlocker.IsBlocker))
        {
            currentBlocker = null;
            currentPosition++;
            PlayNextCutscenes();
        }
        if (playingCutscenes.Count == 0)
        {            
            IsPlaying = false;
        }
        return base.Update();
    }

    /// <summary>
    /// Depth-first search through the children; a root never matches its own Id, and requirements
    /// are not searched.
    /// </summary>
    public override Cutscene FindCutscene(int id)
    {
        if (!IsRootCutscene && id == Id)
        {
            return this;
        }
        for (int i = 0; i < cutscenes.Length; ++i)
        {
            Cutscene cut = cutscenes[i].FindCutscene(id);
            if (cut != null)
            {
                return cut;
            }
        }
        return null;
    }

    /// <summary>
    /// Logs this node, then its children one level deeper: the first level uses "--&gt;" and each
    /// deeper level adds "--" in front.
    /// </summary>
    public override void Log(string indent)
    {
        base.Log(indent);
        if (indent.Length == 0)
        {
            indent = "-->";
        }
        else
        {
            indent = "--" + indent;
        }
        for(int i=0;i<cutscenes.Length;++i)
        {
            cutscenes[i].Log(indent);
        }
    }
}
/// <summary>
/// Passes the power type and val to IncPower and finishes inside Start.
/// </summary>
public class IncrementPowerCutscene : Cutscene
{
    public AdventureManager.PowerType powerType;
    public int val;
    public IncrementPowerCutscene(GameBinaryReader reader)
        : base(reader)
    {
        powerType = (AdventureManager.PowerType)reader.ReadInt32();
        val = reader.ReadInt32();
    }

    public override void Start()
    {
        IsPlaying = false;
        AdventureScene.Instance.IncPower(powerType, val);
    }
}
/// <summary>
/// Cancels the current inventory use in the scene and finishes inside Start.
/// </summary>
public class InventoryCancelUseCutscene : Cutscene
{
    public InventoryCancelUseCutscene(GameBinaryReader reader)
        : base(reader)
    {
    }

    public override void Start()
    {
        IsPlaying = false;
        AdventureScene.Instance.InventoryCancelUse();
    }
}

/// <summary>
/// Removes count of the item from the inventory and finishes inside Start.
/// </summary>
public class InventoryRemoveCutscene : Cutscene
{
    public int itemId;
    public int count;

    public InventoryRemoveCutscene(GameBinaryReader reader)
        : base(reader)
    {
        // The stream stores count before itemId, so this read order must not be changed.
        count = reader.ReadInt32();
        itemId = reader.ReadInt32();
    }

    public override void Start()
    {
        IsPlaying = false;
        AdventureScene.Instance.InventoryRemove(itemId, count);
    }
}
