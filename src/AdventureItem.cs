/*
 * Holds item data and the save format for all items and variables, and drives one clickable or
 * swipeable object in a scene. AdventureItemDataAsset writes and reads every item and variable in
 * array order. ReadRemaster_1 reads a smaller layout, and UpgradeWieliczkaStates overwrites a
 * fixed set of variables through AdventureManager. AdventureItem fills its Graphics and Colliders
 * arrays in Awake, so Awake must run before OnInitialize subscribes to those colliders' input and
 * drag events. A press, a release or a drag that matches an angle sets a game variable and calls
 * CheckCutscenes, which plays a cutscene through AdventureScene or falls back to a Violett
 * cutscene. Hints are placed at the first active collider, and the show, hide, layer and transform
 * calls act on Graphics, Colliders or Graphics[0].
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AdventureItemData
{
    public int id;
    public AdventureItemDataType type;
    public AdventureItemDataFlags flags;
    public String skinName;
    public AdventureVariable[] variables;
    public int[] variablesIds;
    public string name;
    public string fullName;

    public AdventureItemData()
    {
    }

    /// <summary>
    /// Maps to the first entry of variables, so it throws when that array is null or empty.
    /// </summary>
    public AdventureVariable State
    {
        get { return variables[0]; }
        set { variables[0] = value; }
    }

    /// <summary>
    /// Writes id and then skinName; Read must consume them in the same order.
    /// </summary>
    public void Write(GameBinaryWriter writer)
    {
        writer.Write(id);
        writer.Write(skinName);
    }

    /// <summary>
    /// Fails with a UnityException when the stored id differs from this item's id, which happens
    /// whenever the asset's item order differs from the order used when the save was written.
    /// </summary>
    public void Read(GameBinaryReader reader)
    {
        int i = reader.ReadInt32();
        if (i != id) throw new UnityException("AdventureItemData.Read id doesnt match " + id + " != " + i);
        skinName = reader.ReadString();
    }

    /// <summary>
    /// Linear scan with a case-sensitive suffix match, where the first hit wins; "Open" matches a
    /// variable named "Gate_Open", and null is returned when nothing matches.
    /// </summary>
    public AdventureVariable GetVariable(string varName)
    {
        for (int i = 0; i < variables.Length; i++)
            if (variables[i].name.EndsWith(varName))
                return variables[i];
        return null;
    }

    /// <summary>
    /// Shorthand for GetVariable, so item["Open"] can return null as well.
    /// </summary>
    public AdventureVariable this[string varName]
    {
        get { return GetVariable(varName); }
    }
}

/// <summary>
/// Short item type codes, passed as the itemType argument of AdventureItemAttribute.
/// </summary>
public class AdventureItemType
{
    public const short BaseAdventureItem = 0;
    public const short Item = 1;
    public const short NPC = 2;
    public const short Violett = 10;
}


/// <summary>
/// Adventure Item attribute. When applied to class derived from AdventureItem, will cause to add this class as attribute to
/// AdventureItemData assets.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class AdventureItemAttribute : Attribute
{
    /// <summary>
    /// The short code given to the constructor, normally one of the AdventureItemType constants.
    /// </summary>
    public short itemType;

    public AdventureItemAttribute(short itemType)
    {
        this.itemType = itemType;
    }
}

/// <summary>
/// Asset that lists every item and variable; the save format depends on position only, because no
/// counts or variable ids are written.
/// </summary>
public class AdventureItemDataAsset : ScriptableObject
{
    public AdventureItemData[] items;
    public AdventureVariable[] variables;

    public Location firstLocation;

    public int var_CurrentLocationId;
    public int var_PreviousLocationId;
    public int var_CurrentHeroId;
    public int var_ActiveWalkMeshId;
    public int var_FloraPowerId;
    public int var_WaterPowerId;
    public int var_AirPowerId;
    public int var_RandomId;
    public int var_EnterStateId;
    public int var_SoundVolumeId;
    public int var_MusicVolumeId;
    public int var_AlwaysRunId;
    public int var_AreaId;
    public int var_InventoryItemId;


    /// <summary>
    /// Writes all items first and then all variables; Read walks the same arrays in the same order,
    /// so adding, removing or reordering entries breaks older saves.
    /// </summary>
    public void Write(GameBinaryWriter writer)
    {
        for (int i = 0; i < items.Length; i++)
            items[i].Write(writer);
        for (int i = 0; i < variables.Length; i++)
            variables[i].Writer(writer);
    }

    /// <summary>
    /// Each item Read checks its own id, so a misaligned item stream throws, but nothing checks the
    /// variable stream in the same way.
    /// </summary>
    public void Read(GameBinaryReader reader)
    {
        for (int i = 0; i < items.Length; i++)
            items[i].Read(reader);
        for (int i = 0; i < variables.Length; i++)
            variables[i].Read(reader);
    }

    /// <summary>
    /// Reads a shorter layout: items with id 4200 or more and some variables are skipped, and they
    /// keep whatever value they held in memory before the call.
    /// </summary>
    public void ReadRemaster_1(GameBinaryReader reader)
    {
        for (int i = 0; i < items.Length; i++)
        {
            // Example: an item with id 4199 is read and one with id 4200 is skipped.
            if (items[i].id < 4200) items[i].Read(reader);
        }
        for (int i = 0; i < variables.Length; i++)
        {
            // A variable is read when its id is below 4200, or when it lies between 4245 and 30435
            // inclusive; ids 4200 to 4244 and ids of 30436 or more are skipped, so 4210 and 30500
            // are not read and 5000 is.
            if (variables[i].id < 4200 || variables[i].id > 4244)
                if (variables[i].id < 30436)
                    variables[i].Read(reader);
        }
    }

    /// <summary>
    /// Sets fixed variable ids to fixed values through AdventureManager; every call overwrites the
    /// current value, so running it after a load replaces what was loaded for these ids.
    /// </summary>
    public void UpgradeWieliczkaStates()
    {
        AdventureManager.Instance.SetVariable(30335, 0);
        AdventureManager.Instance.SetVariable(30336, 0);
        AdventureManager.Instance.SetVariable(30337, 0);
        AdventureManager.Instance.SetVariable(30338, 0);
        AdventureManager.Instance.SetVariable(30339, 0);
        AdventureManager.Instance.SetVariable(30340, 0);
        AdventureManager.Instance.SetVariable(30341, 0);
        AdventureManager.Instance.SetVariable(30342, 0);
        AdventureManager.Instance.SetVariable(30343, 0);
        AdventureManager.Instance.SetVariable(30344, 0);
        // From here, each id in the 2601 to 2653 block gets its own value instead of zero.
        AdventureManager.Instance.SetVariable(2601, 10);
        AdventureManager.Instance.SetVariable(2602, 10);
        AdventureManager.Instance.SetVariable(2603, 10);
        AdventureManager.Instance.SetVariable(2604, 10);
        AdventureManager.Instance.SetVariable(2605, 10);
        AdventureManager.Instance.SetVariable(2606, 10);
        AdventureManager.Instance.SetVariable(2607, 10);
        AdventureManager.Instance.SetVariable(2608, 10);
        AdventureManager.Instance.SetVariable(2609, 10);
        AdventureManager.Instance.SetVariable(2610, 10);
        AdventureManager.Instance.SetVariable(2611, 10);
        AdventureManager.Instance.SetVariable(2612, 10);
        AdventureManager.Instance.SetVariable(2613, 10);
        AdventureManager.Instance.SetVariable(2614, 5);
        AdventureManager.Instance.SetVariable(2615, 5);
        AdventureManager.Instance.SetVariable(2616, 5);
        AdventureManager.Instance.SetVariable(2617, 5);
        AdventureManager.Instance.SetVariable(2618, 5);
        AdventureManager.Instance.SetVariable(2619, 5);
        AdventureManager.Instance.SetVariable(2620, 1);
        AdventureManager.Instance.SetVariable(2621, 1);
        AdventureManager.Instance.SetVariable(2622, 1);
        AdventureManager.Instance.SetVariable(2623, 1);
        AdventureManager.Instance.SetVariable(2624, 1);
        AdventureManager.Instance.SetVariable(2625, 1);
        AdventureManager.Instance.SetVariable(2626, 1);
        AdventureManager.Instance.SetVariable(2627, 1);
        AdventureManager.Instance.SetVariable(2628, 1);
        AdventureManager.Instance.SetVariable(2629, 1);
        AdventureManager.Instance.SetVariable(2630, 1);
        AdventureManager.Instance.SetVariable(2631, 11);
        AdventureManager.Instance.SetVariable(2632, 11);
        AdventureManager.Instance.SetVariable(2633, 11);
        AdventureManager.Instance.SetVariable(2634, 11);
        AdventureManager.Instance.SetVariable(2635, 1);
        AdventureManager.Instance.SetVariable(2636, 1);
        AdventureManager.Instance.SetVariable(2637, 11);
        AdventureManager.Instance.SetVariable(2638, 10);
        AdventureManager.Instance.SetVariable(2639, 1);
        AdventureManager.Instance.SetVariable(2640, 8);
        AdventureManager.Instance.SetVariable(2641, 2);
        AdventureManager.Instance.SetVariable(2642, 2);
        AdventureManager.Instance.SetVariable(2643, 1);
        AdventureManager.Instance.SetVariable(2644, 1);
        AdventureManager.Instance.SetVariable(2645, 1);
        AdventureManager.Instance.SetVariable(2646, 1);
        AdventureManager.Instance.SetVariable(2647, 1);
        AdventureManager.Instance.SetVariable(2648, 1);
        AdventureManager.Instance.SetVariable(2649, 1);
        AdventureManager.Instance.SetVariable(2650, 1);
        AdventureManager.Instance.SetVariable(2651, 1);
        AdventureManager.Instance.SetVariable(2652, 1);
        AdventureManager.Instance.SetVariable(2653, 1);
    }
}

/// <summary>
/// Scene object that turns collider input into cutscenes, swipe variables and hints, and drives its
/// Graphics and Colliders as one unit.
/// </summary>
public class AdventureItem : BaseAdventureItem
{
    public GameObject[] Graphics; // gameObjects containing graphics for this item
    public BroadcastCollider[] Colliders; // objects containing broadcast colliders


    /// <summary>
    /// Filled on the first SetObjectVisible call and never rebuilt, so renderers added later are
    /// not toggled.
    /// </summary>
    private Renderer[] _renderers;

    public Vector3 rotationOffset = new Vector3(0, 0, 0); //eulers offset for object rotation
    /// <summary>
    /// Read only in Awake, and only when no Colliders were assigned.
    /// </summary>
    public bool searchColliders = true;
    /// <summary>
    /// Touch reacts on press, TouchUp on release, and Swipe turns on drag tracking and angle
    /// matching.
    /// </summary>
    public GestureType gestureType;
    /// <summary>
    /// When set, swipe recognition is left to the detector, whose callbacks run OnSwipeSuccess and
    /// OnSwipeFail, and the local grab cursor lock is skipped.
    /// </summary>
    public SwipeDetector swipeDetector;
    /// <summary>
    /// Quaternion built once in Awake from rotationOffset and applied in SetRotation.
    /// </summary>
    private Quaternion rotOffset;
    public Animator animator; // animation controller
    /// <summary>
    /// For Touch and TouchUp gestures, plays the NoNo cutscene and skips the cutscene check.
    /// </summary>
    public bool forceNoNo;

    //----------------------------------------------------------
    private bool cursorLocked;
    /// <summary>
    /// Guard so that SetCursorIvoke and UnSetCursorIvoke each lock or unlock only once per pair.
    /// </summary>
    private bool _cursorL;

    /// <summary>
    /// Set on press and cleared by the first drag event, which records where the drag began.
    /// </summary>
    private bool startDragging;
    private bool dragging;

    /// <summary>
    /// Reset when a drag begins and checked on release to decide whether the swipe failed.
    /// </summary>
    private bool swipeSucces;
    private Vector3 startDragPosition;
    /// <summary>
    /// Parallel to angleNames; AddAngle and RemoveAngle keep both lists on the same indices.
    /// </summary>
    [HideInInspector] public List<AngleData> angleData; // serializable dictionary for item rotates
    [HideInInspector] public List<string> angleNames;
    /// <summary>
    /// Local-space direction from which the drag angle is measured.
    /// </summary>
    [HideInInspector] public Vector3 vUp = new Vector3(0, 1, 0);
    /// <summary>
    /// Multiplied into the drag vector axis by axis; the default z of 0 drops depth, so the angle
    /// is measured in the local xy plane.
    /// </summary>
    [HideInInspector] public Vector3 vForward = new Vector3(1, 1, 0);
    /// <summary>
    /// On release of a swipe with no success, writes swipeFailvariable = swipeFailvarValue and runs
    /// OnSwipeFail.
    /// </summary>
    [HideInInspector] public bool canSwipeFail;
    [HideInInspector] public string swipeFailvariable;
    [HideInInspector] public int swipeFailvarValue;
    //----------------------------------------------------------
    [Serializable]
    public class AngleData
    {
        public Vector3 pos1;
        public Vector3 pos2;
        /// <summary>
        /// Compared with the world-space distance between drag positions.
        /// </summary>
        public float length;
        public Color color; // editor color settings
        public string variable;
        public int varValue;
        /// <summary>
        /// The bounds may be given in either order, because the test uses their min and max; they
        /// are in degrees, from 0 to 360.
        /// </summary>
        public float minAngle;
        public float maxAngle;

        /// <summary>
        /// minAngle and maxAngle stay 0 here, and the open range (0, 0) matches no drag until they
        /// are set.
        /// </summary>
        public AngleData()
        {
            this.pos1 = new Vector3(0.2f, 0f, 0.0f);
            this.pos2 = new Vector3(-0.2f, 0f, 0.0f);
            this.length = 1f;
            this.color = Color.white;
        }
    }

    /**
	 * Add angle struct
	 */
    public void AddAngle(String angleName)
    {
        if (angleData == null)
            angleData = new List<AdventureItem.AngleData>();

        if (angleNames == null)
            angleNames = new List<String>();

        AdventureItem.AngleData newAngle = new AdventureItem.AngleData();
        angleData.Add(newAngle);
        angleNames.Add(angleName);
    }

    /// <summary>
    /// Removes the same index from both lists; an index out of range throws.
    /// </summary>
    public void RemoveAngle(int id)
    {
        angleData.RemoveAt(id);
        angleNames.RemoveAt(id);
       
    }


    /// <summary>
    /// An empty Graphics array falls back to this object. Colliders come from this object's own
    /// BroadcastCollider if it has one, otherwise from its active children.
    /// </summary>
    protected virtual void Awake()
    {
        if (Graphics.Length == 0) Graphics = new GameObject[] { this.gameObject };
        if (Colliders.Length == 0 && searchColliders)
        {
            BroadcastCollider bc = GetComponent<BroadcastCollider>();
            if (bc != null) Colliders = new BroadcastCollider[] { bc }; else Colliders = GetComponentsInChildren<BroadcastCollider>();
        }
        rotOffset = Quaternion.Euler(rotationOffset);
    }

    /// <summary>
    /// Every collider reports input; drag events are wired only for colliders already marked Drag
    /// or for swipe items, which forces Drag on and InsideDrag off.
    /// </summary>
    public override void OnInitialize()
    {
        base.OnInitialize();
        for (int i = 0; i < Colliders.Length; i++)
        {
            Colliders[i].Input += AdventureItem_Input;
            if (Colliders[i].Drag || gestureType == GestureType.Swipe)
            {
                Colliders[i].Drag = true;
                Colliders[i].InsideDrag = false;
                Colliders[i].DragInput += AdventureItem_Drag;
            }
        }

        // The detector watches the same colliders, so its results and the local input handlers can
        // both fire for one gesture.
        if (swipeDetector != null)
        {
            swipeDetector.Attach(Colliders);
            swipeDetector.SwipeSuccessCallbackEventHandler += SwipeSuccessCallbackEventHandler;
            swipeDetector.SwipeFailedCallbackEventHandler += SwipeFailedCallbackEventHandler;
        }
    }

    /// <summary>
    /// The detector's fail variable name is passed on, and the returned 0 carries no meaning.
    /// </summary>
    private int SwipeFailedCallbackEventHandler(SwipeDetector.SwipeData detectedSwipe, BroadcastCollider bcoll)
    {
        OnSwipeFail(swipeDetector.failVarName, bcoll);
        return 0;
    }

    /// <summary>
    /// Sets swipeSucces first, so the release that follows does not count as a failure; returns the
    /// cutscene id from OnSwipeSuccess.
    /// </summary>
    private int SwipeSuccessCallbackEventHandler(SwipeDetector.SwipeData detectedSwipe, BroadcastCollider bcoll)
    {
        swipeSucces = true;
        return OnSwipeSuccess(detectedSwipe.successVarName, bcoll);
    }

    public override void Update()
    {
        base.Update();
    }


    /// <summary>
    /// Makes every collider show this item's hint cursor.
    /// </summary>
    public override void UpdateCollidersHintCursor()
    {
        base.UpdateCollidersHintCursor();
        for (int i = 0; i < Colliders.Length; i++) Colliders[i].cursor = this.hint;
    }

    /// <summary>
    /// A result below zero, either -1 for no cutscene or -2 for a cutscene that stopped at once,
    /// plays the NoNo cutscene when it is allowed.
    /// </summary>
    public virtual void OnTouchDown(BroadcastCollider broadcastCollider)
    {
        if (gestureType == GestureType.TouchDown)
        {
            if (forceNoNo)
            {
                AdventureScene.Instance.PlayViolettNoNoCutscene();
                return;
            }
            if (DebuggerLog.AdventureItem) Debug.Log(string.Format("[{0}] TouchDown", name));
            if (CheckCutscenes() < 0 && allowViolettNoNoCutscene)
                AdventureScene.Instance.PlayViolettNoNoCutscene();
        }
    }

    public virtual void OnTouchUp(BroadcastCollider broadcastCollider)
    {
        if (gestureType == GestureType.TouchUp)
        {
            if (forceNoNo)
            {
                AdventureScene.Instance.PlayViolettNoNoCutscene();
                return;
            }
            if (DebuggerLog.AdventureItem) Debug.Log(string.Format("[{0}] TouchUp", name));
            if (CheckCutscenes() < 0 && allowViolettNoNoCutscene)
                AdventureScene.Instance.PlayViolettNoNoCutscene();
        }
    }

    /// <summary>
    /// The cutscene check runs only for a non-empty fail variable; otherwise cutsceneID stays -1
    /// and the Hmm cutscene plays when allowed, followed by the input hint when cutscenes can play.
    /// </summary>
    public virtual void OnSwipeFail(string failVariable, BroadcastCollider broadcastCollider)
    {
        if (DebuggerLog.AdventureItem) Debug.Log(string.Format("[{0}] SwipeFail", name));

        if (cursorLocked)
        {
            cursorLocked = false;
            CursorScript.Instance.UnlockCursor();
        }
        int cutsceneID = -1;
        if (!string.IsNullOrEmpty(failVariable)) cutsceneID = CheckCutscenes();
        if (cutsceneID < 0 && allowViolettHmmCutscene) AdventureScene.Instance.PlayViolettHmmCutscene();
        if (AdventureScene.Instance.CanPlayCutscene) RequestHint(AdventureItemHintType.Input);
    }

    /// <summary>
    /// Callers set the matching variable before this runs, so CheckCutscenes already sees the new
    /// value.
    /// </summary>
    public virtual int OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider)
    {
        if (DebuggerLog.AdventureItem) Debug.Log(string.Format("[{0}] SwipeSuccess", name));

        if (cursorLocked)
        {
            cursorLocked = false;
            CursorScript.Instance.UnlockCursor();
        }
        int cutsceneID = CheckCutscenes();
        if (cutsceneID < 0 && allowViolettNoNoCutscene) AdventureScene.Instance.PlayViolettNoNoCutscene();
        return cutsceneID;
    }



    /// <summary>
    /// Triggers a swipe result from code. With a detector the call is forwarded; under NoSwipe with
    /// a swipe gesture the defaultIndex entry is applied and its cutscene id returned; otherwise
    /// the swipeIndex entry is applied when that index exists.
    /// </summary>
    public override int PlaySwipeSuccess(int swipeIndex, int defaultIndex = 0)
    {
        int swipeHandlerId = -1;

        if (swipeDetector == null)
        {
            if (ViolettPlayerPrefs.NoSwipe && gestureType == GestureType.Swipe)
            {
                if (
                    angleData.Count > 0
                )
                {
                    AdventureManager.Instance.SetVariable(angleData[defaultIndex].variable, angleData[defaultIndex].varValue);
                    swipeSucces = true;
                    swipeHandlerId = OnSwipeSuccess(angleData[defaultIndex].variable, null);
                    dragging = false;
                }
            }
            else
            {
                if (swipeIndex < angleData.Count)
                {
                    AdventureManager.Instance.SetVariable(angleData[swipeIndex].variable, angleData[swipeIndex].varValue);
                    swipeSucces = true;
                    swipeHandlerId = OnSwipeSuccess(angleData[swipeIndex].variable, null);
                }
            }

        }
        else swipeHandlerId = swipeDetector.PlaySwipeSuccess(swipeIndex);

        return swipeHandlerId;
    }


    /// <summary>
    /// Under NoSwipe a swipe item succeeds on press with the first angle entry, and no drag is
    /// needed.
    /// </summary>
    public virtual void AdventureItem_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (
                ViolettPlayerPrefs.NoSwipe &&
                gestureType == GestureType.Swipe
           )
        {
            if (
                    inputPhase == InputPhase.InputBegan &&
                    angleData.Count > 0
                )
            {
                Debug.Log("AdventureItem HasAngleDATA: " + inputPhase);
                AdventureManager.Instance.SetVariable(angleData[0].variable, angleData[0].varValue);
                swipeSucces = true;
                OnSwipeSuccess(angleData[0].variable, broadcastCollider);
                dragging = false;
            }
        }
        else
        {
            // On press, runs the touch handler, then for swipes takes the grab cursor and arms
            // startDragging so the next drag event records the start point.
            if (inputPhase == InputPhase.InputBegan)
            {
                OnTouchDown(broadcastCollider);
                if (gestureType == GestureType.Swipe)
                {
                    // The lock is taken only without a detector, while cutscenes can play and if
                    // it is not already held.
                    if (swipeDetector == null && AdventureScene.Instance.CanPlayCutscene && !cursorLocked)
                    {
                        CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
                        cursorLocked = true;
                    }
                    startDragging = true;
                }
            }
            // On release, runs the touch handler and stops dragging; a swipe also gives up the
            // cursor lock and may report failure.
            if (inputPhase == InputPhase.InputEnded)
            {
                OnTouchUp(broadcastCollider);
                dragging = false;
                if (gestureType == GestureType.Swipe)
                {
                    if (swipeDetector == null && cursorLocked)
                    {
                        cursorLocked = false;
                        CursorScript.Instance.UnlockCursor();
                    }
                    // swipeSucces is reset only by a drag event, so a press and release with no
                    // drag in between keep the previous gesture's value.
                    if (canSwipeFail && !swipeSucces)
                    {
                        AdventureManager.Instance.SetVariable(swipeFailvariable, swipeFailvarValue);
                        OnSwipeFail(swipeFailvariable, broadcastCollider);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the first collider, in array order, whose object is active in the hierarchy, whose
    /// component is enabled and which has an enabled Collider; returns null when none qualifies.
    /// Hint placement and IsItemActive depend on it.
    /// </summary>
    public override BroadcastCollider FindFirstActiveCollider()
    {
        for (int i = 0; i < Colliders.Length; i++)
            if (
                    Colliders[i].gameObject.activeInHierarchy && Colliders[i].enabled
                    && Colliders[i].GetComponent<Collider>() != null && Colliders[i].GetComponent<Collider>().enabled
                ) return Colliders[i];
        return null;
    }


    public virtual bool IsColliderActive
    {
        get { return FindFirstActiveCollider() != null; }
    }


    /// <summary>
    /// After the CanShowHint gate, Input hints map inputHint to SWIPE or DRAG and any other input
    /// hint type returns false. Use, Help and gamepad hints sit at the first active collider plus
    /// their displacement, and return false when no collider is active.
    /// </summary>
    public override bool RequestHint(AdventureItemHintType hintType, Transform source = null)
    {
        if (!CanShowHint(hintType))
            return false;

        BroadcastCollider selectedCollider;
        Vector3 position;
        switch (hintType)
        {
            case AdventureItemHintType.Input:
                switch (inputHint)
                {
                    case (AdvenutreItemInputHintType.Swipe):
                        return AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.SWIPE);
                    case (AdvenutreItemInputHintType.Drag):
                        return AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.DRAG);
                }
                break;
            case AdventureItemHintType.Use:
                selectedCollider = FindFirstActiveCollider();
                if (selectedCollider != null)
                {
                    position = selectedCollider.transform.position;
                    return AdventureScene.Instance.gameUI.hintManager.SetUseHint(this, position + useHintDisplacement);
                }
                break;
            case AdventureItemHintType.Help:
                selectedCollider = FindFirstActiveCollider();
                if (selectedCollider != null)
                {
                    position = selectedCollider.transform.position;
                    return AdventureScene.Instance.gameUI.hintManager.SetHelpHint(this, position + helpHintDisplacement);
                }
                break;
            case AdventureItemHintType.GamePadShortcut:
                 selectedCollider = FindFirstActiveCollider();
                if (selectedCollider != null) 
                {
                    position = selectedCollider.transform.position;
                    // The gamepad hint reuses useHintDisplacement, and the final false separates
                    // it from the star display in ShowHintStars.
                    return AdventureScene.Instance.gameUI.hintManager.SetGamepadHint(this, selectedCollider, position + useHintDisplacement, useHintDisplacement, source, false);
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Shows the gamepad hint in star mode with no source transform and without calling
    /// CanShowHint.
    /// </summary>
    public void ShowHintStars()
    {
        Transform orientation = null;
        BroadcastCollider selectedCollider = FindFirstActiveCollider();
        if (selectedCollider != null)
        {
            Vector3 position = selectedCollider.transform.position;
            AdventureScene.Instance.gameUI.hintManager.SetGamepadHint(this, selectedCollider, position + useHintDisplacement, useHintDisplacement, orientation, true);
        }
    }

    public void HideHintStars()
    {
        AdventureScene.Instance.gameUI.hintManager.HideGamepadHint(this);
    }

    /// <summary>
    /// pos is left unchanged whenever this returns false.
    /// </summary>
    public override bool GetPadHintPosition(ref Vector3 pos, bool onScreenCheck = true)
    {
        if (!onScreenCheck || IsHintOnScreen(AdventureItemHintType.Use))
        {
            BroadcastCollider selectedCollider = FindFirstActiveCollider();
            if (selectedCollider != null)
            {
                pos = selectedCollider.transform.position + useHintDisplacement;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Projects the hint point with Camera.main and keeps a 0.01 viewport margin: x = 0.995 counts
    /// as off screen and x = 0.5 as on. Input hints always return false.
    /// </summary>
    public override bool IsHintOnScreen(AdventureItemHintType hintType)
    {
        BroadcastCollider collider = FindFirstActiveCollider();
        if (collider != null && hintType != AdventureItemHintType.Input)
        {
            Vector3 onScreenVector = Camera.main.WorldToViewportPoint(collider.transform.position + (hintType == AdventureItemHintType.Help ? helpHintDisplacement : useHintDisplacement));
            bool isOnScreen = !(onScreenVector.x < 0.01f || onScreenVector.x > 0.99f || onScreenVector.y < 0.01f || onScreenVector.y > 0.99f); //temporary padding instead using bounds or viewport rect
            return isOnScreen;
        }

        return false;
    }

    /// <summary>
    /// Returns -1 when cutscenes cannot play or none matches, the cutscene id when one is found,
    /// and -2 when it was played but is no longer playing and no minigful cutscene ran. A Use hint
    /// is requested first.
    /// </summary>
    public virtual int CheckCutscenes(AdventureCutsceneMode mode = AdventureCutsceneMode.OnClick)
    {
        int result = -1;
        if (AdventureScene.Instance.CanPlayCutscene)
        {
            RequestHint(AdventureItemHintType.Use);
            int cutsceneId = PlayCutscenesChecked(mode, false);
            if (cutsceneId >= 0)
            {
                result = cutsceneId;
                AdventureScene.Instance.OnItemCLicked(this);
                AdventureScene.Instance.InventoryCancelUse();

                // Checked again after the item-click notification and InventoryCancelUse; if it
                // now fails, the id is still returned although nothing was played.
                if (AdventureScene.Instance.CanPlayCutscene)
                {
                    RootCutscene cutscene = AdventureScene.Instance.PlayCutscene(cutsceneId, true);

                    if (cutscene != null && !cutscene.IsPlaying && !cutscene.AnyMinigfullCutscenePlayed)
                    {
                        if (DebuggerLog.AdventureItem) Debug.LogWarning(string.Format("Cutscene {0} played, but stopped immidiatelly and no minigful cutscenes has been played", cutsceneId), this);
                        result = -2;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Casts i to AdventureItemHintIcon and locks the cursor while stopping cutscenes from blocking
    /// it; UnSetCursorIvoke sets the block back to true, not to its earlier value.
    /// </summary>
    public void SetCursorIvoke(string s, int i)
    {
        if (!_cursorL)
        {
            _cursorL = true;
            CutsceneManager.Instance.cutscenesBlockCursor = false;
            CursorScript.Instance.LockCursor((AdventureItemHintIcon)i);
        }
    }

    public void UnSetCursorIvoke(string s, int i)
    {
        if (_cursorL)
        {
            _cursorL = false;
            CutsceneManager.Instance.cutscenesBlockCursor = true;
            CursorScript.Instance.UnlockCursor();
        }
    }

    /// <summary>
    /// Skipped under NoSwipe when angles exist, because the press already handled the swipe. The
    /// first event after a press records the start point and clears swipeSucces.
    /// </summary>
    public virtual void AdventureItem_Drag(Vector3 position, BroadcastCollider broadcastCollider)
    {
        if (ViolettPlayerPrefs.NoSwipe && angleData.Count > 0)
            return;

        if (startDragging)
        {
            startDragging = false;
            startDragPosition = position;
            dragging = true;
            swipeSucces = false;
        }

        // Entries are tried in list order and the first one that matches ends the drag, so
        // overlapping ranges resolve to the earlier entry.
        if (dragging)
        {
            for (int i = 0; i < angleData.Count; i++)
            {
                if (
                        Mathf.Abs(Vector3.Distance(startDragPosition, position)) > angleData[i].length
                   )
                {
                    float angle;
                    // The drag vector is taken in local space, so the angles turn with the object.
                    Vector3 v = transform.InverseTransformPoint(position) - transform.InverseTransformPoint(startDragPosition);

                    v = new Vector3(
                            v.x * vForward.x,
                            v.y * vForward.y,
                            v.z * vForward.z
                            );

                    // Vector3.Angle gives only 0 to 180, and mirroring when x is negative gives a
                    // full circle. With vUp (0,1,0), v = (1,0,0) gives 90 and v = (-1,0,0) gives
                    // 270, so the range 80 to 100 matches only the first.
                    if (v.x < 0.0f)
                        angle = 360.0f - Vector3.Angle(vUp, v);
                    else
                        angle = Vector3.Angle(vUp, v);

                    if (
                            angle > Mathf.Min(angleData[i].minAngle, angleData[i].maxAngle) &&
                            angle < Mathf.Max(angleData[i].minAngle, angleData[i].maxAngle)
                       )
                    {
                        AdventureManager.Instance.SetVariable(angleData[i].variable, angleData[i].varValue);
                        swipeSucces = true;
                        OnSwipeSuccess(angleData[i].variable, broadcastCollider);
                        dragging = false;
                        break;
                    }
                }
            }
        }

        // Always called, even after a match has ended the drag.
        _OnDrag(position, broadcastCollider);
    }

    /// <summary>
    /// Hook for subclasses that runs on every drag event; it does nothing here.
    /// </summary>
    public virtual void _OnDrag(Vector3 position, BroadcastCollider broadcastCollider)
    {
    }

    public override void Read(GameBinaryReader reader)
    {
        base.Read(reader);
    }

    public override void Write(GameBinaryWriter writer)
    {
        base.Write(writer);
    }


    /// <summary>
    /// Removes both handlers from every collider; removing a DragInput handler that was never added
    /// has no effect.
    /// </summary>
    public override void OnUninitialize()
    {
        base.OnUninitialize();
        for (int i = 0; i < Colliders.Length; i++)
        {
            Colliders[i].Input -= AdventureItem_Input;
            Colliders[i].DragInput -= AdventureItem_Drag;
        }
    }

    /// <summary>
    /// Toggles the Graphics objects directly, whereas SetActive goes through AdventureScene.
    /// </summary>
    public void SetObjectActive(bool state)
    {
        for (int i = 0; i < Graphics.Length; i++) Graphics[i].SetActive(state);
    }

    /// <summary>
    /// Uses renderers under this transform rather than Graphics; GetComponentsInChildren skips
    /// inactive objects, so renderers that are inactive at the first call are never toggled.
    /// </summary>
    public void SetObjectVisible(bool state)
    {
        if (_renderers == null) _renderers = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < _renderers.Length; i++) _renderers[i].enabled = state;
    }

    public void SetObjectEnabled(bool state)
    {
        // Each BroadcastCollider needs a Collider component, otherwise this throws.
        for (int i = 0; i < Colliders.Length; i++) Colliders[i].GetComponent<Collider>().enabled = state;
    }

    public void SetLayer(int layer)
    {
        SetLayerNow(transform, layer);
    }

    /// <summary>
    /// Depth-first recursion over every descendant, including inactive ones.
    /// </summary>
    protected void SetLayerNow(Transform tr, int layer)
    {
        tr.gameObject.layer = layer;
        foreach (Transform child in tr) SetLayerNow(child, layer);
    }

    /// <summary>
    /// Moves Graphics[0], which may not be this object's own transform.
    /// </summary>
    public override void SetPosition(ref Vector3 pos, bool local = true)
    {
        if (local) GetMasterGameObject().transform.localPosition = pos;
        else GetMasterGameObject().transform.position = pos;
    }

    public override void SetRotation(ref Quaternion rot, bool local = true)
    {
        // rotOffset is multiplied on the right, so it acts in the object's frame after rot.
        if (local) GetMasterGameObject().transform.localRotation = rot * rotOffset;
        else GetMasterGameObject().transform.rotation = rot * rotOffset;
    }

    public Quaternion RotationOffset
    {
        get { return rotOffset; }
    }

    public override void SetActive(bool state, bool recursively)
    {
        for (int i = 0; i < Graphics.Length; i++)
            AdventureScene.Instance.SetObjectActive(Graphics[i], state, recursively);
    }

    public override void SetVisible(bool state, bool recursively)
    {
        for (int i = 0; i < Graphics.Length; i++)
            AdventureScene.Instance.SetObjectVisible(Graphics[i], state, recursively);
    }

    public override void SetRenderQueue(int renderQueue, bool recursively)
    {
        for (int i = 0; i < Graphics.Length; i++)
            AdventureScene.Instance.SetObjectRenderQueue(Graphics[i], renderQueue, recursively);
    }

    public override void SetColliderEnabled(bool state, bool recursively = true)
    {
        for (int i = 0; i < Colliders.Length; i++)
            AdventureScene.Instance.SetObjectCollider(Colliders[i].gameObject, state, recursively);
    }

    public override void SetScale(ref Vector3 scale, bool local = true)
    {
        // The local flag is ignored and the local scale is always set.
        GetMasterGameObject().transform.localScale = scale;
    }

    public override bool HasBroadcastCollider(BroadcastCollider bcoll)
    {
        // Reference match against the Colliders array.
        return Array.IndexOf<BroadcastCollider>(Colliders, bcoll) >= 0;
    }

    public override GameObject GetMasterGameObject()
    {
        // After Awake this is the item's own object when no graphics were assigned.
        return Graphics[0];
    }

    /// <summary>
    /// True when at least one collider passes the FindFirstActiveCollider test, the same check as
    /// IsColliderActive.
    /// </summary>
    public override bool IsItemActive()
    {
        return FindFirstActiveCollider() != null;
    }
}
