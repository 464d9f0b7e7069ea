/*
 * Models one shielding plant whose growth is driven manually: animationTime is advanced or reduced
 * in Update according to state, then written into the Rozwijanie clip and sampled in LateUpdate.
 * The player grows it through TogglePlantGrowth, which spends flora power and registers it with
 * FinalScene as currentPlant. Growth continues until the player stops, a cast cancels it, or the
 * clip ends. A boss fireball hit switches it to Withering toward the next lower threshold, and the
 * box collider is resized as the plant grows or shrinks.
 */
using UnityEngine;

public class FinalShieldingPlant : MonoBehaviour {

  public int currentLevel;
  public int nextLevel;
  [System.NonSerialized]
  public int index;

  public State state;

  Animation anim;
  AnimationState animState;
  float animationTime;
  float animationLength;
  BoxCollider boxCollider;
  FinalScene scene;

  /// <summary>
  /// Given as fractions of the clip and converted to seconds in place by Awake. For a 2 second clip
  /// this becomes {0, 0.7, 1.0, 2.0}.
  /// </summary>
  public float[] levelsAnimationTimes = new float[4] { 0, 0.35f, 0.50f, 1f };

  public static readonly string ROZWIJANIE = "Rozwijanie";

  public enum State {
    Idle = 0,
    Growing,
    Withering,
    UserGrowing
  }

  public GameObject hitExplotion;
  float normalizedTime;
  float targetNormalizedTime;
  float plantSpeed = 1.5f;

  /// <summary>
  /// ClampForever keeps the final pose when animationTime is sampled at or past the clip length.
  /// </summary>
  void Awake() {
    boxCollider = GetComponent<BoxCollider>();
    anim = GetComponent<Animation>();
    animState = anim[ROZWIJANIE];
    animationLength = animState.length;
    animState.wrapMode = WrapMode.ClampForever;
    for (int i = 0; i < levelsAnimationTimes.Length; ++i) {
      levelsAnimationTimes[i] *= animState.length;
    }
  }

  public void OnInitialize(FinalScene scene, int index) {
    this.scene = scene;
    this.index = index;
    anim.Play(animState.name);
    SetPlantLevel(0);
  }

  public void CancelGrowth() {
    if (state == State.UserGrowing) {
      StopPlantGrowth();
    }
  }

  public bool TogglePlantGrowth() {
    if (state == State.UserGrowing) {
      StopPlantGrowth();
      return true;
    }
    return RequestPlantGrowth();
  }

  /// <summary>
  /// A plant whose animationTime has reached the clip length can never be regrown. On success,
  /// flora power drops by floraWeight and the scene records that flora was used.
  /// </summary>
  public bool RequestPlantGrowth() {
    if (scene.CanGrowPlant(this) && 
        animationTime < animationLength &&
        state == State.Idle) {
      scene.IncPower(FinalScene.powerFlora, -scene.floraWeight);
      scene.UseFlora = true;
      scene.StartGrowPlant(this);
      state = State.UserGrowing;
      animState.enabled = true;
      return true;
    }
    return false;
  }

  /// <summary>
  /// From UserGrowing it tells the scene and pauses the animation state. From Withering it only
  /// returns to Idle.
  /// </summary>
  public void StopPlantGrowth() {
    if (state == State.UserGrowing) {
      scene.EndGrowPlant(this);
      state = State.Idle;
      animState.enabled = false;
    }
    else if (state == State.Withering) {
      state = State.Idle;
    }
  }

  /// <summary>
  /// Out-of-range levels are clamped, so 7 becomes 3 and -1 becomes 0.
  /// </summary>
  public void SetPlantLevel(int level) {
    currentLevel = Mathf.Clamp(level, 0, levelsAnimationTimes.Length - 1);
    nextLevel = currentLevel;
    animationTime = levelsAnimationTimes[currentLevel];
    anim.Sample();
    state = State.Idle;
  }

  public bool IsShieldingViolett() {
    return currentLevel > 0;
  }

  /// <summary>
  /// nextLevel stays within 0..3. Growing then moves animationTime up to that level's time in
  /// Update.
  /// </summary>
  public bool Grow() {
    if (nextLevel >= levelsAnimationTimes.Length - 1)
      return false;

    nextLevel++;
    state = State.Growing;
    return true;
  }

  public bool Wither() {
    if (nextLevel <= 0)
      return false;

    nextLevel--;
    state = State.Withering;
    return true;
  }

  /// <summary>
  /// Height is 70 times the curve value, with the centre at half height so the box grows upward
  /// from the pivot. A curve value of 0.5 gives height 35 and centre y 17.5.
  /// </summary>
  private void AdjustCollider(float normTime) {
    if (normTime > 0f && normTime <= 1f) {
      if (!boxCollider.enabled) {
        boxCollider.enabled = true;
        GetComponent<Rigidbody>().isKinematic = false;
      }
      float height = 140f * scene.plantColliderSizeCurve.Evaluate(normTime) * 0.5f;
      Vector3 col = boxCollider.center;
      col.y = height * 0.5f;
      boxCollider.center = col;
      col = boxCollider.size;
      col.y = height;
      boxCollider.size = col;
    }
    else if (normTime < 1f) {
      if (boxCollider.enabled) {
        boxCollider.enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
      }
    }
  }

  void Update() {
    switch (state) {
      case State.Growing:
        animationTime += Time.deltaTime;
        if (animationTime >= levelsAnimationTimes[nextLevel]) {
          animationTime = levelsAnimationTimes[nextLevel];
          currentLevel = nextLevel;
          state = State.Idle;
        }
        break;
      case State.Withering:
        normalizedTime = Mathf.Clamp01(animationTime / animationLength);
        // Reaching the target snaps the reported time to it, updates the heroine and collider at
        // that value, then stops.
        bool stopGrowth = normalizedTime <= targetNormalizedTime || normalizedTime < 0.01f || animationTime < 0.01f;
        if (stopGrowth) {
          normalizedTime = targetNormalizedTime;
        }
        animationTime -= Time.deltaTime * plantSpeed * scene.plantGrowthCurve.Evaluate(normalizedTime);
        scene.violettCtrl.UpdateGrowth(normalizedTime);
        AdjustCollider(normalizedTime);
        if (stopGrowth) {
          StopPlantGrowth();
        }
        break;
      case State.UserGrowing:
        normalizedTime = Mathf.Clamp01(animationTime / animationLength);
        animationTime += Time.deltaTime * plantSpeed * scene.plantGrowthCurve.Evaluate(normalizedTime);
        scene.violettCtrl.UpdateGrowth(normalizedTime);
        AdjustCollider(normalizedTime);
        // Growth speed is scaled by plantGrowthCurve at the current normalized time. It stops once
        // animationTime passes the clip end.
        if (animationTime > animationLength) {
          StopPlantGrowth();
        }
        break;
    }
  }

  /// <summary>
  /// Sampled every frame so the pose follows animationTime rather than the Animation component's
  /// own playback.
  /// </summary>
  void LateUpdate() {
    animState.time = animationTime;
    anim.Sample();
  }

  /// <summary>
  /// The explosion is sized 0.2 times power and placed at the contact point.
  /// </summary>
  protected void OnPlantHit(FinalSpidernessFireball fireball, Vector3 position, float power) {
    GameObject go = Instantiate(hitExplotion.gameObject, Vector3.zero, hitExplotion.transform.rotation) as GameObject;
    go.SetActive(true);
    go.GetComponent<HitExplosion>().Show(position, 0.2f * power, transform.position.z);

    // A hit during withering lowers the existing target again. Two quick hits from above 0.5 give
    // targets 0.498 and then 0.398.
    if (state == State.Withering) {
      targetNormalizedTime = GetLowerLevelAnimationTime(targetNormalizedTime);
    }
    else {
      normalizedTime = Mathf.Clamp01(animationTime / animationLength);
      targetNormalizedTime = GetLowerLevelAnimationTime(normalizedTime);
      state = State.Withering;
    }
    animState.enabled = true;
  }

  /// <summary>
  /// Maps a normalized time to the next threshold below it: 0.7 gives 0.498, 0.45 gives 0.398, and
  /// 0.3 gives 0.
  /// </summary>
  float GetLowerLevelAnimationTime(float t) {
    if (t > 0.5f)
      return 0.498f;
    else if (t > 0.4f)
      return 0.398f;

    return 0f;
  }

  void OnCollisionEnter(Collision collision) {
    if (collision.gameObject.CompareTag("SpidernessFireball")) {
      // Player growth is cancelled, which also notifies the scene, before the plant is switched
      // into withering.
      CancelGrowth();
      FinalSpidernessFireball fireball = collision.gameObject.GetComponent<FinalSpidernessFireball>();
      fireball.OnPlantHit(this);
      OnPlantHit(fireball, collision.contacts[0].point, 1.2f);
    }
  }
}
