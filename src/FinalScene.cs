/*
 * Runs the final battle: it wires the heroine and boss controllers and the plants to the scene,
 * turns mouse drags and gamepad buttons into ViolettInputCommand values for violettCtrl, and
 * watches the power meters for defeat. Drag and charge state (deltaPos, elapsed, charging) is
 * shared by the mouse handlers, UpdateGamePad and the ThrowDirection and ThrowMagnitude properties
 * that the fireball code reads. Plants call back through CanGrowPlant, StartGrowPlant and
 * EndGrowPlant, and currentPlant records which one is growing so a cast can cancel it. Defeat is
 * detected in Update and handled by CheckDead, which reloads the last save; victory runs
 * FinalCutscene, which walks the heroine out and switches to the outro movie.
 */
using System;
using UnityEngine;
using System.Collections;


public class FinalScene : AdventureScene {

  /// <summary>
  /// static new hides the base class members of the same names. Casting and vitality both point at
  /// Air, so spending the cast power also lowers the meter that Update checks for defeat.
  /// </summary>
  public static new AdventureManager.PowerType powerCast = AdventureManager.PowerType.Air;
  public static new AdventureManager.PowerType powerShield = AdventureManager.PowerType.Water;
  public static new AdventureManager.PowerType powerVitality = AdventureManager.PowerType.Air;
  public static AdventureManager.PowerType powerFlora;
  public static readonly string KEY_START_AIR = "_STARTAIR";
  public static readonly string KEY_START_WATER = "_STARTWATER";
  public static readonly string KEY_START_FLORA = "_STARTFLORA";

  public FinalViolettController violettCtrl;
  public FinalSpidernessController spiderCtrl;
  public FinalShieldingPlant[] plants;

  /// <summary>
  /// Set only while a plant is being grown by the player. It is cleared again in EndGrowPlant.
  /// </summary>
  [NonSerialized]
  public FinalShieldingPlant currentPlant;

  public AnimationCurve plantGrowthCurve;
  public AnimationCurve violettBallCurve;
  public AnimationCurve plantColliderSizeCurve;
  public BroadcastCollider clickInterceptor;
  public Camera mainCam;

  /// <summary>
  /// Because these tuning values are NonSerialized, the inspector never stores them. The
  /// initializers, plus the reset in Awake outside developer mode, are their only sources.
  /// </summary>
  [NonSerialized]
  public int castWeight = 5;
  [NonSerialized]
  public int shieldWeight = 4;
  [NonSerialized]
  public int floraWeight = 3;
  [NonSerialized]
  public int violettHitWeight = 5;
  [NonSerialized]
  public int spidernessHitWeight = 30;
  [NonSerialized]
  public int spidernessHP = 100;
  [NonSerialized]
  public int shieldInterval = 8;
  [NonSerialized]
  public float spidernessAccuracy = 1.2f;
  [NonSerialized]
  public float spidernessShieldInterval = 3.3f;
  [NonSerialized]
  public float additionalChargeTime = 2f;

  public FinalViolettFireball fireball;
  public GameObject violettFireballHit;
  public GameObject[] skandaliczneParticle;

  public AudioClip[] audioClips;
  public AudioSource audioSrc;

  private FinalViolettFireball currentFireball;
  protected bool controllerEnabled;
  private float runspeed = 0.6f;

  /// <summary>
  /// Weights are reset before base.Awake runs. The scene then lowers global gravity and hides every
  /// skandaliczneParticle object.
  /// </summary>
  public override void Awake() {
    if (AdventureManager.IsDeveloper) {
    }
    else {
      castWeight = 5;
      shieldWeight = 4;
      floraWeight = 3;
      violettHitWeight = 5;
      spidernessHitWeight = 30;
      shieldInterval = 8;
      spidernessHP = 100;
      spidernessAccuracy = 1.2f;
    }
    base.Awake();
    // Physics.gravity is global, so the lowered value stays in effect after this scene until
    // something sets it again. In this code only OnApplicationQuit puts back the standard -9.81.
    Physics.gravity = new Vector3(0f, -0.81f, 0f);
    for (int i = 0; i < skandaliczneParticle.Length; ++i) {
      skandaliczneParticle[i].SetActive(false);
    }
  }

  void OnApplicationQuit() {
    Physics.gravity = new Vector3(0f, -9.81f, 0f);
  }

  /// <summary>
  /// The clip volume is the product of the two sound settings. For example, SfxVolume 0.5 with
  /// MasterVolume 0.8 plays at 0.4. An enum value past the end of audioClips throws.
  /// </summary>
  public void PlaySfx(FinalSceneSFX sfx) {
    audioSrc.PlayOneShot(audioClips[(int)sfx], SoundSystem.Instance.SfxVolume * SoundSystem.Instance.MasterVolume);
  }

  public void PlayRandomSfx(FinalSceneSFX start, FinalSceneSFX end) {
    // The integer Random.Range excludes its upper bound, hence the +1. Values 2 to 3 call
    // Range(2, 4) and yield 2 or 3.
    int idx = UnityEngine.Random.Range((int)start, (int)end + 1);
    PlaySfx((FinalSceneSFX)idx);
  }

  /// <summary>
  /// The battle never autosaves or saves. On defeat, CheckDead reloads the last save slot instead.
  /// </summary>
  public override bool AllowEnterSceneAutoSave {
    get {
      return false;
    }
  }

  public override bool CanSaveGame {
    get {
      return false;
    }
  }

  /// <summary>
  /// Controllers and plants get the scene reference first, and each plant gets its array index,
  /// which CanGrowPlant matches against the heroine's level. Both controllers and the click
  /// interceptor start disabled, with the cursor locked to Busy, until ShowStartupHint turns them
  /// back on.
  /// </summary>
  public override void OnInitialize() {
    AllowSaveGame = false;
    violettFireballHit.SetActive( false );
    violettCtrl.OnInitialize(this);
    spiderCtrl.OnInitialize(this);
    for (int i = 0; i < plants.Length; ++i)
      plants[i].OnInitialize(this, i);
    base.OnInitialize();
    clickInterceptor.Input += clickInterceptor_Input;
    clickInterceptor.DragInput += clickInterceptor_DragInput;
    spiderCtrl.enabled = false;
    violettCtrl.enabled = false;
    clickInterceptor.gameObject.SetActive(false);
    CursorScript.Instance.LockCursor(AdventureItemHintIcon.Busy);
    // Mouse input and the controllers resume after 2 seconds. SetFinalGUIDelayed shows the meters
    // after 3.
    StartCoroutine("ShowStartupHint");
    StartCoroutine(SetFinalGUIDelayed());

    Platform.InputManagerScript.InputChanged += InputManagerScript_InputChanged;
    // Applies the current input mode at once instead of waiting for the first change event.
    InputManagerScript_InputChanged(InputManager.mode);
  }

  private IEnumerator SetFinalGUIDelayed() {
    yield return new WaitForSeconds(3);
    SetFinalGUI();
  }

  /// <summary>
  /// Ignored while the pause menu is open. Mouse mode restores the saved cursor mode and the
  /// playing cameras for TraceCollider. Gamepad mode saves the cursor mode, hides the cursor and
  /// gives TraceCollider null camera data so pointer tracing stops.
  /// </summary>
  void InputManagerScript_InputChanged(InputMode mode) {
    if (gameUI.pause.IsPaused)
      return;

    if (mode == InputMode.MouseAndKeyboard) {
      CursorScript.Instance.mode = saveCursorMode;
      CursorScript.Instance.SetVisible(AdventureItemHintIcon.Arrow, true);
      TraceCollider.Instance.cameras = playingCameraData;
    }
    else {
      // If the first call is MouseAndKeyboard, saveCursorMode still holds its default enum value
      // when it is restored.
      saveCursorMode = CursorScript.Instance.mode;
      CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
      CursorScript.Instance.mode = CursorScript.CursorMode.Hidden;
      CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
      TraceCollider.Instance.cameras = TraceCollider.NullCameraData;
    }
  }

  /// <summary>
  /// Run by name from OnInitialize. It re-enables both controllers and the click interceptor, then
  /// shows the final hint. Gamepad control waits separately for OnHintEnded.
  /// </summary>
  IEnumerator ShowStartupHint() {
    yield return new WaitForSeconds(2f);
    gameUI.hints.visible = true;
    spiderCtrl.enabled = true;
    violettCtrl.enabled = true;
    clickInterceptor.gameObject.SetActive(true);
    CursorScript.Instance.UpdateCursor(AdventureItemHintIcon.Arrow);
    CursorScript.Instance.LockCursor(AdventureItemHintIcon.Arrow);
    gameUI.hints.ShowFinalHint();
  }

  void SetFinalGUI() {
    gameUI.amulet.visible = true;
    gameUI.amulet.lerpSpeed = 3f;
    SetPowerVisible(AdventureManager.PowerType.Air, 2);
    SetPowerVisible(AdventureManager.PowerType.Flora, 2);
    SetPowerVisible(AdventureManager.PowerType.Water, 2);
    // Each meter is raised to a floor of 10 but never lowered. Air at 4 becomes 10, while Air at
    // 30 stays 30.
    if (GetPower(AdventureManager.PowerType.Air) < 10)
      SetupPower(AdventureManager.PowerType.Air, 10, true);
    if (GetPower(AdventureManager.PowerType.Flora) < 10)
      SetupPower(AdventureManager.PowerType.Flora, 10, true);
    if (GetPower(AdventureManager.PowerType.Water) < 10)
      SetupPower(AdventureManager.PowerType.Water, 10, true);
    gameUI.FinalRoundGui();
  }

  /// <summary>
  /// Normalized aim from the last drag or gamepad stick. A zero deltaPos, such as a neutral stick
  /// at release, gives a zero vector.
  /// </summary>
  public Vector3 ThrowDirection { 
    get { 
      return deltaPos.normalized;
    }
  }

  /// <summary>
  /// Seconds the charge was held. The mouse measures it from drag start to release; the gamepad
  /// resets it on submit press and adds Time.deltaTime each frame.
  /// </summary>
  public float ThrowMagnitude {
    get {
      return elapsed * 1f;
    }
  }

  /// <summary>
  /// Reference direction for classifying drags. A drag within 45 degrees of left (dot above 0.707)
  /// toggles the shield, and one within 60 degrees of right (dot below -0.5) begins a charge.
  /// </summary>
  private Vector3 dirCheck = Vector3.left;

  public void SendCommand(ViolettInputCommand cmd) {
    violettCtrl.SendCommand(cmd);
  }

  private CursorScript.CursorMode saveCursorMode;

  /// <summary>
  /// Compared against sqrMagnitude, so the distance threshold is about 0.316 units rather than 0.1.
  /// </summary>
  const float MIN_DRAG_MAGNITUDE = 0.1f;
  /// <summary>
  /// A drag that has not moved past the threshold within this many seconds starts charging instead
  /// of being read as a swipe.
  /// </summary>
  const float CHARGE_DELAY_TIME = 0.3f;
  bool startDragging;
  bool dragging;
  bool charging;
  Vector3 startPos;
  Vector3 currentPos;
  Vector3 deltaPos;
  float magnitude;
  float startTime;
  float curTime;
  float elapsed;

  /// <summary>
  /// InputBegan only arms startDragging; the start position and time are taken on the first
  /// DragInput. On release, a charged gesture fires and an uncharged one is a tap that toggles
  /// plant growth. If a swipe already sent a shield or walk command, dragging is false and the
  /// release does nothing.
  /// </summary>
  void clickInterceptor_Input (InputPhase inputPhase, BroadcastCollider broadcastCollider) {
    if (Platform.InputManagerScript.UseGamePad)
      return;

    switch (inputPhase) {
      case InputPhase.InputBegan:
        startDragging = true;
        charging = false;
        elapsed = 0f;
        magnitude = 0f;
        break;
      case InputPhase.InputEnded:
        if (dragging) {
          curTime = Time.time;
          elapsed = curTime - startTime;
          if (charging) {
            charging = false;
            // Holding still until charging began leaves deltaPos near zero, so the throw defaults
            // to left. For example, a 0.5 second press without movement fires leftward.
            if (magnitude < MIN_DRAG_MAGNITUDE) {
              Debug.Log("magnitude: " + magnitude);
              deltaPos = Vector3.left;
            }
            SendCommand(ViolettInputCommand.Fire);
          }
          else {
            SendCommand(ViolettInputCommand.TogglePlantGrowth);
          }
          dragging = false;
        }
        break;
    }
  }

  /// <summary>
  /// Classifies the gesture only while not charging. After charging starts, later drag events just
  /// keep updating deltaPos and elapsed, which sets the aim and strength read at release.
  /// </summary>
  void clickInterceptor_DragInput (Vector3 position, BroadcastCollider broadcastCollider) {
    if (Platform.InputManagerScript.UseGamePad)
      return;

    if (startDragging) {
      startDragging = false;
      startPos = position;
      startTime = Time.time;
      dragging = true;
    }
    if (dragging) {
      currentPos = position;
      deltaPos = currentPos - startPos;
      magnitude = deltaPos.sqrMagnitude;
      curTime = Time.time;
      elapsed = curTime - startTime;
      if (!charging) {
        // Example: a drag from (0,0) to (-1,0.2) within 0.1 seconds has sqrMagnitude 1.04 and a
        // dot of about 0.98 with left, so it toggles the shield and ends the gesture.
        if (elapsed < CHARGE_DELAY_TIME && magnitude > MIN_DRAG_MAGNITUDE) {
          float dot = Vector3.Dot((position - startPos).normalized, dirCheck);
          if (dot > 0.707f) {
            SendCommand(ViolettInputCommand.ToggleShield);
            dragging = false;
          }
          else if (dot < -0.5) {
            charging = true;
            SendCommand(ViolettInputCommand.BeginCharge);
          }
          else {
            if (currentPos.y > startPos.y) {
              SendCommand(ViolettInputCommand.WalkUp);
              dragging = false;
            }
            else {
              SendCommand(ViolettInputCommand.WalkDown);
              dragging = false;
            }
          }
        }
        else if (elapsed >= CHARGE_DELAY_TIME) {
          charging = true;
          SendCommand(ViolettInputCommand.BeginCharge);
        }
      }
    }
  }

  #region Broadcast input
  /// <summary>
  /// Runs only after EnableCtrl has set controllerEnabled, in gamepad mode, while not paused.
  /// Update also stops calling it once defeat is detected.
  /// </summary>
  protected void UpdateGamePad() {
    if (!InputManager.AllowGamePad || !controllerEnabled || Platform.InputManagerScript.UseMouseAndKeyboard || AdventureScene.Instance.gameUI.pause.IsPaused)
      return;
    elapsed += Time.deltaTime;
    Vector2 mov = Platform.InputManagerScript.movement;
    // Walks only when the stick's y outweighs its x. For example, (0.3, 0.8) walks up, while (0.9,
    // 0.5) does nothing. No walking happens during a charge.
    if (mov.x != 0f || mov.y != 0f) {
      if (!charging) {
        if (mov.y > 0f && Mathf.Abs(mov.y) > Mathf.Abs(mov.x))
          SendCommand(ViolettInputCommand.WalkUp);
        else if (mov.y < 0f && Mathf.Abs(mov.y) > Mathf.Abs(mov.x))
          SendCommand(ViolettInputCommand.WalkDown);
      }
    }
    if (!charging) {
      // Press begins the charge and restarts elapsed. The inventory and fire3 buttons toggle plant
      // growth and the shield, but only while not charging.
      if (Platform.InputManagerScript.submitPress) {
        elapsed = 0f;
        charging = true;
        SendCommand(ViolettInputCommand.BeginCharge);
      }
      if (Platform.InputManagerScript.inventory) {
        SendCommand(ViolettInputCommand.TogglePlantGrowth);
      }
      if (Platform.InputManagerScript.fire3) {
        SendCommand(ViolettInputCommand.ToggleShield);
      }
    }
    else {
      // Releasing submit fires, using the current stick as deltaPos.
      if (Platform.InputManagerScript.submitUp) {
        charging = false;
        deltaPos = mov; // Just for right/left cast direction
        SendCommand(ViolettInputCommand.Fire);
      }
    }
  }
  #endregion
  #region Utility
  protected Vector2 rightV2 = new Vector2(1f, 0f);
  public Vector3 fireVector = new Vector3(0.5f, 1f, 0f);

  /// <summary>
  /// Aims from the heroine toward one of the boss's four points, chosen by her level plus an
  /// offset. This needs spiderCtrl.points to have at least four entries.
  /// </summary>
  protected Vector2 GetSpidernessTargetDir(int level) {
    Vector3 myPos = violettCtrl.transform.position;
    myPos.z = 0;
    int targetIndex = violettCtrl.currentLevel + level;
    Vector3 getPosition = spiderCtrl.points[0].position;
    // Indices outside 0..3 use an end point shifted 0.5 in y per step. Example: level -2 at
    // currentLevel 1 gives index -1, so the target is points[0] lowered by 1.0. Level 5 at
    // currentLevel 0 gives points[3] raised by 0.5.
    if (targetIndex >= 0 && targetIndex < 4) {
      getPosition = spiderCtrl.points[targetIndex].position;
    }
    else if (level < 0) {
      getPosition = spiderCtrl.points[0].position;
      getPosition.y += 0.5f * level;
    }
    else {
      getPosition = spiderCtrl.points[3].position;
      getPosition.y += 0.5f * (level - 4);
    }
    // Both z values are zeroed, so the direction lies in the xy plane.
    getPosition.z = 0;

    Vector3 dir = (getPosition - myPos).normalized;
    Debug.Log("DIR " + dir);
    return dir;
  }

  /// <summary>
  /// IMGUI helper, so it must be called during OnGUI. When the edited text differs and parses, the
  /// new value is written to field. Otherwise it returns false and field is unchanged.
  /// </summary>
  public bool IntField(string label, ref int field) {
    string str1 = field.ToString();
    GUILayout.BeginHorizontal(new GUILayoutOption[0]);
    GUILayout.Label(label, new GUILayoutOption[0]);
    string str2 = GUILayout.TextField(str1, GUILayout.Width(200f));
    GUILayout.EndHorizontal();
    if (str1 != str2) {
      int result = 0;
      if (int.TryParse(str2, out result)) {
        field = result;
        return this.transform != null;
      }
    }
    return false;
  }

  public bool FloatField(string label, ref float field) {
    // Formatted as 00.00, so 1.2 shows as 01.20. Any edit that still parses replaces field.
    string str1 = field.ToString("00.00");
    GUILayout.BeginHorizontal(new GUILayoutOption[0]);
    GUILayout.Label(label, new GUILayoutOption[0]);
    string str2 = GUILayout.TextField(str1, GUILayout.Width(200f));
    GUILayout.EndHorizontal();
    if (str1 != str2) {
      float result = 0f;
      if (float.TryParse(str2, out result)) {
        field = result;
        return this.transform != null;
      }
    }
    return false;
  }

  bool guiEnabled;

  /// <summary>
  /// Freezes game time while the developer GUI is shown and restores normal speed when it is
  /// hidden.
  /// </summary>
  void ToggleGUI() {
    guiEnabled = !guiEnabled;
    Time.timeScale = guiEnabled ? 0 : 1;
  }

  /// <summary>
  /// Puts one "flet" in inventory slots 6 to 19, shows all three meters and sets gameUI.instant.
  /// </summary>
  void SetUI() {
    for (int i = 6; i < 20; ++i) {
      InventorySet(i, "flet", 1);
    }
    SetPowerVisible(AdventureManager.PowerType.Air, 2);
    SetPowerVisible(AdventureManager.PowerType.Water, 2);
    SetPowerVisible(AdventureManager.PowerType.Flora, 2);
    gameUI.instant = true;
  }
  #endregion

  /// <summary>
  /// Latched once defeat is detected. It keeps CheckDead from starting twice and stops gamepad
  /// input.
  /// </summary>
  bool deadInvoked;

  public override void Update() {
    if (!deadInvoked) {
      UpdateGamePad();
    }

    if (AdventureManager.IsDeveloper) {
      if (Input.touchCount >= 3 || Input.GetKeyDown(KeyCode.CapsLock)) {
        SetupPower(AdventureManager.PowerType.Air, 71, true);
        SetupPower(AdventureManager.PowerType.Flora, 71, true);
        SetupPower(AdventureManager.PowerType.Water, 71, true);
      }
      if (Input.GetKeyDown(KeyCode.Tab)) {
        ToggleGUI();
      }
    }

    // Defeat requires vitality at or below zero and at most one heroine fireball in existence.
    // Developer mode can refill all meters to 71 with three touches or CapsLock, and Tab toggles
    // the debug GUI.
    if (!deadInvoked && 
        GetPower(powerVitality) <= 0 &&
        FinalViolettFireball.TOTAL_COUNT <= 1) {
      deadInvoked = true;
      StartCoroutine("CheckDead");
    }
    base.Update();
  }

  /// <summary>
  /// Waits 2 seconds so a boss already dying wins over the defeat. deadInvoked stays true either
  /// way, so this check never runs again.
  /// </summary>
  IEnumerator CheckDead() {
    yield return new WaitForSeconds(2f);
    if (spiderCtrl.CurrentState == FinalSpidernessController.State.Dead ||
        spiderCtrl.CurrentState == FinalSpidernessController.State.Dying)
      yield break;

    violettCtrl.state = FinalViolettController.State.OutOfPower;
    DisableController();
    gameUI.amulet.Sky.OutOfPower();
    yield return new WaitForSeconds(5f);
    Debug.Log("SETLOC");
    // Waits 5 seconds after disabling input and showing the out-of-power sky, then reloads the
    // last save slot.
    LoadGame(ViolettPlayerPrefs.LastSaveGameSlot);
  }



  /// <summary>
  /// A plant can grow only when its index equals the heroine's current level, her controller allows
  /// growing, and flora power is above zero.
  /// </summary>
  public bool CanGrowPlant(FinalShieldingPlant plant) {
    return violettCtrl.currentLevel == plant.index &&
           violettCtrl.CanGrowPlant() &&
           GetPower(powerFlora) > 0;
  }

  public void StartGrowPlant(FinalShieldingPlant plant) {
    currentPlant = plant;
    violettCtrl.StartGrowPlant();
  }

  public void EndGrowPlant(FinalShieldingPlant plant) {
    violettCtrl.EndGrowPlant();
    currentPlant = null;
  }

  /// <summary>
  /// This has a side effect: while a plant is growing, casting cancels that growth and is allowed.
  /// Through StopPlantGrowth and EndGrowPlant, that cancellation clears currentPlant. With no cast
  /// power it returns false and the plant is left alone.
  /// </summary>
  public bool CanCastBall() {
    if (GetPower(powerCast) <= 0)
      return false;

    if (violettCtrl.state == FinalViolettController.State.Idle) {
      return true;
    }
    else if (violettCtrl.state == FinalViolettController.State.GrowPlant) {
      if (currentPlant != null) {
        currentPlant.CancelGrowth();
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Clones the fireball template for every cast and activates the clone, so the template's own
  /// active state does not matter. currentFireball keeps only the latest clone.
  /// </summary>
  public FinalViolettFireball GetFireball() {
    currentFireball = Instantiate(fireball.gameObject).GetComponent<FinalViolettFireball>();
    currentFireball.gameObject.SetActive(true);
    return currentFireball;
  }

  public void EndCast(FinalViolettFireball fireball) {
  }

  /// <summary>
  /// Each hit effect is an activated clone that is destroyed after 1 second.
  /// </summary>
  public void InstantiateViolettHit(Vector3 pos) {
    GameObject go = Instantiate(violettFireballHit, pos, Quaternion.identity) as GameObject;
    go.SetActive(true);
    Destroy(go, 1f);
  }

  public override void EnableInput() {
    base.EnableInput();
  }

  /// <summary>
  /// Stops both input paths: the gamepad through controllerEnabled, and the mouse by deactivating
  /// the interceptor that raises its events.
  /// </summary>
  public void DisableController() {
    controllerEnabled = false;
    clickInterceptor.gameObject.SetActive(false);
  }

  public Transform CamFollow;
  public Transform[] WalkPoints;
  public GameObject medialionExplosion;

  /// <summary>
  /// Set by the first player-started plant growth. It is read once by FinalCutscene.
  /// </summary>
  [NonSerialized]
  public bool UseFlora;

  public void StartFinalCutscene() {
    StartCoroutine("FinalCutscene");
  }

  public Transform finalCutsceneTarget;

  public void ZoomAtPajeczyca() {
    adventureCamera.LookAt(finalCutsceneTarget, 1f, 0.2f, false);
  }

  /// <summary>
  /// Achievements are awarded for never using flora, for taking no unique hints, and for taking 10
  /// or fewer, so zero hints earns both hint awards. The controller is disabled so this coroutine
  /// alone drives the heroine's animations and position.
  /// </summary>
  IEnumerator FinalCutscene() {
    ZoomAtPajeczyca();
    if (!UseFlora) {
      SetAchievement(string.Empty, 9);
    }
    if (gameUI.hints.uniqeHintsTaken == 0) {
      SetAchievement(string.Empty, 23);
    }
    if (gameUI.hints.uniqeHintsTaken <= 10) {
      SetAchievement(string.Empty, 22);
    }
    violettCtrl.enabled = false;
    yield return null;
    // Below level 3, she plays the walk-in clip and is then placed at levels[3] before walking
    // out.
    if (violettCtrl.currentLevel < 3) {
      violettCtrl.GetComponent<Animation>().Rewind(FinalViolettController.WALK_IN);
      violettCtrl.GetComponent<Animation>().Stop(FinalViolettController.IDLE1);
      violettCtrl.GetComponent<Animation>().Stop(FinalViolettController.IDLE2);
      violettCtrl.GetComponent<Animation>().CrossFade(FinalViolettController.WALK_IN, 0f, PlayMode.StopAll);
      while (violettCtrl.GetComponent<Animation>()[FinalViolettController.WALK_IN].enabled) {
        yield return null;
      }
      violettCtrl.transform.position = violettCtrl.levels[3].transform.position;
      violettCtrl.GetComponent<Animation>().Rewind(FinalViolettController.WALK_OUT);
      violettCtrl.GetComponent<Animation>().CrossFade(FinalViolettController.WALK_OUT, 0f, PlayMode.StopAll);
      violettCtrl.GetComponent<Animation>().CrossFadeQueued(FinalViolettController.IDLE1);
      while (violettCtrl.GetComponent<Animation>()[FinalViolettController.WALK_OUT].enabled) {
        yield return null;
      }
    }
    violettCtrl.GetComponent<Animation>()[FinalViolettController.WALK].wrapMode = WrapMode.Loop;
    violettCtrl.GetComponent<Animation>().Play(FinalViolettController.WALK);

    // Walks through WalkPoints at runspeed (0.6 units per second), turning smoothly, with
    // CamFollow placed on her each frame.
    int currentPoint = 0;
    while (true) {
      float d1 = Vector3.Distance(violettCtrl.transform.position, WalkPoints[currentPoint].position);
      Vector3 dir = -(violettCtrl.transform.position - WalkPoints[currentPoint].position).normalized;

      violettCtrl.transform.position += dir * Time.deltaTime * runspeed;
      var rotziomek = Quaternion.LookRotation(dir, Vector3.up);
      violettCtrl.transform.rotation = Quaternion.Lerp(violettCtrl.transform.rotation, rotziomek, Time.deltaTime * 3.5f);
      CamFollow.position = violettCtrl.transform.position;
      float d2 = Vector3.Distance(violettCtrl.transform.position, WalkPoints[currentPoint].position);

      // Advances when a step overshoots the point (the distance grew) or lands within 0.01. For
      // example, at 60 fps a step is about 0.01 units, so a point 0.005 away is passed and the
      // distance increases.
      if (d2 > d1 || Mathf.Abs(d1) < 0.01f || Mathf.Abs(d2) < 0.01f) {
        Debug.Log("Next Point " + currentPoint);
        currentPoint++;
      }
      // After the last point, she is snapped exactly onto it.
      if (currentPoint >= WalkPoints.Length)
      {
        violettCtrl.transform.position = WalkPoints[currentPoint - 1].position;
        break;
      }
      yield return null;
    }
    violettCtrl.GetComponent<Animation>().Blend(FinalViolettController.WALK, 0f);
    violettCtrl.GetComponent<Animation>().CrossFade(FinalViolettController.IDLE2);
    violettCtrl.GetComponent<Animation>().CrossFadeQueued(FinalViolettController.IDLE1);
    yield return new WaitForSeconds(2f);
    violettCtrl.GetComponent<Animation>().Rewind(FinalViolettController.GROWTH);
    violettCtrl.GetComponent<Animation>().CrossFade(FinalViolettController.GROWTH);
    violettCtrl.SetSpellActive(true);
    // Waits until 60 percent of the GROWTH clip has played before the strong cast.
    while (violettCtrl.GetComponent<Animation>()[FinalViolettController.GROWTH].normalizedTime < 0.6f) {
      yield return null;
    }
    violettCtrl.GetComponent<Animation>().Rewind(FinalViolettController.STRONG_CAST);
    violettCtrl.GetComponent<Animation>().CrossFade(FinalViolettController.STRONG_CAST);
    while (violettCtrl.GetComponent<Animation>()[FinalViolettController.STRONG_CAST].normalizedTime < CHARGE_DELAY_TIME) {
      yield return null;
    }
    violettCtrl.SetSpellActive(false);
    Camera.main.GetComponent<Animation>().Play();
    // The explosion is centred on the scene object's own position. The outro follows 2.5 seconds
    // later.
    medialionExplosion.SetActive(true);
    medialionExplosion.GetComponent<HitExplosion>().Show(this.transform.position, 1.5f, this.transform.position.z);
    yield return new WaitForSeconds(2.5f);
    AdventureScene.Instance.SetMovieLocation(Location.Menu, "Outro");
    Debug.Log("---> Final battle END");
  }

  /// <summary>
  /// Only gamepad control waits for the hint to end, starting 0.5 seconds later by method name.
  /// Mouse input was already re-enabled in ShowStartupHint.
  /// </summary>
  public void OnHintEnded()
  {
    Invoke("EnableCtrl", 0.5f);
  }

  void EnableCtrl()
  {
    controllerEnabled = true;
  }
}
