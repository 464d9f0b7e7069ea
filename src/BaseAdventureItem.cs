/*
 * Base class for scene items that the adventure logic drives. For each cutscene mode it keeps a
 * list of cutscene ids that are tried in order, along with named attachment points, hint switches
 * and optional gamepad neighbours. Event methods such as OnEnter or OnClick pass their mode's list
 * to CutsceneManager and return the first id whose check passes, or -1. Runtime state is not
 * stored here; it is looked up in AdventureManager by ItemId on each access. OnInitialize must run
 * before GetSocket, and before AddCutscene when no lists exist yet, and Write and Read must keep
 * the same field order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Element obsługiwany przez adventure'a
/// np. animowany olbrzym, czy kran ktory mozna otworzyc
/// </summary>
public class BaseAdventureItem : MonoBehaviour
{
    public string Id;
    [HideInInspector]
    public int ItemId;
    /// <summary>
    /// null when AdventureManager holds no data for this ItemId.
    /// </summary>
    public AdventureVariable State {
        get {
            AdventureItemData data = this.Data;
            if (data == null) {
                return null;
            }
            return data.State;
        }
    }

    /// <summary>
    /// ID sceny
    /// </summary>
    public List<int>[] cutscenes;
    
    /// <summary>
    /// Schowki
    /// </summary>
    public NamedSocket[] sockets;

    /// <summary>
    /// The socket this item is currently attached to and follows in Update, as opposed to sockets,
    /// which this item offers to others.
    /// </summary>
    [System.NonSerialized]
    private NamedSocket socket;
    
    /// <summary>
    /// Name lookup built by OnInitialize; GetSocket needs it, while GetSocketByName does not.
    /// </summary>
    private Dictionary<string, NamedSocket> socketDict;
    /// <summary>
    /// When set, the gamepad shortcut hint is allowed regardless of allowGamePadHint and the hint
    /// icon.
    /// </summary>
    public bool forceAllowGamePadHint;

    /// <summary>
    /// Fetched from AdventureManager on every access and never cached.
    /// </summary>
    public AdventureItemData Data {
        get {
            return AdventureManager.Instance.GetItemData(this.ItemId);
        }
    }

    protected OverrideNextItem overrideNextItem;
    public OverrideNextItem OverrideNextItem {
        get {
            // The flag makes the GetComponent lookup happen only once, even when no
            // OverrideNextItem component exists.
            if (!this._overrideScriptChecked && this.overrideNextItem == null) {
                this._overrideScriptChecked = true;
                this.overrideNextItem = base.GetComponent<OverrideNextItem>();
            }
            return this.overrideNextItem;
        }
    }

    protected bool _overrideScriptChecked;

    public virtual void OnInitialize() {
        // Seven lists, one per mode index, are created only when none exist; lists that already
        // exist are kept.
        if (cutscenes == null || cutscenes.Length == 0) {
            cutscenes = new List<int>[7];
            for (int idx = 0; idx < cutscenes.Length; ++idx)
                cutscenes[idx] = new List<int>();
        }

        socketDict = new Dictionary<string, NamedSocket>();
        // Dictionary.Add throws on a repeated socket name, so names must be unique; sockets must
        // not be null here.
        for (int idx = 0; idx < sockets.Length; ++idx) {
            socketDict.Add(sockets[idx].name, sockets[idx]);
        }
        
        UpdateCollidersHintCursor();
    }

    public virtual Transform GetSocket(string socketName)
    {
        NamedSocket ns = null;

        // A missing name logs a warning and returns null instead of throwing.
        if (!socketDict.TryGetValue(socketName, out ns)) {
            UnityEngine.Debug.LogWarning(string.Format("Socket \"{0}\" not found for object \"{1}\"",socketName, this.name));
            return null;
        }

		return ns.socket;
    }

    public virtual void OnUninitialize() { }

    public void AddCutscene(RootCutscene cut) {
        this.AddCutscene(cut.mode, cut.Id);
    }

    public void AddCutscene(AdventureCutsceneMode mode, int cutsceneId) {
        // Lists accept repeated ids; the mode's integer value must be below cutscenes.Length.
        this.cutscenes[(int)mode].Add(cutsceneId);
    }

    public virtual int OnPreload(bool play = true) {
        return this.PlayCutscenesChecked(AdventureCutsceneMode.OnPreload, play);
    }

    public virtual int OnBeforeEnter(bool play = true) {
        // -1 means no cutscene was chosen; the base class plays nothing on this event.
        return -1;
    }

    public virtual int OnEnter(bool play = true) {
        return this.PlayCutscenesChecked(AdventureCutsceneMode.OnEnter, play);
    }

    public virtual int OnClick(bool play = true) {
        return this.PlayCutscenesChecked(AdventureCutsceneMode.OnClick, play);
    }

    public virtual int OnUse(bool play = true) {
        return this.PlayCutscenesChecked(AdventureCutsceneMode.OnUse, play);
    }

    public virtual int OnEnterArea(int areaIdx, bool play = true) {
        // The area index is stored in AdventureManager before the check, so cutscene conditions
        // can read it.
        AdventureManager.Instance.Area = areaIdx;
        return this.PlayCutscenesChecked(AdventureCutsceneMode.OnEnterArea, play);
    }

    public virtual int OnLeaveArea(int areaIdx, bool play = true) {
        AdventureManager.Instance.Area = areaIdx;
        return this.PlayCutscenesChecked(AdventureCutsceneMode.OnLeaveArea, play);
    }

    public virtual int PlayCutscenesChecked(AdventureCutsceneMode mode, bool play = true) {
        if ((int)mode >= cutscenes.Length) {
            UnityEngine.Debug.LogError("ZONK " + mode.ToString(), this);
        }
        return this.PlayCutscenesChecked(this.cutscenes[(int)mode], play);
    }

    public virtual int PlayCutscenesChecked(List<int> cuts, bool play = true) {
        // Ids are tried in list order and the first one CutsceneManager accepts wins, so earlier
        // entries take priority. play is passed through; AreaDetector passes false so it can start
        // the returned id itself.
        for (int idx = 0; idx < cuts.Count; ++idx) {
            if (CutsceneManager.Instance.PlayCutsceneChecked(cuts[idx], play)) {
                return cuts[idx];
            }
        }
        return -1;
    }

    public virtual void OnInvokeCommand(int command, int intParam = 0, string stringParam = null) { }

    public virtual int CustomEvaluate(int evalType, int intParam = 0, string stringParam = null) {
        return 0;
    }

    public virtual void SetPosition(ref Vector3 pos, bool local = true) { }
    public virtual void SetRotation(ref Quaternion rot, bool local = true) { }
    public virtual void SetScale(ref Vector3 scale, bool local = true) { }
    public virtual void SetActive(bool state, bool recursively) { }
    public virtual void SetVisible(bool state, bool recursively) { }
    public virtual void SetRenderQueue(int renderQueue, bool recursively) { }
    public virtual void SetColliderEnabled(bool state, bool recursively) { }

    public virtual void SetHint(AdventureItemHintIcon hint) {
        // The colliders are refreshed right away so the cursor matches the new icon.
        this.hint = hint;
        this.UpdateCollidersHintCursor();
    }

    public virtual void UpdateCollidersHintCursor() { }

    public void Attach(NamedSocket socket)
    {
        this.socket = socket;
    }

    public void Detach()
    {
        this.socket = null;
    }

    public virtual bool HasBroadcastCollider(BroadcastCollider bcoll) { return false; }

    public AdvenutreItemInputHintType inputHint = AdvenutreItemInputHintType.Swipe;
    public AdventureItemHintIcon hint = AdventureItemHintIcon.Hand;
    
    public bool allowInputHint = true;
    public bool allowUseHint = true;
    public bool allowHelpHint = true;
    public bool allowGamePadHint = true;
    public float gamePadHintDist = 0.2f;
    public bool allowViolettHmmCutscene = true;
    public bool allowViolettUseWithHmmCutscene = true;
    public bool allowViolettNoNoCutscene = true;
    
    public Vector3 useHintDisplacement = Vector3.zero;
    public Vector3 helpHintDisplacement = Vector3.zero;
    
    public virtual void Update()
    {
        // Follows the attached socket every frame: the position is copied whole, but rotation is
        // copied only on the axes the socket allows, and the other axes keep this object's own
        // angle.
        if (this.socket != null && this.socket.socket != null)
        {
            this.transform.position = this.socket.Position;
            
            if (this.socket.CanRotate)
            {
                Vector3 angles = this.transform.eulerAngles;

                if (socket.allowRotationX)
                {
                    angles.x = this.socket.Rotation.eulerAngles.x;
                }
                if (socket.allowRotationY)
                {
                    angles.y = this.socket.Rotation.eulerAngles.y;
                }
                if (socket.allowRotationZ)
                {
                    angles.z = this.socket.Rotation.eulerAngles.z;
                }

                this.transform.eulerAngles = angles;
            }
        }
    }

    public NamedSocket GetSocketByName(string socketName)
    {
        // Linear search over the sockets array that works before OnInitialize; it returns the
        // first match, or null without a warning.
        foreach (NamedSocket sck in this.sockets)
        {
            if (sck.name.Equals(socketName))
            {
                return sck;
            }
        }
        return null;
    }

    public virtual GameObject GetMasterGameObject()
    {
        return this.gameObject;
    }

    /// <summary>
    /// Read must consume exactly this order and these types; ItemId goes first as a check.
    /// </summary>
    public virtual void Write(GameBinaryWriter writer) {
        writer.Write(this.ItemId);
        writer.Write((int)this.hint);
        writer.Write(this.allowInputHint);
        writer.Write(this.allowUseHint);
        writer.Write(this.allowHelpHint);
        writer.Write(this.allowGamePadHint);
        writer.Write(this.allowViolettHmmCutscene);
        writer.Write(this.allowViolettUseWithHmmCutscene);
        writer.Write(this.allowViolettNoNoCutscene);
    }

    public virtual void Read(GameBinaryReader reader) {
        int id = reader.ReadInt32();
        // A different id means the stream does not belong to this item, so loading stops.
        if (id != this.ItemId) {
            throw new UnityException(string.Format("BaseAdventureItem.Read: id doesnt match {0} != {1}", ItemId, id));
        }

        this.hint = (AdventureItemHintIcon)reader.ReadInt32();
        this.allowInputHint = reader.ReadBoolean();
        this.allowUseHint = reader.ReadBoolean();
        this.allowHelpHint = reader.ReadBoolean();
        this.allowGamePadHint = reader.ReadBoolean();
        this.allowViolettHmmCutscene = reader.ReadBoolean();
        this.allowViolettUseWithHmmCutscene = reader.ReadBoolean();
        this.allowViolettNoNoCutscene = reader.ReadBoolean();
    }

    public virtual void LeaveLocation() { }

    public virtual bool CanShowHint(AdventureItemHintType hintType) {
        switch (hintType) {
            case AdventureItemHintType.Input:
		        return this.allowInputHint;
            case AdventureItemHintType.GamePadShortcut:
                // The force flag wins; otherwise the item needs allowGamePadHint and a hint icon
                // other than Ignore, Arrow or Walk.
                return this.forceAllowGamePadHint || (this.allowGamePadHint && hint != AdventureItemHintIcon.Ignore 
                                                      && hint != AdventureItemHintIcon.Arrow && hint != AdventureItemHintIcon.Walk);
            case AdventureItemHintType.Use:
                return this.allowUseHint;
            case AdventureItemHintType.Help:
                return this.allowHelpHint;
            // Unknown hint types are never allowed.
            default:
                return false;
	    }

    }

    public virtual bool RequestHint(AdventureItemHintType hintType, Transform source = null) {
        return false;
    }

    public virtual bool IsHintOnScreen(AdventureItemHintType hintType) {
        return false;
    }

    public virtual bool IsItemActive() {
        return false;
    }

    public virtual BroadcastCollider FindFirstActiveCollider() {
        return null;
    }

    public virtual bool GetPadHintPosition(ref Vector3 pos, bool onScreenCheck = true) {
        return false;
    }

    public virtual int PlaySwipeSuccess(int swipeIndex, int defaultIndex) {
        return -1;
    }

    /// <summary>
    /// Returns the fixed gamepad neighbour from an OverrideNextItem component, if there is one;
    /// itemPos is always null here. Directions are checked in the order up, down, left, right, so a
    /// combined direction takes the first one that matches.
    /// </summary>
    public BaseAdventureItem GetNextItem(CursorScript.TargetDir dir, out Vector3? itemPos) {
        itemPos = null;
        BaseAdventureItem nextItem = null;

        if (this.OverrideNextItem == null) {
            return nextItem;
        }

        // Up is handled differently: the top neighbour is returned only if its gamepad hint is on
        // screen and allowed, and otherwise the result is null without trying the other
        // directions.
        if ((dir & CursorScript.TargetDir.Up) == CursorScript.TargetDir.Up && this.overrideNextItem.top != null) {
            nextItem = this.overrideNextItem.top;
            if (nextItem.IsHintOnScreen(AdventureItemHintType.GamePadShortcut) &&
                nextItem.CanShowHint(AdventureItemHintType.GamePadShortcut)) {

                return nextItem;
            }

            return null;
        }

        // When findClosestBottom is set, the fixed neighbour is skipped; left and right work the
        // same way with their own flags.
        if ((dir & CursorScript.TargetDir.Down) == CursorScript.TargetDir.Down && this.overrideNextItem.bottom != null && !this.overrideNextItem.findClosestBottom) {
            return this.overrideNextItem.bottom;
        }

        if ((dir & CursorScript.TargetDir.Left) == CursorScript.TargetDir.Left && this.overrideNextItem.left != null && !this.overrideNextItem.findClosestLeft) {
            return this.overrideNextItem.left;
        }
        
        if ((dir & CursorScript.TargetDir.Right) == CursorScript.TargetDir.Right && this.overrideNextItem.right != null && !this.overrideNextItem.findClosestRight) {
            return this.overrideNextItem.right;
        }

        // Reached when no direction matched, so nextItem is still null.
        return nextItem;
    }
}
