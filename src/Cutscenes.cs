/*
 * Provides the scripted steps of in-game scenes, each read from a GameBinaryReader in a fixed
 * field order, with its scene lookups resolved either in the constructor or again in Start. A step
 * acts in Start, and IsPlaying tells whether it is still running: instant steps clear it right
 * away, while waiting steps keep it true and clear it from Update, an event handler or a stop.
 * SynchronizedCutscene is the shared base for steps that end when another step finishes or raises
 * a custom event, and for steps whose blocking is lifted the same way. Steps that subscribe to
 * sound, cutscene or NPC controller events remove those handlers on every exit path they own, so a
 * later event cannot change a finished step.
 */
using System;
using UnityEngine;

#region Cutscene delegates

/// <summary>
/// Signature of the Finished event that SynchronizedCutscene subscribes to on the step it waits
/// for.
/// </summary>
public delegate void CutsceneFinishedEventHandler(Cutscene cut);
/// <summary>
/// Signature of the Custom event; the int is compared against SyncCustomId or ReleaseCustomId to
/// decide whether the event concerns the subscriber.
/// </summary>
public delegate void CutsceneCustomFinishedEventHandler(Cutscene cut, int customEvent);

#endregion

#region SetObjectActiveCutscene

/// <summary>
/// Activates or deactivates a scene object found by its hierarchy path, finishing in the same Start
/// call.
/// </summary>
public class SetObjectActiveCutscene : Cutscene
{
    public string gameObjectPath;
    public bool state;
    public bool recursively;
    /// <summary>
    /// Cached result of GameObject.Find; it may be null when the object is inactive or not yet
    /// loaded at read time.
    /// </summary>
    public GameObject go;
    
    public SetObjectActiveCutscene(GameBinaryReader reader)
        :base(reader)
    {
        this.gameObjectPath = reader.ReadString();
        this.state = reader.ReadBoolean();
        this.recursively = reader.ReadBoolean();

        // Resolves the object at load time; Start retries the Find when this returns null.
        this.go = GameObject.Find(gameObjectPath);
    }
    public override void Start()
    {
        this.IsPlaying = false;
        // A retry is needed because the object may only exist once the step plays; if it is still
        // missing, the step only logs a warning and does nothing.
        if (this.go == null)
        {
            this.go = GameObject.Find(gameObjectPath);
            if (this.go == null)
            {
                Debug.LogWarning(string.Format("SetObjectActiveCutscene::gameObject \"{0}\" not found", this.gameObjectPath));
            }
        }
        if (this.go != null)
        {
            AdventureScene.Instance.SetObjectActive(this.go, this.state, this.recursively);
        }
    }
}

#endregion

#region SetObjectColliderCutscene

/// <summary>
/// Same lookup-and-retry pattern as SetObjectActiveCutscene, but it passes state and recursively to
/// AdventureScene.SetObjectCollider.
/// </summary>
public class SetObjectColliderCutscene : Cutscene
{
    public string gameObjectPath;
    public bool state;
    public bool recursively;
    public GameObject go;
    
    public SetObjectColliderCutscene(GameBinaryReader reader)
        : base(reader)
    {
        this.gameObjectPath = reader.ReadString();
        this.state = reader.ReadBoolean();
        this.recursively = reader.ReadBoolean();

        this.go = GameObject.Find(gameObjectPath);
    }
    public override void Start()
    {
        this.IsPlaying = false;
        if (this.go == null)
        {
            this.go = GameObject.Find(gameObjectPath);
            if (this.go == null)
            {
                Debug.LogWarning(string.Format("SetObjectColliderCutscene::gameObject \"{0}\" not found", this.gameObjectPath));
            }
        }
        if(go != null){
            AdventureScene.Instance.SetObjectCollider(this.go, this.state, this.recursively);
        }
    }
}

#endregion

#region SetObjectVisibleCutscene

/// <summary>
/// Same lookup-and-retry pattern as SetObjectActiveCutscene, but it passes state and recursively to
/// AdventureScene.SetObjectVisible.
/// </summary>
public class SetObjectVisibleCutscene : Cutscene
{
    public string gameObjectPath;
    public bool state;
    public bool recursively;
    public GameObject go;
     
    public SetObjectVisibleCutscene(GameBinaryReader reader)
        : base(reader)
    {
        this.gameObjectPath = reader.ReadString();
        this.state = reader.ReadBoolean();
        this.recursively = reader.ReadBoolean();

        this.go = GameObject.Find(gameObjectPath);
    }
    public override void Start()
    {
        this.IsPlaying = false;
        if (this.go == null)
        {
            this.go = GameObject.Find(gameObjectPath);
            if (this.go == null)
            {
                Debug.LogWarning(string.Format("SetObjectVisibleCutscene ::gameObject \"{0}\" not found", this.gameObjectPath));
            }
        }
        if(go != null){
            AdventureScene.Instance.SetObjectVisible(this.go, this.state, this.recursively);
        }
    }
}

#endregion

#region SetPlacementCutscene
/// <summary>
/// Bit flags read from one byte; each Has flag says whether the matching value follows in the data,
/// and IsLocalSpace selects the space used for position and rotation.
/// </summary>
[System.Flags]
public enum TransformFlags
{
    HasPosition = 1,
    HasRotation = 2,
    HasScale = 4,
    IsLocalSpace = 8
}
/// <summary>
/// Moves, rotates and/or scales an adventure item in a single instant step, applying only the parts
/// named in flags.
/// </summary>
public class SetPlacementCutscene : Cutscene
{
    public BaseAdventureItem item;
    public TransformFlags flags;
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 scale;

    public SetPlacementCutscene(GameBinaryReader reader)
        : base(reader)
    {
        int itemId = reader.ReadInt32();
        item = AdventureScene.Instance.GetAdventureItem(itemId);
        // The flags byte decides what is read next, in the fixed order position, rotation, scale;
        // for example a byte of 5 (HasPosition and HasScale) reads two Vector3 values and no
        // quaternion.
        flags = (TransformFlags)(reader.ReadByte());
        if (HasPosition)
        {
            position = reader.ReadVector3();
        }
        if (HasRotation)
        {
            rotation = reader.ReadQuaternion();
        }
        if (HasScale)
        {
            scale = reader.ReadVector3();
        }
    }
    /// <summary>
    /// Each Has property tests a single bit with a mask, so the other bits don't affect the result.
    /// </summary>
    public bool HasPosition
    {
        get
        {
            return (flags & TransformFlags.HasPosition) == TransformFlags.HasPosition;
        }
    }
    public bool HasRotation
    {
        get
        {
            return (flags & TransformFlags.HasRotation) == TransformFlags.HasRotation;
        }
    }
    public bool HasScale
    {
        get
        {
            return (flags & TransformFlags.HasScale) == TransformFlags.HasScale;
        }
    }
    public bool IsLocalSpace
    {
        get
        {
            return (flags & TransformFlags.IsLocalSpace) == TransformFlags.IsLocalSpace;
        }
    }
    /// <summary>
    /// Applies the stored parts in the same order they were read; item comes from the constructor
    /// lookup and is not checked for null here.
    /// </summary>
    public override void Start()
    {
        this.IsPlaying = false;

        if (HasPosition)
        {
            item.SetPosition(ref position, IsLocalSpace);
        }
        if (HasRotation)
        {
            item.SetRotation(ref rotation, IsLocalSpace);
        }
        // Scale always gets true as its second argument, whatever IsLocalSpace says.
        if (HasScale)
        {
            item.SetScale(ref scale, true);
        }

    }
}

#endregion

#region SetRenderQueueCutscene

/// <summary>
/// Sets the render queue of an adventure item once, passing true as the second argument; a missing
/// item is skipped without a warning.
/// </summary>
public class SetRenderQueueCutscene : Cutscene
{
    public BaseAdventureItem item;
    public int queueValue;
    
    public SetRenderQueueCutscene(GameBinaryReader reader)
        : base(reader)
    {
        int itemId = reader.ReadInt32();
        this.queueValue = reader.ReadInt32();

        item = AdventureScene.Instance.GetAdventureItem(itemId);


    }

    /// <summary>
    /// IsPlaying is cleared after the call, so the step ends even when item is null.
    /// </summary>
    public override void Start()
    {
        if (this.item != null)
        {
            this.item.SetRenderQueue(this.queueValue, true);
        }
        this.IsPlaying = false;
    }
}

#endregion

#region SetSkinCutscene

/// <summary>
/// Changes the skin of an item by name; the item data is looked up by id through AdventureManager
/// each time Start runs rather than being cached at load.
/// </summary>
public class SetSkinCutscene : Cutscene
{
    public int itemId;
    public string skinName;

    public SetSkinCutscene(GameBinaryReader reader)
        :base(reader)
    {
        this.itemId = reader.ReadInt32();
        this.skinName = reader.ReadString();
    }

    /// <summary>
    /// If the item data is not found, the step only logs a warning and still ends at once.
    /// </summary>
    public override void Start()
    {
        this.IsPlaying = false;
        AdventureItemData itemData = AdventureManager.Instance.GetItemData(this.itemId);
        if (itemData == null)
        {
            Debug.LogWarning("SetSkinCutscene: item not found");
        }
        else
        {
            AdventureScene.Instance.SetSkin(itemData, this.skinName);
        }
    }
}

#endregion

#region SetViolettLookCutscene

/// <summary>
/// Applies one ViolettNPCConfigurableLook value through AdventureScene in a single instant step.
/// </summary>
public class SetViolettLookCutscene : Cutscene
{
    public ViolettNPCConfigurableLook look;
    public SetViolettLookCutscene(GameBinaryReader reader)
        : base(reader)
    {
        // The stored int is cast straight to the enum, with no range check.
        look = (ViolettNPCConfigurableLook)reader.ReadInt32();
    }

    public override void Start()
    {
        this.IsPlaying = false;
        AdventureScene.Instance.SetViolettLook(look);
    }
}

#endregion

#region ShowPageCutscene
/// <summary>
/// Shows a page by id and stays playing until the page script reports that it is done.
/// </summary>
public class ShowPageCutscene : Cutscene
{
    public int pageId;
    public FlyingPage pageScript;

    public ShowPageCutscene(GameBinaryReader reader)
        : base(reader)
    {
        pageId = reader.ReadInt32();
    }

    public override void Start()
    {
        // Unlike the instant steps, this one starts as playing; pageScript is fetched from the
        // scene UI here, so it reflects the UI present when the step starts.
        this.IsPlaying = true;
        this.pageScript = AdventureScene.Instance.gameUI.pageScript;
        this.pageScript.SetPageVisible(true, this.pageId);
    }
    public override bool Update()
    {
        if (IsPlaying)
        {
            // Mirrors pageScript.Status every frame while playing; once Status turns false,
            // IsPlaying stays false because this branch is skipped after that.
            IsPlaying = pageScript.Status;
        }
        return base.Update();
    }
}

#endregion

#region SoundCutscene
/// <summary>
/// Plays a named sound clip and, when wait is set, keeps playing until the sound player reports it
/// has finished or a sync or stop cuts it short.
/// </summary>
public class SoundCutscene : SynchronizedCutscene
{
    public string soundName;
    public SoundPlayer player;
    public bool wait;
    public SoundSystem.SoundPlayFlags soundFlags;
    public SoundCutscene(GameBinaryReader reader)
        : base(reader)
    {
        soundName = reader.ReadString();
        wait = reader.ReadBoolean();
        soundFlags = (SoundSystem.SoundPlayFlags)reader.ReadInt32();
        // A zero flags value from the data falls back to Sfx, so a step that stores no flags still
        // plays through a channel.
        if ((int)soundFlags == 0) soundFlags = SoundSystem.SoundPlayFlags.Sfx;
    }

    public override void Start()
    {
        base.Start();
        // base.Start runs first, so sync and release targets may already have ended this step
        // through OnSync before the sound is requested.
        if (wait && !this.IsPlaying) return;
        player = SoundSystem.Instance.PlayAudioClip(soundFlags, soundName);
        if (wait)
        {
            // The finished handler is attached only when the player is actually playing; if it
            // already stopped, the step ends here rather than waiting for an event that will not
            // come.
            this.IsPlaying = player.IsPlaying;
            if (this.IsPlaying)
            {
                player.SoundPlayerFinished += new SoundPlayerFinishedEventHandler(player_SoundPlayerFinished);
            }
        }
        else
        {
            IsPlaying = false;
        }
    }

    /// <summary>
    /// Unsubscribes itself before clearing IsPlaying, so one player event ends the step exactly
    /// once.
    /// </summary>
    void player_SoundPlayerFinished(SoundPlayer source)
    {
        player.SoundPlayerFinished -= new SoundPlayerFinishedEventHandler(player_SoundPlayerFinished);
        IsPlaying = false;
    }
    /// <summary>
    /// wasPlaying is captured before base.OnSync clears IsPlaying; the player is only stopped when
    /// the step was still waiting on it, so a sound started without wait keeps playing.
    /// </summary>
    public override void OnSync(bool preSync)
    {
        Boolean wasPlaying = IsPlaying;
        base.OnSync(preSync);
        // Stop cutscene
        if (player == null) return;
        player.SoundPlayerFinished -= new SoundPlayerFinishedEventHandler(player_SoundPlayerFinished);
        if (wasPlaying)
        {
            player.Stop(true);
        }
    }
    /// <summary>
    /// Same pattern as OnSync: remove the handler, then stop the player only when this step was
    /// still waiting on it.
    /// </summary>
    public override void Stop()
    {
        Boolean wasPlaying = IsPlaying;
        base.Stop();
        // Stop cutscene
        if (player == null) return;
        player.SoundPlayerFinished -= new SoundPlayerFinishedEventHandler(player_SoundPlayerFinished);
        if (wasPlaying)
        {
            player.Stop(true);
        }
    }
    /// <summary>
    /// Removes the finished handler a last time so the player holds no reference to this step after
    /// it is finalized.
    /// </summary>
    public override void FinalizeCutscene()
    {
        base.FinalizeCutscene();
        if (this.player == null) return;
        this.player.SoundPlayerFinished -= new SoundPlayerFinishedEventHandler(player_SoundPlayerFinished);
    }
}

#endregion

#region StartNPCIdleCutscene
/// <summary>
/// One NPC entry of an idle start or stop step, read from data and resolved later to an
/// AdventureNPC.
/// </summary>
public class IdleNPCData
{
    public int npcId;
    public AdventureNPC npc;
    public bool autoExit;
    public string schemeName;
    public bool isValid;
    
    /// <summary>
    /// Reads npcId, autoExit and schemeName in that order; npc and isValid stay unset until
    /// Initialize runs.
    /// </summary>
    public IdleNPCData(GameBinaryReader reader){
        npcId = reader.ReadInt32();
        autoExit = reader.ReadBoolean();
        schemeName = reader.ReadString();
    }
    /// <summary>
    /// isValid depends only on whether the typed lookup returned an AdventureNPC, and the method
    /// returns the same value so callers can test it inline.
    /// </summary>
    public bool Initialize()
    {
        this.npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>(npcId);
        isValid = this.npc != null;
        return isValid;
    }
}
/// <summary>
/// Starts the idle scheme on a list of NPCs and, when wait is set, stays playing while the NPCs are
/// in their transition state.
/// </summary>
public class StartNPCIdleCutscene : SynchronizedCutscene
{
    public IdleNPCData[] npcData;
    public bool wait;
    
    
    public StartNPCIdleCutscene(GameBinaryReader reader)
        :base(reader)
    {
        this.wait = reader.ReadBoolean();
        int count = reader.ReadInt32();
        npcData = new IdleNPCData[count];
        for (int i = 0; i < count; i++)
        {
            npcData[i] = new IdleNPCData(reader);
        }
        // NPCs are resolved at load and again in Start; entries already valid are skipped, so only
        // missing NPCs are looked up a second time.
        ResolveNPCs();
    }
    protected void ResolveNPCs()
    {
        for (int i = 0; i < npcData.Length; i++)
        {
            if (!npcData[i].isValid)
            {
                npcData[i].Initialize();
                if (!npcData[i].isValid)
                {
                    Debug.LogWarning(string.Format("SetIdleCutscene: item id not found or id is not npc {0}", npcData[i].npcId));
                }
            }
        }

    }
    /// <summary>
    /// Starts idle only on valid entries and returns true when at least one NPC was started.
    /// </summary>
    protected Boolean StartNPCsIdle()
    {
        int startCount = 0;
        for (int i = 0; i < npcData.Length; ++i)
        {
            if (npcData[i].isValid)
            {
                npcData[i].npc.StartIdle(npcData[i].schemeName);
                ++startCount;
            }
        }
        return startCount > 0;
    }
    public override void Start()
    {
        base.Start();
        ResolveNPCs();
        StartNPCsIdle();
        // With wait false or a sync already met, IsPlaying is cleared right away; otherwise the
        // result comes from AreAllNPCsIdle in Update.
        this.IsPlaying = this.IsPlaying && wait;
    }
    /// <summary>
    /// True only when every entry is valid and its npc reports TransitionToIdle; one invalid entry
    /// makes it false, and an empty list makes it true.
    /// </summary>
    protected bool AreAllNPCsIdle()
    {
        for (int i = 0; i < npcData.Length; i++)
        {
            if (!npcData[i].isValid || npcData[i].npc.IdleState != NPCIdleState.TransitionToIdle) return false;
        }
        return true;
    }
    /// <summary>
    /// Once IsPlaying is false the check is skipped, so the step cannot start playing again from
    /// Update.
    /// </summary>
    public override bool Update()
    {
        if (!IsPlaying) return base.Update();

        IsPlaying = AreAllNPCsIdle();
        return base.Update();
    }
}

#endregion

#region StopCutscene

/// <summary>
/// Asks CutsceneManager to stop another cutscene by id and ends at once.
/// </summary>
public class StopCutscene : Cutscene
{
    public int cutsceneId;

    public StopCutscene(GameBinaryReader reader)
        : base(reader)
    {
        cutsceneId = reader.ReadInt32();
    }
    public override void Start()
    {
        IsPlaying = false;
        CutsceneManager.Instance.StopCutscene(this.cutsceneId);
    }
}

#endregion

#region StopNPCCutscene
/// <summary>
/// Stops an NPC's controller, passing sendSignal on; the NPC id is stored in heroId.
/// </summary>
public class StopNPCCutscene : Cutscene
{
    public int heroId;
    public bool sendSignal;
    public AdventureNPC npc;

    public StopNPCCutscene(GameBinaryReader reader)
        : base(reader)
    {
        this.heroId = reader.ReadInt32();
        this.sendSignal = reader.ReadBoolean();

        // The lookup can return null at load time; Start repeats it only when the cached npc is
        // null.
        this.npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>(heroId);
    }
    public override void Start()
    {
        if (this.npc == null)
        {
            // If the NPC is still missing, the step ends without acting and without logging.
            this.npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>(heroId);
        }
        this.IsPlaying = false;
        if (this.npc != null)
        {
            this.npc.NPCController.Stop(this.sendSignal);
        }
    }
}

#endregion
#region StopNPCIdleCutscene
/// <summary>
/// Stops idle on a list of NPCs and, when wait is set, stays playing until every valid NPC reports
/// Idle or NoIdle.
/// </summary>
public class StopNPCIdleCutscene : SynchronizedCutscene
{
    public IdleNPCData[] npcData;

    public bool wait;

    public StopNPCIdleCutscene(GameBinaryReader reader)
        : base(reader)
    {
        this.wait = reader.ReadBoolean();

        int count = reader.ReadInt32();
        npcData = new IdleNPCData[count];
        for (int i = 0; i < count; i++)
        {
            npcData[i] = new IdleNPCData(reader);
        }
        ResolveNPCs();
    }
    protected void ResolveNPCs()
    {
        for (int i = 0; i < npcData.Length; i++)
        {
            if (!npcData[i].isValid)
            {
                npcData[i].Initialize();
                if (!npcData[i].isValid)
                {
                    Debug.LogWarning(string.Format("SetIdleCutscene: item id not found or id is not npc {0}", npcData[i].npcId));
                }
            }
        }
    }
    /// <summary>
    /// For each valid entry it stops idle, then, if autoExit is set, hands the NPC to
    /// Root.AddIdleNPC; returns true when at least one NPC was stopped.
    /// </summary>
    protected Boolean StopIdle()
    {
        int stopCount = 0;
        for (int i = 0; i < npcData.Length; i++)
        {
            if (npcData[i].isValid)
            {
                if (DebuggerLog.Cutscenes)
                {
                    Debug.Log(string.Format("++++++++++++++++++++++++++++++++++ Stopping idle \"{0}\"", AdventureManager.Instance.GetAdventureVariable(npcData[i].npcId).name));
                }
                npcData[i].npc.StopIdle();

                if (npcData[i].autoExit)
                {
                    Root.AddIdleNPC(npcData[i].npc);
                }
                stopCount++;
            }
        }
        return stopCount > 0;
    }
    public override void Start()
    {
        base.Start();
        ResolveNPCs();
        StopIdle();
        this.IsPlaying = this.IsPlaying && wait;

    }
    /// <summary>
    /// Counts valid entries and those already in Idle or NoIdle, and returns true while some valid
    /// NPC is not yet there; for example 3 valid NPCs with 2 ready gives 3 &gt; 2, so waiting goes
    /// on, and invalid entries are not counted at all.
    /// </summary>
    protected bool AreAllNPCsNoIdle()
    {
        int notReadyCount = 0;
        int readyCount = 0;
        for (int i = 0; i < npcData.Length; i++)
        {
            if (npcData[i].isValid)
            {
                notReadyCount++;
                if (npcData[i].npc.IdleState == NPCIdleState.Idle || npcData[i].npc.IdleState == NPCIdleState.NoIdle)
                {
                    if (DebuggerLog.Cutscenes)
                    {
                        Debug.Log(string.Format("++++++++++++++++++++++++++++++++++ IdleReady \"{0}\", state {1}", AdventureManager.Instance.GetAdventureVariable(npcData[i].npcId).name, npcData[i].npc.IdleState));
                    }
                    readyCount++;
                }
            }
        }
        return notReadyCount > readyCount;
    }
    /// <summary>
    /// IsPlaying takes the still-waiting result, so the step ends on the first frame every valid
    /// NPC is ready, or at once when no entry is valid.
    /// </summary>
    public override bool Update()
    {
        if (IsPlaying)
        {
            IsPlaying = AreAllNPCsNoIdle();
        }
        return base.Update();
    }
}


#endregion

#region StopSoundCutscene

/// <summary>
/// Stops a sound by name in one step; the player field is never assigned here.
/// </summary>
public class StopSoundCutscene : Cutscene
{
    public string soundName;
    public SoundPlayer player;

    public StopSoundCutscene(GameBinaryReader reader)
        : base(reader)
    {
        soundName = reader.ReadString();
    }

    public override void Start()
    {
        IsPlaying = false;
        // StopAudioClip returns false when the sound was not playing; that only produces a warning
        // and the step still ends.
        if (!SoundSystem.Instance.StopAudioClip(this.soundName))
        {
            Debug.LogWarning(string.Format("StopSoundCutscene: sound \"{0}\" not currently playing", this.soundName));
        } 
    }
}

#endregion

#region SynchronizedCutscene

/// <summary>
/// Base for steps that end early when a sync step finishes or raises a custom event, and that set
/// IsBlocker while running until a release step does the same.
/// </summary>
public class SynchronizedCutscene : Cutscene
{
    /// <summary>
    /// A SyncId equal to Cutscene.IgnoreCutsceneId turns sync off; the custom id picks a Custom
    /// event instead of Finished.
    /// </summary>
    public int SyncId;
    public int SyncCustomId;
    public int ReleaseId;
    public int ReleaseCustomId;
    /// <summary>
    /// The Attached flags record a live subscription, so the Detach methods unsubscribe only what
    /// was actually subscribed.
    /// </summary>
    public bool SyncAttached;
    public bool ReleaseAttached;

    /// <summary>
    /// Derived from the ids by UpdateMode; both constructors call it, so the modes match the ids as
    /// long as the ids are not changed later.
    /// </summary>
    public CutsceneSynchronizationMode SyncMode;
    public CutsceneSynchronizationMode RlsMode;

    public Cutscene SyncCutscene;
    public Cutscene ReleaseCutscene;

    /// <summary>
    /// Builds the step from values instead of data; the id and flags go to the base, and the four
    /// sync and release ids set the modes as in the reader constructor.
    /// </summary>
    public SynchronizedCutscene(int id, CutsceneFlags flags, int syncId, int syncCustom, int rlsId, int rlsCutsom)
        : base(id, flags)
    {
        SyncId = syncId;
        SyncCustomId = syncCustom;
        ReleaseId = rlsId;
        ReleaseCustomId = rlsCutsom;
        UpdateMode();
    }
    public SynchronizedCutscene(GameBinaryReader reader)
        : base(reader)
    {
        SyncId = reader.ReadInt32();
        SyncCustomId = reader.ReadInt32();
        ReleaseId = reader.ReadInt32();
        ReleaseCustomId = reader.ReadInt32();
        UpdateMode();
    }
    /// <summary>
    /// Maps each id pair to a mode: an ignored step id gives None, otherwise a custom id that is
    /// not IgonreCustomEvent gives SynchronizeCustom, else Synchornize; for example SyncId 12 with
    /// an ignored custom id gives Synchornize on Finished.
    /// </summary>
    protected void UpdateMode()
    {
        if (SyncId != Cutscene.IgnoreCutsceneId)
        {
            if (SyncCustomId != Cutscene.IgonreCustomEvent)
            {
                SyncMode = CutsceneSynchronizationMode.SynchronizeCustom;
            }
            else
            {
                SyncMode = CutsceneSynchronizationMode.Synchornize;
            }
        }
        else
        {
            SyncMode = CutsceneSynchronizationMode.None;
        }
        if (ReleaseId != Cutscene.IgnoreCutsceneId)
        {
            if (ReleaseCustomId != Cutscene.IgonreCustomEvent)
            {
                RlsMode = CutsceneSynchronizationMode.SynchronizeCustom;
            }
            else
            {
                RlsMode = CutsceneSynchronizationMode.Synchornize;
            }
        }
        else
        {
            RlsMode = CutsceneSynchronizationMode.None;
        }
    }
    public override void Start()
    {
        base.Start();
        FindSyncReleaseCutscenes();
        AttachSyncCutscene();
        // Attaching may already call OnSync or OnRelease when the target has finished; IsBlocker
        // is set only if the step is still playing after the sync is attached and a release mode
        // exists, before the release is attached.
        if (this.IsPlaying && RlsMode != CutsceneSynchronizationMode.None)
        {
            this.IsBlocker = true;
        }
        AttachRlsCutscene();
    }
    /// <summary>
    /// Targets are found through Root by id only while the cached reference is null, so a step that
    /// is started again reuses the cutscenes found the first time.
    /// </summary>
    protected void FindSyncReleaseCutscenes()
    {
        if (this.SyncMode != CutsceneSynchronizationMode.None)
        {
            if (this.SyncCutscene == null)
            {
                this.SyncCutscene = Root.FindCutscene(this.SyncId);
            }
        }
        if (this.RlsMode != CutsceneSynchronizationMode.None)
        {
            if (this.ReleaseCutscene == null)
            {
                this.ReleaseCutscene = Root.FindCutscene(this.ReleaseId);
            }
        }
    }
    public void AttachSyncCutscene()
    {
        if (SyncCutscene != null)
        {
            if (SyncMode == CutsceneSynchronizationMode.SynchronizeCustom)
            {
                // The finished state is checked before subscribing, so an event that happened
                // earlier still ends the step, with preSync true to mark that it was already met.
                if (Root.HasCustomFinished(SyncCutscene, SyncCustomId))
                {
                    OnSync(true);
                    return;
                }
                SyncCutscene.Custom += new CutsceneCustomFinishedEventHandler(SyncCutscene_Custom);
            }
            else if (SyncMode == CutsceneSynchronizationMode.Synchornize)
            {
                if (Root.HasCutsceneFinished(SyncCutscene))
                {
                    OnSync(true);
                    return;
                }
                SyncCutscene.Finished += new CutsceneFinishedEventHandler(SyncCutscene_Finished);
            }
            // The flag is only set on the subscribe path; the early return after OnSync leaves it
            // false, so nothing is detached later.
            SyncAttached = true;
        }
    }
    /// <summary>
    /// Mirrors AttachSyncCutscene for the release target, calling OnRelease(true) when the release
    /// has already happened.
    /// </summary>
    public void AttachRlsCutscene()
    {
        if (ReleaseCutscene != null)
        {
            if (RlsMode == CutsceneSynchronizationMode.SynchronizeCustom)
            {
                if (Root.HasCustomFinished(ReleaseCutscene, ReleaseCustomId))
                {
                    OnRelease(true);
                    return;
                }
                ReleaseCutscene.Custom += new CutsceneCustomFinishedEventHandler(ReleaseCutscene_Custom);
            }
            else if (RlsMode == CutsceneSynchronizationMode.Synchornize)
            {
                if (Root.HasCutsceneFinished(ReleaseCutscene))
                {
                    OnRelease(true);
                    return;
                }
                ReleaseCutscene.Finished += new CutsceneFinishedEventHandler(ReleaseCutscene_Finished);
            }
            ReleaseAttached = true;
        }
    }
    /// <summary>
    /// Custom events carrying another id are ignored and the subscription stays in place; only the
    /// matching id detaches and releases.
    /// </summary>
    void ReleaseCutscene_Custom(Cutscene id, int customEvent)
    {
        if (customEvent == this.ReleaseCustomId)
        {
            DetachReleaseCutscene();
            OnRelease(false);
        }
    }
    void ReleaseCutscene_Finished(Cutscene cut)
    {
        DetachReleaseCutscene();
        OnRelease(false);
    }
    void SyncCutscene_Custom(Cutscene id, int customEvent)
    {
        if (customEvent == this.SyncCustomId)
        {
            DetachSyncCutscene();
            OnSync(false);
        }
    }
    void SyncCutscene_Finished(Cutscene cut)
    {
        DetachSyncCutscene();
        OnSync(false);
    }
    /// <summary>
    /// Base release only clears IsBlocker; subclasses override it to add their own behaviour.
    /// </summary>
    public virtual void OnRelease(bool preRls)
    {
        IsBlocker = false;
    }
    /// <summary>
    /// Base sync ends the step by clearing IsPlaying; overrides call this first and then stop their
    /// own work.
    /// </summary>
    public virtual void OnSync(bool preSync)
    {
        IsPlaying = false;
    }
    /// <summary>
    /// The handler to remove is chosen by SyncCustomId, not by SyncMode; it is a no-op when
    /// SyncAttached is false.
    /// </summary>
    public void DetachSyncCutscene()
    {
        if (SyncAttached)
        {
            if (SyncCustomId != Cutscene.IgonreCustomEvent)
            {

                SyncCutscene.Custom -= new CutsceneCustomFinishedEventHandler(SyncCutscene_Custom);
            }
            else
            {
                SyncCutscene.Finished -= new CutsceneFinishedEventHandler(SyncCutscene_Finished);
            }
            SyncAttached = false;
        }
    }
    public void DetachReleaseCutscene()
    {
        if (ReleaseAttached)
        {
            if (RlsMode == CutsceneSynchronizationMode.SynchronizeCustom)
            {
                ReleaseCutscene.Custom -= new CutsceneCustomFinishedEventHandler(ReleaseCutscene_Custom);
            }
            else
            {
                ReleaseCutscene.Finished -= new CutsceneFinishedEventHandler(ReleaseCutscene_Finished);
            }
            ReleaseAttached = false;
        }
    }
    /// <summary>
    /// Removes both subscriptions so the other steps' events no longer reach this one.
    /// </summary>
    public override void FinalizeCutscene()
    {
        DetachSyncCutscene();
        DetachReleaseCutscene();
    }
}

#endregion

#region TalkCutscene

/// <summary>
/// Plays a talk by id with a speech string and, when wait is set, stays playing until it ends or
/// the player skips it.
/// </summary>
public class TalkCutscene : Cutscene
{
    public int talkId;
    public bool wait;
    public string speech;
    protected AdventureTalk talk;

    public TalkCutscene(GameBinaryReader reader)
        : base(reader)
    {
        this.talkId = reader.ReadInt32();
        this.wait = reader.ReadBoolean();
        this.speech = reader.ReadString();
    }

    public override void Start()
    {
        base.Start();
        talk = AdventureScene.Instance.PlayTalk(this.talkId, this.speech);
        // The step ends at once when wait is false, when PlayTalk returns null, or when the talk
        // is not playing, so Update never reads a null talk while playing.
        if (!wait || talk == null || !talk.IsPlaying)
        {
            IsPlaying = false;
        }
    }
    /// <summary>
    /// The current talk is stopped only when this step was still playing, so a finished or
    /// non-waiting talk is left alone.
    /// </summary>
    public override void Stop()
    {
        Boolean wasPlaying = IsPlaying;
        base.Stop();
        if (wasPlaying)
        {
            AdventureScene.Instance.StopCurrentTalk();
        }
    }
    /// <summary>
    /// Each frame, IsPlaying follows talk.IsPlaying, and while the talk runs and the game is not
    /// paused, any skip input calls Stop.
    /// </summary>
    public override bool Update()
    {
        if(IsPlaying){
            IsPlaying = talk.IsPlaying;
            if(IsPlaying){
                // Test for skip
                var scene = AdventureScene.Instance;
                if(scene != null){
                    if(!scene.gameUI.pause.IsPaused){
                        // Skip input is gamepad submit or cancel when the gamepad is allowed and
                        // in use, a left or right mouse press in mouse-and-keyboard mode, or any
                        // touch at all.
                        if((InputManager.AllowGamePad && Platform.InputManagerScript.UseGamePad && (Platform.InputManagerScript.submit || Platform.InputManagerScript.cancel))
                            || (Platform.InputManagerScript.UseMouseAndKeyboard && (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)))
                            || Input.touchCount > 0)
                        {
                            this.Stop();
                        }
                    }
                }
                
            }
        }
        return base.Update();
    }
}

#endregion

#region


/// <summary>
/// Avatar animation step whose animation id is picked at random in SetupAnimation.
/// </summary>
public class ViolettRandomTalkCutscene : AvatarAnimationCutscene
{
    public ViolettRandomTalkCutscene(GameBinaryReader reader)
        : base(reader)
    {

    }
    public override void SetupAnimation()
    {
        // The integer overload of Random.Range excludes its upper bound, so animationId is 55, 56,
        // 57 or 58.
        this.animationId = UnityEngine.Random.Range(55, 59);
    }
}

#endregion

#region WaitCutscene

/// <summary>
/// One cutscene a WaitCutscene waits on; isReady latches true once it has finished.
/// </summary>
public class WaitableEvent
{
    public bool isReady;
    public Cutscene cut;
    public WaitableEvent(Cutscene cut)
    {
        this.cut = cut;
    }
    public void Init()
    {
        // A null cut, meaning the id was not found by Root, counts as ready from the start, so a
        // missing cutscene never holds up the wait.
        this.isReady = (this.cut != null ? false : true);
    }
}
/// <summary>
/// An expression id evaluated by the scene evaluator; it becomes ready the first time the result is
/// non-zero.
/// </summary>
public class WaitableExpression
{
    public bool isReady;
    public int expressionId;
    public WaitableExpression(GameBinaryReader reader)
    {
        this.expressionId = reader.ReadInt32();
    }
    public void Init()
    {
        this.isReady = false;
    }
}

/// <summary>
/// Waits until every listed cutscene has finished and every listed expression has evaluated
/// non-zero at least once.
/// </summary>
public class WaitCutscene : Cutscene
{
    public WaitableEvent[] events;
    public WaitableExpression[] expressions;
    protected int[] _eventIds;
    
    public WaitCutscene(GameBinaryReader reader)
        : base(reader)
    {
        // Cutscene ids are held until Initialize, where Root can resolve them; the expressions are
        // read straight away.
        this._eventIds = reader.ReadInt32Array();
        int wecount = reader.ReadInt32();
        expressions = new WaitableExpression[wecount];
        for (int i = 0; i < wecount; ++i)
        {
            expressions[i] = new WaitableExpression(reader);
        }
    }

    public override void Initialize()
    {
        base.Initialize();
        // Builds one event per stored id, then drops the id array, so Initialize relies on running
        // only once.
        events = new WaitableEvent[_eventIds.Length];
        for (int i = 0; i < _eventIds.Length; i++)
        {
            events[i] = new WaitableEvent(Root.FindCutscene(_eventIds[i]));
        }
        _eventIds = null;
    }

    /// <summary>
    /// Clears every readiness latch so a replayed step waits again; it needs events, so Initialize
    /// must come first.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        for (int i = 0; i < events.Length; ++i)
        {
            events[i].Init();
        }
        for (int i = 0; i < expressions.Length; ++i)
        {
            expressions[i].Init();
        }

    }
    public override void Start()
    {
        base.Start();
        // Set after base.Start so the step always begins waiting, whatever the base left in
        // IsPlaying.
        this.IsPlaying = true;
    }

    /// <summary>
    /// Latched flags count as ready without being checked again, so a condition that was met once
    /// stays met; for example with 2 events and 1 expression, the step stops on the first frame
    /// both cutscenes have finished and the expression has been non-zero.
    /// </summary>
    public override bool Update()
    {
        if (!IsPlaying) return base.Update();

        int readyCount = 0;
        int i,n;
        Boolean ready;
        // Check cutscene list
        for (i = 0; i < events.Length; i++)
        {
            if (!events[i].isReady)
            {
                events[i].isReady = ready = Root.HasCutsceneFinished(events[i].cut);
                if (ready)
                {
                    ++readyCount;
                }
            }
            else
            {
                ++readyCount;
            }
        }
        
        // Check expression list
        int expressionReadyCount = 0;
        for (n = 0; n < expressions.Length; ++n)
        {
            if (!expressions[n].isReady)
            {
                expressions[n].isReady = ready = (AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expressions[n].expressionId) != 0);
                if (ready)
                {
                    ++expressionReadyCount;
                }
            }
            else
            {
                ++expressionReadyCount;
            }
        }
        // Check if all readyCount are set
        if (readyCount == events.Length && expressionReadyCount == expressions.Length)
        {
            // Empty lists match a count of zero, so a wait with nothing listed ends on its first
            // Update.
            IsPlaying = false;
        }
        return base.Update();
    }
}

#endregion

#region WaitForSecondsCutscene

/// <summary>
/// Waits a fixed number of seconds, and can be ended earlier by its sync step.
/// </summary>
public class WaitForSecondsCutscene : SynchronizedCutscene
{
    public float interval;
    protected float endTime;

    public WaitForSecondsCutscene(GameBinaryReader reader)
        : base(reader)
    {
        this.interval = reader.ReadSingle();
    }

    public override void Start()
    {
        base.Start();
        // Measured with Time.time, so scaled game time applies; for example starting at 10 with an
        // interval of 2.5 gives endTime 12.5.
        this.endTime = Time.time + interval;
    }

    public override bool Update()
    {
        if(IsPlaying){
            // Only cleared once Time.time reaches endTime; a sync that already cleared IsPlaying
            // is not undone.
            IsPlaying = Time.time < this.endTime;
        }
        return base.Update();
    }
}

#endregion

#region WalkCutscene

/// <summary>
/// Walks an NPC along a path object through its NPCController, optionally changing one navmesh area
/// in its walk mask, and ends on walk finished, path not found, sync or stop.
/// </summary>
public class WalkCutscene : SynchronizedCutscene
{
    public WalkRotationMode rotationMode;
    public Quaternion rotation;
    public BaseAdventureItem rotateToItem;
    public GameObject rotateToGameObject;
    public GameObject pathObject;
    public AdventureNPC npc;
    public float inPlaceRadius;
    public float targetRadius;
    public bool enableLayer;
    public int layerNum;
    public int saveLayerNum;
    public bool shouldEnableLayer;
    public bool shouldRestoreLayer;
    /// <summary>
    /// Reads the NPC id, rotation mode, mode-specific payload, both radii, path object name, area
    /// name and enableLayer flag in that order.
    /// </summary>
    public WalkCutscene(GameBinaryReader reader)
        : base(reader)
    {
        this.npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>(reader.ReadInt32());
        this.rotationMode = (WalkRotationMode)reader.ReadByte();
        // Only the matching payload is read, so the mode byte fixes how the rest of the record is
        // laid out.
        switch (rotationMode)
        {
            case WalkRotationMode.Quaternion:
                rotation = reader.ReadQuaternion();
                break;
            case WalkRotationMode.ToObject:
                this.rotateToItem = AdventureScene.Instance.GetAdventureItem(reader.ReadInt32());
                break;
            case WalkRotationMode.ToGameObject:
                string rgoName = reader.ReadString();
                rotateToGameObject = GameObject.Find(rgoName);
                if (rotateToGameObject == null)
                {
                    Debug.LogWarning(string.Format("[WalkCutscene::WalkCutscene] cannot find rotate to target gameobject: \"{0}\"", rgoName));
                }
                break;
            default:
                break;
        }
        this.inPlaceRadius = reader.ReadSingle();
        this.targetRadius = reader.ReadSingle();
        string pathPointName = reader.ReadString();

        this.pathObject = GameObject.Find(pathPointName);
        if (pathObject == null && DebuggerLog.WalkCutscene)
        {
            Debug.LogWarning("[WalkCutscene::WalkCutscene] cannot find gameobject: " + pathPointName);
        }
        string sLayerNum = reader.ReadString();
        enableLayer = reader.ReadBoolean();
        // An empty area name means the walk mask is left unchanged; otherwise the name is turned
        // into a navmesh area number.
        shouldEnableLayer = !String.IsNullOrEmpty(sLayerNum);
        if (shouldEnableLayer)
        {
            layerNum = UnityEngine.AI.NavMesh.GetAreaFromName(sLayerNum);
        }
    }

    public override void Initialize()
    {
        base.Initialize();
        if (this.npc == null)
        {
            Debug.LogWarning("[WalkCutscene::Initialize] NPC item not found");
        }
    }

    /// <summary>
    /// The item's master object (ToObject) or rotateToGameObject is passed to SetPath; the Quaternion
    /// rotation is not used. Without an NPC, a controller or a path object the step ends at once.
    /// </summary>
    public override void Start()
    {
        base.Start();
        this.shouldRestoreLayer = false;
        if (this.IsPlaying && this.npc != null && this.npc.NPCController != null && this.pathObject != null)
        {
            IsPlaying = true;
            this.npc.NPCController.PointReached += new NPCController.PointReachedEventHandler(OnPointReached);
            this.npc.NPCController.WalkFinished += new NPCController.WalkFinishedEventHandler(OnWalkFinished);
            this.npc.NPCController.PathNotFound += new NPCController.PathNotFoundEventHandler(NPCController_PathNotFound);
            // The current walk mask is saved before one area is enabled or disabled, so Stop can
            // put it back.
            if (this.shouldEnableLayer)
            {
                this.shouldRestoreLayer = true;
                this.saveLayerNum = this.npc.NPCController.GetWalkMask();
                if (this.enableLayer)
                {
                    this.npc.NPCController.EnableLayer(this.layerNum);
                }
                else
                {
                    this.npc.NPCController.DisableLayer(this.layerNum);
                }
            }
            // Handlers are attached before SetPath so events raised during it are caught; a false
            // result goes through the same path-not-found handling as the event.
            if (!this.npc.NPCController.SetPath(this.pathObject, this.rotateToItem != null ? this.rotateToItem.GetMasterGameObject() : this.rotateToGameObject, inPlaceRadius, targetRadius))
            {
                NPCController_PathNotFound();
            }
        }
        else
        {
            IsPlaying = false;
        }
    }

    /// <summary>
    /// Removes all three controller handlers, plays the refusal cutscene when the scene allows one,
    /// and ends the step.
    /// </summary>
    void NPCController_PathNotFound()
    {
        npc.NPCController.PointReached -= new NPCController.PointReachedEventHandler(OnPointReached);
        npc.NPCController.WalkFinished -= new NPCController.WalkFinishedEventHandler(OnWalkFinished);
        npc.NPCController.PathNotFound -= new NPCController.PathNotFoundEventHandler(NPCController_PathNotFound);
        if (AdventureScene.Instance.CanPlayCutscene)
        {
            AdventureScene.Instance.PlayViolettNoNoCutscene();
        }
        IsPlaying = false;
    }
    /// <summary>
    /// Removes the handlers, restores the saved walk mask when it was changed, and halts the
    /// controller only if the walk was still running.
    /// </summary>
    public override void Stop()
    {
        Boolean wasPlaying = IsPlaying;
        base.Stop();
        if (this.npc != null && this.npc.NPCController != null)
        {
            this.npc.NPCController.PointReached -= new NPCController.PointReachedEventHandler(OnPointReached);
            this.npc.NPCController.WalkFinished -= new NPCController.WalkFinishedEventHandler(OnWalkFinished);
            this.npc.NPCController.PathNotFound -= new NPCController.PathNotFoundEventHandler(NPCController_PathNotFound);
            // Only Stop restores the walk mask; the finish, sync and path-not-found handlers leave
            // it as Start set it.
            if (this.shouldEnableLayer && this.shouldRestoreLayer)
            {
                npc.NPCController.SetWalkMask(saveLayerNum);
            }
        }
        if (wasPlaying && this.npc != null && this.npc.NPCController != null)
        {
            this.npc.NPCController.Stop(false);
        }
    }
    /// <summary>
    /// When the sync target ends, the walk is cut short: handlers are removed and the controller is
    /// stopped whether or not it was still walking.
    /// </summary>
    public override void OnSync(bool preSync)
    {
        base.OnSync(preSync);
        if (this.npc != null && this.npc.NPCController != null)
        {
            this.npc.NPCController.PointReached -= new NPCController.PointReachedEventHandler(OnPointReached);
            this.npc.NPCController.WalkFinished -= new NPCController.WalkFinishedEventHandler(OnWalkFinished);
            this.npc.NPCController.PathNotFound -= new NPCController.PathNotFoundEventHandler(NPCController_PathNotFound);
            npc.NPCController.Stop(false);
        }
    }
    public override void OnRelease(bool preRls)
    {
        base.OnRelease(preRls);
    }

    /// <summary>
    /// Ends the step when the controller reports the walk is done and removes all three handlers so
    /// later walks don't reach it.
    /// </summary>
    private void OnWalkFinished()
    {
        if (DebuggerLog.WalkCutscene)
        {
            Debug.Log("[WalkCutscene::Initialize] OnWalkFinished");
        }
        this.IsPlaying = false;
        if (this.npc != null && this.npc.NPCController != null)
        {
            this.npc.NPCController.PointReached -= new NPCController.PointReachedEventHandler(OnPointReached);
            this.npc.NPCController.WalkFinished -= new NPCController.WalkFinishedEventHandler(OnWalkFinished);
            this.npc.NPCController.PathNotFound -= new NPCController.PathNotFoundEventHandler(NPCController_PathNotFound);
        }
        
        
    }

    /// <summary>
    /// Passes the index of each reached path point to OnCustom as an int.
    /// </summary>
    private void OnPointReached(int i)
    {
        this.OnCustom(i);
    }
}
#endregion
