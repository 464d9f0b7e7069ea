/*
 * Drives a character whose transform is moved by this component, not by its NavMeshAgent: the
 * agent plans paths, and OnAnimatorMove applies filtered root motion toward the agent's steering
 * target and snaps height onto the navmesh. The State field picks the per-frame work in Update,
 * and every branch ends by writing Mecanim parameters through UpdateAnimation. Walk requests come
 * from clicks, scripted paths and the gamepad probe in LateUpdate, and all of them go through
 * SetTarget. Update restores the upright rotation that LateUpdate cached before its surface-normal
 * tilt, so movement logic works upright while rendering is tilted. Initialize must run before
 * other calls, since it fetches the agent and animator and hashes the parameter names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
[RequireComponent(typeof(Animator))]
public class NPCController : MonoBehaviour
{
  /// <summary>
  /// Signatures for the events declared below; the int arguments carry path point indices or
  /// animation ids, and PathFound receives the navmesh area bits under the sampled target.
  /// </summary>
  public delegate void WalkFinishedEventHandler();
  public delegate void PointReachedEventHandler(int i);
  public delegate void AnimationFinishedEventHandler(int i);
  public delegate void AnimatorUpdateEventHandler();
  public delegate void GameObjectUpdateEventHandler();
  public delegate void LadderEnteredEventHandler();
  public delegate void LadderExitedEventHandler();
  public delegate void PathFoundEventHandler(LayerMask mask);
  public delegate void PathNotFoundEventHandler();
  public delegate void ItemPickedEventHandler();
  public delegate void UnblockCutsceneEventHandler();
  public delegate void OnAnimationEventHandler();

  private NavMeshAgent agent = null;
  private Animator animator = null;
  /// <summary>
  /// Optional; when it is missing, scale and normal copying and area reporting are skipped.
  /// </summary>
  private AdventureNPC adventureNPC = null;
  /// <summary>
  /// Added to the scale-derived stopping distance that UpdateWalkParametrs recomputes every frame.
  /// </summary>
  public float stoppingDistMod = 0f;

  /// <summary>
  /// Deffered is entered through DisableController and works as a lock: SetState refuses every
  /// other state until a forced change.
  /// </summary>
  public enum State
  {
    NavmeshWalk,
    PathWalk,
    Rotating,
    Ladder,
    Custom,
    Deffered,
    Idle,
  }
  public State state = State.Idle;

  /// <summary>
  /// Phases of a climb, advanced by UpdateLadderWalk: Rotate, Enter, Climb, then Exit, or Pick
  /// followed by Climb in the reverse direction.
  /// </summary>
  public enum LadderState
  {
    Rotate,
    Enter,
    Climb,
    Exit,
    Wait,
    Pick
  }

  /// <summary>
  /// Resets animator parameters only; state and path data are left as they are.
  /// </summary>
  public void SetBlankState()
  {
    UpdateAnimation(0f, 0f, (int)NPCAnimations.Idle, false, 0, 0);
  }

  /// <summary>
  /// When false, UpdateProperties stops copying scale and normal from AdventureNPC, so other code
  /// can set them.
  /// </summary>
  public bool ShouldUpdateProperties = true;


  /// <summary>
  /// Animator parameter hashes; they stay 0 until Initialize fills them.
  /// </summary>
  private int speedId = 0;
  private int turnId = 0;
  private int customAnimationId = 0;

  private int rotateToId = 0;

  private int ladderId = 0;
  private int ladderTypeId = 0;

  /// <summary>
  /// customAnimation is the value sent to the CustomAnimation parameter each frame in Custom state;
  /// currentlyPlaying keeps the requested id for AnimationFinished after customAnimation has been
  /// reset.
  /// </summary>
  private int customAnimation = (int)NPCAnimations.Idle;
  private int currentlyPlaying = (int)NPCAnimations.Idle;

  public NavMeshAgent Agent
  {
    get
    {
      return agent;
    }
  }

  public Animator Animator
  { 
    get
    {
      return animator;
    }
  } 

  public Avatar Avatar
  {
    get
    {
      if(animator != null)
        return animator.avatar;
      return null;
    }
  }

  /// <summary>
  /// Points of the active scripted path, walked in order with currentTarget as the index; null when
  /// walking to a single clicked point.
  /// </summary>
  private Vector3[] targets = null;
  public int currentTarget = 0;
  /// <summary>
  /// Surface normal used for the tilt in LateUpdate; refreshed from AdventureNPC each frame unless
  /// ShouldUpdateProperties is off.
  /// </summary>
  private Vector3 normal = Vector3.up;

  public Vector3 disp = new Vector3(0f, 4.76f, 0f);

  private float turn = 0.0f;

  /// <summary>
  /// Object to face once the walk ends; set by RotateTo and SetPath, cleared by Stop.
  /// </summary>
  private GameObject rotationTarget = null;

  private Ladder ladder = null;

  private bool isInitialized;
  private bool isValid;
  public bool CanSave = true;
  /// <summary>
  /// When true, plain off-mesh links are crossed by TeleportToFinish; when false, the state
  /// switches to PathWalk.
  /// </summary>
  public bool TeleportOnLink = true;
  public bool CanPlayCutscene = true;
  public float startRadius = -1f;
  public float finishRadius = -1f;

  public Vector3 RotNormal
  {
    get { return normal; }
  }

  public event WalkFinishedEventHandler WalkFinished;
  public event PointReachedEventHandler PointReached;
  public event AnimationFinishedEventHandler AnimationFinished;
  public event AnimatorUpdateEventHandler AnimatorUpdated;
  public event GameObjectUpdateEventHandler ObjectUpdated;
  public event LadderEnteredEventHandler LadderEntered;
  public event LadderExitedEventHandler LadderExited;
  public event PathFoundEventHandler PathFound;
  public event PathNotFoundEventHandler PathNotFound;
  public event ItemPickedEventHandler ItemPicked;
  public event UnblockCutsceneEventHandler UnblockCutscene;
  public event OnAnimationEventHandler AnimationEvent;

  /// <summary>
  /// Clears one navmesh area bit; for example, layer 3 removes the bit worth 8 and leaves the
  /// others.
  /// </summary>
  public void DisableLayer(int layer)
  {
    agent.areaMask &= ~(1 << layer);
  }

  public void EnableLayer(int layer)
  {
    agent.areaMask |= (1 << layer);
  }

  public int GetWalkMask()
  {
    return agent.areaMask;
  }

  public void SetWalkMask(int walkMask)
  {
    agent.areaMask = walkMask;
  }

  protected SuperGui superGui;

  /// <summary>
  /// Braking is cleared before WalkFinished is raised, so a finished walk never leaves the brake
  /// ramp running.
  /// </summary>
  private void OnWalkFinished()
  {
    violettIsBreaking = false;
    if(WalkFinished != null)
      WalkFinished();
  }

  private void OnPointReached(int i)
  {
    if(PointReached != null)
      PointReached(i);
  }

  private void OnAnimationFinished(int i)
  {
    if(AnimationFinished != null)
      AnimationFinished(i);
  }

  private void OnLadderEnter()
  {
    if(LadderEntered != null)
      LadderEntered();
  }

  private void OnLadderExit()
  {
    if(LadderExited != null)
      LadderExited();
  }

  private void OnPathFound(LayerMask mask)
  {
    if (PathFound != null)
      PathFound(mask);
  }

  private void OnPathNotFound()
  {
    if (PathNotFound != null)
      PathNotFound();
  }

  private void OnItemPicked()
  {
    if (ItemPicked != null)
      ItemPicked();
  }

  public void OnUnblockCutscene()
  {
    if (UnblockCutscene != null)
      UnblockCutscene();
  }

  public void OnAnimationEvent()
  {
    if (AnimationEvent != null)
      AnimationEvent();
  }

  /// <summary>
  /// Setting it also enables or disables the component, so an invalid controller stops receiving
  /// Update, LateUpdate and FixedUpdate.
  /// </summary>
  public bool IsValid
  {
    get
    {
      return isValid;
    }
    set
    {
      isValid = value;
      enabled = value;
    }
  }

  public void Initialize()
  {
    if (isInitialized)
      return;

    // Runs only once; every later call returns at the check above. Validate needs the agent
    // already fetched.
    isInitialized = true;
    agent = GetComponent<NavMeshAgent>();
    // Position and rotation are written by OnAnimatorMove and LerpRotation instead; the agent only
    // plans paths and reports steering targets.
    agent.updateRotation = false;
    agent.updatePosition = false;
    agent.areaMask = 1; //clear any other walkable areas that may be set in editor, AdventureNPC will set everything
    // The first Update runs before any LateUpdate has cached the upright rotation.
    rotationCache = transform.rotation;

    // Parameter names are hashed once, so UpdateAnimation can set them by id every frame.
    speedId = Animator.StringToHash("Speed");
    turnId = Animator.StringToHash("Turn");
    customAnimationId = Animator.StringToHash("CustomAnimation");
    rotateToId = Animator.StringToHash("RotateTo");
    ladderId = Animator.StringToHash("Ladder");
    ladderTypeId = Animator.StringToHash("LadderType");

    Validate();

    //jak sie spraaw sobie nawet z nierowną powierzchnią, wymagamy lektury instrukcji Mecanima.
    animator.stabilizeFeet = true;

    // Replaces the serialized default of 10 for every controller.
    InPlaceRotationSpeed = 7;

    UpdateWalkParametrs();
  }

  /// <summary>
  /// Returns false and marks the controller invalid, which disables it, when the avatar is missing
  /// or invalid or the agent is absent. A non-positive stopping distance or a missing AdventureNPC
  /// is only logged.
  /// </summary>
  public bool Validate()
  {
    //verify animator
    animator = GetComponent<Animator>();
    if (animator.avatar == null)
    {
      Debug.LogError("no avatar");
      IsValid = false;
      return false;
    }     
    if (!animator.avatar.isValid)
    {
      Debug.LogError("avatar invalid");
      IsValid = false;
      return false;
    }


    //verify navmesh agent
    if (agent == null)
    {
      Debug.LogError("no agent");
      IsValid = false;
      return false;
    }
    if (Mathf.Approximately(0, agent.stoppingDistance)
      || agent.stoppingDistance < 0)
    {
      Debug.LogWarning("npc navmesh agent component must have stopping distance set value bigger then 0");
    }

    adventureNPC = GetComponent<AdventureNPC>();
    if (adventureNPC == null)
    {
      Debug.LogWarning("Adventure npc is missing from npc "  + base.name );
    }

    IsValid = true;
    return true;
  }

  private void Awake()
  {
    // Looked up once; UpdateGamePad reads its busy icon every frame.
    superGui = GameObject.FindObjectOfType<SuperGui>();
  }

  // Use this for initialization
  void Start ()
  {
    Initialize();
  }

  /// <summary>
  /// Editor drawing: the last requested target in red, the agent's steering target and destination
  /// as cubes, and the current path's corners and segments.
  /// </summary>
  void OnDrawGizmos()
  {
    Gizmos.color = Color.red;
    Gizmos.DrawSphere(lastTarget, transform.localScale.y / 3f);

    if (agent != null)
    {
      Gizmos.color = Color.magenta;
      Gizmos.DrawCube(agent.steeringTarget, transform.localScale / 2);

      Gizmos.color = Color.green;
      Gizmos.DrawCube(agent.destination, transform.localScale / 2);
    }


    if (agent != null && agent.hasPath)
    {
      Gizmos.color = Color.blue;
      for (int i = 0; i < agent.path.corners.Length - 1; i++)
      {
        Gizmos.DrawLine(agent.path.corners[i], agent.path.corners[i + 1]);
      }
      Gizmos.color = Color.yellow;
      for (int i = 0; i < agent.path.corners.Length; i++)
      {
        Gizmos.DrawCube(agent.path.corners[i], transform.localScale / 8);
      }
    }
  }

  /// <summary>
  /// Stop runs first, while the state can still change; once Deffered is set, SetState refuses
  /// changes until EnableController forces Idle.
  /// </summary>
  public void DisableController()
  {
    Stop(false);
    SetState(State.Deffered);
    agent.enabled = false;
  }

  /// <summary>
  /// The agent is re-enabled before the warp so it resumes from the transform's position; Idle is
  /// then forced past the Deffered lock.
  /// </summary>
  public void EnableController()
  {
    agent.enabled = true;
    SetPosition(transform.position);
    UpdateProperties();
    SetState(State.Idle, true);
  }

  /// <summary>
  /// Same as EnableController, but leaves the agent's enabled flag as it is.
  /// </summary>
  public void EnableControllerBawialnia()
  {
    SetPosition(transform.position);
    UpdateProperties();
    SetState(State.Idle, true);
  }

  /// <summary>
  /// Every walk passes through here. A playing custom animation is reported finished first. The
  /// target is then snapped onto the navmesh within TargetSampleDistance, using the current area
  /// mask. On success the state becomes NavmeshWalk and PathFound receives the area bits under the
  /// snapped point; every failure raises PathNotFound instead.
  /// </summary>
  public void SetTarget(Vector3 target, bool sampleDestination = true, bool showFootsteps = false, bool fromGamePad = false)
  {
    if (state == State.Custom)
    {
      OnAnimationFinished(currentlyPlaying);
    }
    // Read only by the red gizmo sphere.
    lastTarget = target;

    if (sampleDestination)
    {
      NavMeshHit hit;
      if (NavMesh.SamplePosition(target, out hit, TargetSampleDistance, agent.areaMask))
      {
        if (fromGamePad)
        {
          
          // Rejects targets closer than gamePadMinimumDistanceFactor (clamped to at least 0.0001),
          // so a stick push that resolves to the character's own spot starts no walk. Example:
          // scale 2 gives 0.2, so a hit 0.15 away raises PathNotFound.
          float distance = Vector3.Distance(transform.position, hit.position);
          float factor = Mathf.Clamp(gamePadMinimumDistanceFactor, 0.0001f, 10000f);
          if (distance < factor)
          {
            if(DebuggerLog.NPCController)
              Debug.LogWarning("Setting destination for navmesh agent failed. Distance: " + distance + " - min: " + factor);
            OnPathNotFound();
            return;
          }
        }

        if (agent.SetDestination(hit.position))
        {
          if (showFootsteps)
          {
            GuiFootsteps.SetPosition(agent.destination);
          }
          SetState(State.NavmeshWalk);

          // A new destination cancels any brake ramp left from a released stick.
          violettIsBreaking = false;

          OnPathFound(hit.mask);
        }
        else
        {
          if(DebuggerLog.NPCController)
            Debug.LogWarning("Setting destination for navmesh agent failed");
          OnPathNotFound();
        }
      }
      else
      {
        if(DebuggerLog.NPCController)
          Debug.Log("Path not found");
        OnPathNotFound();
      }
    }
    else
    {
      Debug.Log("sampleDestination == false!!!!!!!!!!!!!");
      // Unsampled targets go straight to the agent; PathFound is not raised on this branch.
      if (agent.SetDestination(target))
      {
        if (showFootsteps)
        {
          GuiFootsteps.SetPosition(agent.destination);
        }
        SetState(State.NavmeshWalk);

        violettIsBreaking = false;
      }
      else
      {
        if(DebuggerLog.NPCController)
          Debug.LogWarning("Setting destination for navmesh agent failed");
        OnPathNotFound();
      }
    }
  }

  /// <summary>
  /// Cancels everything: scripted path triggers, path points, rotation target, ladder cutscene flag
  /// and agent path. WalkFinished fires only with sendSignal and only if a path or rotation target
  /// was active. A custom animation is reported finished only with sendSignal, and its fallback is
  /// Stand rather than Idle.
  /// </summary>
  public void Stop(bool sendSignal = false)
  {
    violettIsBreaking = false;

    if(currentPath != null)
    {
      currentPath.SetTriggersEnabled(false);
      currentPath = null;
    }

    if (targets != null || rotationTarget != null)
    {
      if (sendSignal)
        OnWalkFinished();
    }

    targets = null;
    rotationTarget = null;
    currentTarget = 0;
    ladderCutscene = false;

    // ResetPath needs an active agent, and DisableController and ladders without an off-mesh link
    // switch the agent off.
    if(agent.enabled)
      agent.ResetPath();

    if (state == State.Custom)
    {
      if (sendSignal)
        OnAnimationFinished(currentlyPlaying);
      UpdateAnimation(0f, 0f, (int)NPCAnimations.Stand, false, 0, 0);
    }
    else
    {
      UpdateAnimation(0f, 0f, (int)NPCAnimations.Idle, false, 0, 0);
    }

    // Has no effect while Deffered.
    SetState(State.Idle);
  }

  /// <summary>
  /// Unlike Stop, leaves paths and the agent untouched, and does nothing outside Custom state.
  /// </summary>
  public void StopAnimation()
  {
    if (state == State.Custom)
    {
      OnAnimationFinished(currentlyPlaying);
      UpdateAnimation(0f, 0f, (int)NPCAnimations.Stand, false, 0, 0);
      SetState(State.Idle);
    }
   
  }

  /// <summary>
  /// Warps the agent and turns off foot stabilisation for this frame, so the feet are not blended
  /// across the jump; OnAnimatorMove turns it back on from the next frame.
  /// </summary>
  public bool SetPosition(Vector3 position)
  {
    if(DebuggerLog.NPCController)
      Debug.Log("Setting new position " + position);
    bool ret = agent.Warp(position); 
    animator.stabilizeFeet = false;
    stabilizeFeetFrame = Time.frameCount;
    return ret;
  }

  
  /// <summary>
  /// Places the transform at the off-mesh link's far end and completes the link in a single frame.
  /// </summary>
  private void TeleportToFinish()
  {
    transform.position = agent.currentOffMeshLinkData.endPos;
    agent.CompleteOffMeshLink();

  }

  private Vector3 lastTarget;
  ViolettNavmeshPath currentPath = null;
  private bool ladderCutscene = false;
  /// <summary>
  /// When true, SetPath refuses a path whose last point lies on an area outside the agent's mask,
  /// and a partial agent path raises PathNotFound.
  /// </summary>
  public bool CheckTargetLayer = false;

  /// <summary>
  /// Starts a scripted walk along the ViolettNavmeshPath points on pathObject, facing
  /// rotationTarget at the end. Returns false while Deffered, when the component or its points are
  /// missing, or when CheckTargetLayer rejects the final point.
  /// </summary>
  public bool SetPath(GameObject pathObject, GameObject rotationTarget, float inPlaceRadius, float targetRadius)
  {
    if(DebuggerLog.NPCController)
      Debug.Log("Setting path: " + pathObject.name, pathObject);

    ladder = null;
    ladderCutscene = false;
    // Re-armed so UpdateNavmeshWalk can report one invalid agent path for this walk.
    invalidPathSignal = true;

    if (state == State.Deffered)
      return false;

    this.rotationTarget = rotationTarget;
    ViolettNavmeshPath navmeshPath = pathObject.GetComponent<ViolettNavmeshPath>();

    if (navmeshPath != null)
    {
      ladder = pathObject.GetComponent<Ladder>();
      if (ladder != null)
      {
        ladderCutscene = true;
      }

      // The previous path's triggers are switched off before the new path takes over, so the two
      // cannot both fire.
      if (currentPath != null)
      {
        currentPath.SetTriggersEnabled(false);
      }
      
      currentPath = navmeshPath;
      targets = navmeshPath.GetPath();
      currentTarget = 0;

      if (targets != null)
      {
        // For ladders without an off-mesh link, the points are reversed when the last one is
        // nearer, so the walk starts at the ladder end closest to the character. Example: first
        // point 6 away and last point 2 away flips the list.
        if (ladderCutscene && ladder.NoOffMeshLink && Vector3.Distance(transform.position, targets[0]) > Vector3.Distance(transform.position, targets[targets.Length - 1]))
        {
          System.Array.Reverse(targets);
        }
        if (currentPath.showFootSteps)
        {
          GuiFootsteps.SetPosition(targets[targets.Length - 1]);
        }
        
           
        // When SetTriggersEnabled returns true, Update skips NavmeshWalk processing until
        // FixedUpdate clears this flag.
        waitForFixedUpdate = currentPath.SetTriggersEnabled(true);
        if (!CheckTargetLayer || TargetAvailable(targets[targets.Length - 1]))
        {
          SetTarget(targets[currentTarget]);
          return true;
        }
       
      }
      else if(DebuggerLog.NPCController)
        Debug.LogWarning("Path " + pathObject.name + " has no targets");
    }
    else if(DebuggerLog.NPCController)
      Debug.LogWarning("Object " + pathObject + " passed to NPCController SetPath Method does not have ViolettNavmeshPath Component", pathObject);
    return false;
  }

  /// <summary>
  /// Samples with all areas (-1) within half the character's height and checks whether the area
  /// under the point shares any bit with the agent's mask.
  /// </summary>
  private bool TargetAvailable(Vector3 target)
  {
    NavMeshHit hit;
    NavMesh.SamplePosition(target, out hit, transform.localScale.y / 2, -1);
    return (hit.mask & agent.areaMask) != 0;
  }



  /// <summary>
  /// Stop clears rotationTarget, so it has to run before the new target is stored.
  /// </summary>
  public void RotateTo(GameObject rotateTo, bool needStop = true)
  {
    if (state == State.Custom)
    {
      OnAnimationFinished(currentlyPlaying);
    }

    if(needStop)
      Stop();

    rotationTarget = rotateTo;
    SetState(State.Rotating);
  }

  /// <summary>
  /// Turns only around the vertical axis, because both positions are flattened to y = 0. The Slerp
  /// factor deltaTime * speed covers a fixed share of the remaining angle per frame; for example,
  /// speed 10 at 60 fps covers about one sixth.
  /// </summary>
  private void LerpRotation(Vector3 target, float rotationSpeed)
  {
    target.y = 0;
    Vector3 lookPos = new Vector3(transform.position.x, 0, transform.position.z);
    lookPos = target - lookPos;
    // LookRotation needs a non-zero direction, so standing on the target skips the turn.
    if (lookPos != Vector3.zero)
    {
      Quaternion newRot = Quaternion.LookRotation(lookPos.normalized);
      transform.rotation = Quaternion.Slerp(transform.rotation, newRot, Time.deltaTime * rotationSpeed);
    }
  }

  /// <summary>
  /// Clicks are ignored while disabled, climbing or playing a custom animation; otherwise the old
  /// walk stops and the new point is walked to with footsteps shown.
  /// </summary>
  public void OnUnderClicked(Vector3 point)
  {
    waitForFixedUpdate = false;
    if (state != State.Deffered && state != State.Ladder && state != State.Custom)
    {
      Stop();
      SetTarget(point, true, true);
    }
  }

  public void OnNavMeshClicked(Vector3 point)
  {
    waitForFixedUpdate = false;
    if (state != State.Deffered && state != State.Ladder && state != State.Custom)
    {
      Stop();
      SetTarget(point, true, true);
    }
  }

  /// <summary>
  /// Unlike the click handlers, this does not Stop first, and it makes UpdateGamePad ignore the
  /// stick until the stick returns to neutral.
  /// </summary>
  public void OnNavMeshClickedFromDetector(Vector3 point)
  {
    waitForPadRelease = true;
    waitForFixedUpdate = false;
    if (state != State.Deffered && state != State.Ladder && state != State.Custom)
    {
      SetTarget(point, true);
    }
  }

  /// <summary>
  /// Target from the gamepad probe; passing fromGamePad makes SetTarget reject points too close to
  /// the character.
  /// </summary>
  public void OnGamePadNavMeshClicked(Vector3 point)
  {
    waitForFixedUpdate = false;
    if (state != State.Deffered && state != State.Ladder && state != State.Custom)
    {
      Stop();
      AdventureScene.Instance.OnNPCControllerWalking();
      SetTarget(point, true, false, true);
    }
  }

  /// <summary>
  /// Every state change clears shouldPlayTelekinesis, which ends the TelekinesisSound coroutine.
  /// Leaving Deffered needs force = true.
  /// </summary>
  private void SetState(State state, bool force = false)
  {
    shouldPlayTelekinesis = false;
    if (this.state != State.Deffered || force)
    {
      this.state = state;
    }
    else if(DebuggerLog.NPCController)
      Debug.LogWarning("Cannot change state while controller is disabled threw \"Disable Controller\"\n Call EnableController before changing state");
  }

  void Update()
  {
    // Undoes the normal tilt applied in LateUpdate, so the state logic below and OnAnimatorMove
    // work with the upright rotation.
    if (updateNormal)
      transform.rotation = rotationCache;

    // Both flags are set each frame and then cleared by states in which saving or cutscenes must
    // not start.
    CanSave = true;
    CanPlayCutscene = true;

    switch(state)
    {

      case State.NavmeshWalk:
      {
        // Holds until FixedUpdate after SetPath has enabled triggers.
        if (waitForFixedUpdate)
          break;
        if (NavmeshWalkFinished())
        {
          // A ladder cutscene path ends at the ladder, so arriving starts the climb instead of
          // advancing path points.
          if (!ladderCutscene)
          {
            OnNavmeshWalkFinished();
          }
            else if(ladderCutscene)
            {
              if (ladder != null)
              {
                SetState(State.Ladder);
                InitializeClimbing(ladder);
              }
            }
        }
        else if (agent.isOnOffMeshLink)
        {
          CanSave = false;
          CanPlayCutscene = false;

          // On an off-mesh link, a Ladder on the link object starts a climb; any other link is
          // either jumped in one frame or handed to PathWalk.
          ladder = agent.currentOffMeshLinkData.offMeshLink.gameObject.GetComponent<Ladder>();
          if (ladder != null)
          {
            SetState(State.Ladder);
            InitializeClimbing(ladder);
          }
          else
          {
            if(TeleportOnLink)
              TeleportToFinish();
            else
            {
              SetState(State.PathWalk);
              UpdatePathWalk();
            }
          }

        }
        else
        {
          UpdateNavmeshWalk();
        }
      } break;

      case State.Rotating:
      {
        UpdateRotation();
      } break;

      case State.PathWalk:
      {
        UpdatePathWalk();
      } break;

      case State.Ladder:
      {
        UpdateLadderWalk();
        CanPlayCutscene = false;
        CanSave = false;
      } break;

      case State.Custom:
      {
        UpdateCustomAnimation();
        CanSave = false;
      } break;

      case State.Deffered:
      {
        if(ObjectUpdated != null)
          ObjectUpdated();
        CanSave = false;
        CanPlayCutscene = false;
      } break;

      case State.Idle:
      {
        // Stand is requested while neither the current nor the next animator state is tagged idle;
        // once either one is, Idle is sent.
        if(!animator.GetCurrentAnimatorStateInfo(0).IsTag("idle") && !animator.GetNextAnimatorStateInfo(0).IsTag("idle"))
          UpdateAnimation(0, 0, (int)NPCAnimations.Stand, false,  0, 0);
        else
          UpdateAnimation(0, 0, (int)NPCAnimations.Idle, false, 0, 0);

      }break;

      default:
      {
        UpdateAnimation(0, 0, (int)NPCAnimations.Idle, false, 0, 0);
      } break;
    }

    UpdateProperties();
  }

  void ClearPathData()
  {
    currentTarget = 0;
    targets = null;
  }

  /// <summary>
  /// Climb working set filled by InitializeClimbing. ladderBottom and ladderTop follow the travel
  /// direction: ladderTop is always the end being climbed toward, so when going down it holds the
  /// ladder's bottom.
  /// </summary>
  private Transform ladderEntry;
  private Transform ladderBottom;
  private Transform ladderTop;
  private int ladderSide;
  private bool alignWithLadder;
  private bool alreadyAligned;
  private bool goingDown;
  private bool pickOnTop;
  private Quaternion defaultRotation;
  private Quaternion startRotation;
  private Quaternion targetRotation;
  private Vector3 startPosition;
  private Vector3 targetPosition;
  public LadderState ladderState;
  private Vector3 ladderNormal = new Vector3(0f, 1f, 0f);
  /// <summary>
  /// Seconds of telekinesis before the pick completes; counted down in the Pick phase.
  /// </summary>
  private float telekinesisTime = 3f;

  /// <summary>
  /// Prepares a climb. The direction comes from whichever of the ladder's entry and exit is nearer.
  /// The Rotate phase is armed to blend position and rotation toward the entry point, the ladder's
  /// navmesh area is enabled and LadderEntered is raised.
  /// </summary>
  void InitializeClimbing(Ladder ladder, bool pause = false)
  {
    Debug.Log("Ladder!");

    // Ladders without an off-mesh link take the character off the agent entirely until the climb
    // ends.
    if (ladder.NoOffMeshLink)
      agent.enabled = false;

    this.ladder = ladder;

    ladderState = LadderState.Rotate;
    // ladderSide doubles as the LadderType value for the pick animation; the value 2 selects the
    // telekinesis countdown in UpdateLadderWalk.
    switch (ladder.PickSide)
    {
      case Ladder.Side.Left: ladderSide = 0; break;
      case Ladder.Side.Right: ladderSide = 1; break;
      case Ladder.Side.Telekinesis: ladderSide = 2; break;
    }
    telekinesisTime = ladder.TelekinesisTime;

    alignWithLadder = ladder.align;

    // Tilts the character so its up axis follows the ladder from bottom to top.
    ladderNormal = (ladder.top.position - ladder.bottom.position).normalized;
    transform.rotation = Quaternion.FromToRotation(Vector3.up, ladderNormal) * transform.rotation;

    // Example: entry 1 away and exit 5 away means climbing up from the entry; otherwise the ends
    // swap and goingDown is set.
    if (Vector3.Distance(transform.position, ladder.entry.position) < Vector3.Distance(transform.position, ladder.exit.position))
    {
      goingDown = false;
      ladderEntry = ladder.entry;
      ladderBottom = ladder.bottom;
      ladderTop = ladder.top;
    }
    else
    {
      goingDown = true;
      ladderEntry = ladder.exit;
      ladderBottom = ladder.top;
      ladderTop = ladder.bottom;
    }
    // rotationCache holds the upright rotation from before the LateUpdate tilt.
    startRotation = rotationCache;
    targetRotation = ladderBottom.rotation;

    startPosition = transform.position;
    targetPosition = ladderEntry.position;

    // Reset so the Rotate blend in OnAnimatorMove starts at the start pose.
    ladderAlignFactor = 0f;
    pickOnTop = ladder.pickAtTop;

    if (ladder.layerToActvate != 0)
    {
      EnableLayer(ladder.layerToActvate);
    }

    OnLadderEnter();

    alreadyAligned = false;
  }

  Vector3 offset = new Vector3();

  /// <summary>
  /// Runs one ladder phase per frame, and phase changes wait on animator state tags. During a
  /// ladder cutscene, PointReached reports progress: 0 after the pre-rotation, 1 when climbing
  /// starts, 2 when the exit starts, 3 once off the ladder.
  /// </summary>
  private void UpdateLadderWalk()
  {
    // Sent as Speed during the climb: 1 when going down, 0 when going up.
    float vertTime = goingDown ? 1 : 0;
    switch (ladderState)
    {
      case LadderState.Rotate:
      {
        UpdatePreLadderRotation();
        
      } break;

      case LadderState.Enter:
      {
        // Root motion applies again once an enter, climb or exit state plays; while the request is
        // pending it is ignored, so the character stays at the entry point.
        ignoreRootBone = false;

        if (animator.GetCurrentAnimatorStateInfo(0).IsTag("LadderEnter"))
        {
          UpdateAnimation(vertTime, 0f, (int)NPCAnimations.Idle);
        }
        else if (animator.GetCurrentAnimatorStateInfo(0).IsTag("LadderClimb"))
        {
          if (alreadyAligned)
          {
            startRotation = transform.rotation;
          }
          UpdateAnimation(vertTime, 0f, (int)NPCAnimations.Idle);
          ladderState = LadderState.Climb;
          if(ladderCutscene)
            OnPointReached(1);
        }
        else if (animator.GetCurrentAnimatorStateInfo(0).IsTag("LadderExit"))
        {
          // An exit tag here means the animator went past the climb, so both pending point signals
          // are sent together.
          UpdateAnimation(vertTime, 0f, (int)NPCAnimations.Idle);
          ladderState = LadderState.Exit;
          if (ladderCutscene)
          {
            OnPointReached(1);
            OnPointReached(2);
          }
        }
        else
        {
          ignoreRootBone = true;
          // Requests the enter animation, choosing the top or bottom entry variant by direction.
          UpdateAnimation(0, 0, (int)NPCAnimations.Idle, false, (int)LadderState.Enter, goingDown ? ladder.TopEntryType : ladder.BottomEntryType);
        }
      } break;

      case LadderState.Climb:
      {
        // Climb direction: toward the destination end itself, or along the ladder axis when
        // aligning.
        if(!alignWithLadder)
          offset = (ladderTop.position - transform.position).normalized;
        else
          offset = (ladderTop.position - ladderBottom.position).normalized;
      
        // Ends the climb within 10% of the character's height of the destination end, or when an
        // exit animation is already playing. Example: at scale 2 going up, the climb ends once the
        // top is less than 0.2 above.
        if ((!goingDown && (ladderTop.position.y - transform.position.y) < 0.1f * transform.localScale.y)
          || (goingDown && (ladderTop.position.y - transform.position.y) > -0.1f *transform.localScale.y)
          || animator.GetCurrentAnimatorStateInfo(0).IsTag("LadderExit"))
        {
          // Ladders with an item at the top go to Pick first and climb back; pickOnTop is cleared
          // so the return climb reaches Exit.
          if (!pickOnTop)
          {
            startRotation = transform.rotation;
            targetRotation = defaultRotation;
            ladderAlignFactor = 0f;

            ladderState = LadderState.Exit;
            if (ladderCutscene)
              OnPointReached(2);
          }
          else
          {
            pickOnTop = false;
            ladderState = LadderState.Pick;
          }
        }

        UpdateAnimation(vertTime, 0f, (int)NPCAnimations.Idle);
      } break;

      case LadderState.Exit:
      {
        UpdateAnimation(vertTime, 0, (int)NPCAnimations.Idle, false,  (int)LadderState.Exit, goingDown ? ladder.BottomExitType : ladder.TopExitType);

        // Waits for the exit animation to hand back to an idle or move state.
        if (animator.GetCurrentAnimatorStateInfo(0).IsTag("idle") || animator.GetCurrentAnimatorStateInfo(0).IsTag("move"))
        {
          if (!alignWithLadder)
          {
            if (agent.isOnOffMeshLink)
              agent.CompleteOffMeshLink();

            OnLadderExit();
            if (ladderCutscene)
              OnPointReached(3);

            // A finished ladder cutscene re-enables the agent, reports WalkFinished and stops.
            if (targets != null && ladderCutscene)
            {
              agent.enabled = true;
              ladder = null;
              targets = null;
              ladderCutscene = false;
              currentTarget = 0;
              OnWalkFinished();
              Stop();
            }

            SetState(State.NavmeshWalk);
          }
          else
          {
            // Aligned ladders keep requesting the exit while ladderAlignFactor grows by 15 per
            // second, which OnAnimatorMove uses to turn back to defaultRotation.
            UpdateAnimation(0, 0, (int)NPCAnimations.Idle, false, (int)LadderState.Exit, goingDown ? ladder.BottomExitType : ladder.TopExitType);
            exitRotating = true;
            if (ladderAlignFactor >= 1f)
            {
              ladderAlignFactor = 1f;
              alignWithLadder = false;
              exitRotating = false;
            }
            ladderAlignFactor += Time.deltaTime * 15f;
          }

        }

      } break;

      // Requests the pick variant for ladderSide until a LadderPick state plays. A hand pick then
      // turns around at once; telekinesis keeps the animation going for telekinesisTime seconds
      // before ItemPicked.
      case LadderState.Pick:
      {
        if (animator.GetCurrentAnimatorStateInfo(0).IsTag("LadderPick"))
        {
          if (ladderSide != 2)
          {
            SwapLadderDirection();
            ladderState = LadderState.Climb;
            OnItemPicked();
          }
          else
          {
            telekinesisTime -= Time.deltaTime;
            if (telekinesisTime <= 0)
            {
              SwapLadderDirection();
              ladderState = LadderState.Climb;
              OnItemPicked();
            }
            else
            {
              UpdateAnimation(0, 0, (int)NPCAnimations.Idle, false, (int)LadderState.Pick, 0);
            }
          }
        }
        else
        {
          UpdateAnimation(0, 0, (int)NPCAnimations.Idle, false, (int)LadderState.Pick, ladderSide);
        }
      } break;
    }
  }

  /// <summary>
  /// Reverses the climb in place, so the same Climb logic heads back toward the former bottom.
  /// </summary>
  private void SwapLadderDirection()
  {
    Transform temp = ladderBottom;
    ladderBottom = ladderTop;
    ladderTop = temp;
    goingDown = !goingDown;
  }

  /// <summary>
  /// Blend factor from 0 to 1, shared by the Rotate phase, the exit rotation and OnAnimatorMove.
  /// </summary>
  float ladderAlignFactor = 0f;
  private bool ignoreRootBone = false;
  bool exitRotating = false;
  /// <summary>
  /// Grows the factor by 10 per second, so the pre-climb blend lasts about 0.1 s, or about six
  /// frames at 60 fps. On completion Enter begins, and aligned ladders record the rotation to
  /// return to and tilt the target rotation by the ladder axis.
  /// </summary>
  private void UpdatePreLadderRotation()
  {
    ladderAlignFactor += Time.deltaTime * 10f;
    if (ladderAlignFactor >= 1f)
    {
      if (ladderCutscene)
        OnPointReached(0);

      ladderState = LadderState.Enter;
      ladderAlignFactor = 1f;
      if (alignWithLadder)
      {
        startRotation = transform.rotation;
        defaultRotation = transform.rotation;
        Vector3 normal = (ladder.top.position - ladder.bottom.position).normalized;
        targetRotation = Quaternion.FromToRotation(Vector3.up, normal) * targetRotation;
      }
    }

    UpdateAnimation(0, 0, (int)NPCAnimations.Idle);
  }

  /// <summary>
  /// Arrival scales the stopping distance by height a second time; for example, scale 2 gives
  /// stoppingDistance 0.2 and an arrival radius of 0.4.
  /// </summary>
  private bool NavmeshWalkFinished()
  {
    return Vector3.Distance(agent.destination, transform.position) < agent.stoppingDistance * transform.localScale.y;
  }

  /// <summary>
  /// Advances a scripted path. Example with 3 points: arriving at index 0 raises PointReached(0)
  /// and walks to point 1. At index 2, currentTarget becomes 3, PointReached(2) fires, and the walk
  /// ends in Rotating if a rotation target is set, else in Idle with WalkFinished. Single-point
  /// walks go Idle without an event.
  /// </summary>
  private void OnNavmeshWalkFinished()
  {
    if (targets != null)
    {
      currentTarget++;
      if (currentTarget == targets.Length)
      {
        OnPointReached(currentTarget - 1);
        currentTarget = 0;
        targets = null;

        if (rotationTarget != null)
        {
          SetState(State.Rotating);
        }
        else
        {
          SetState(State.Idle);

          OnWalkFinished();
        }
      }
      else
      {
        OnPointReached(currentTarget - 1);
        SetTarget(targets[currentTarget]);
      }
    }
    else
    {
      SetState(State.Idle);
    }
  }

  /// <summary>
  /// Counts consecutive frames with a pending path; reset once a path arrives.
  /// </summary>
  int pathpending = 0;

  /// <summary>
  /// Speed value sent last frame; SmoothDamp and trigger braking start from it.
  /// </summary>
  private float prevSpeed = 0;

  /// <summary>
  /// Allows one PathNotFound per scripted path for an invalid agent path; SetPath re-arms it.
  /// </summary>
  bool invalidPathSignal = false;

  /// <summary>
  /// Slerp rates for LerpRotation: RunRotationSpeed while walking, InPlaceRotationSpeed when
  /// turning on the spot.
  /// </summary>
  public float RunRotationSpeed = 10f;
  public float InPlaceRotationSpeed = 10f;
  private Vector3 lastDeltaPosition = Vector3.zero;

  /// <summary>
  /// Computes the Speed and Turn parameters for navmesh walking; the movement itself happens in
  /// OnAnimatorMove from root motion.
  /// </summary>
  private void UpdateNavmeshWalk()
  {
    if (agent.pathPending)
    {
      UpdateAnimation(0, 0, (int)NPCAnimations.Idle);
      ++ pathpending;
      // After more than 20 pending frames the request is rebuilt: the path is reset, the agent is
      // toggled off and on, and the destination is set again.
      if (pathpending > 20)
      {
        Vector3 target = agent.destination;
        agent.ResetPath();
        agent.enabled = false; agent.enabled = true;
        agent.SetDestination(target);
        pathpending = 0;
      }
      return;
    }
    else if ((targets != null && invalidPathSignal && agent.pathStatus == NavMeshPathStatus.PathInvalid) || (CheckTargetLayer && agent.pathStatus == NavMeshPathStatus.PathPartial))
    {
      invalidPathSignal = false;
      OnPathNotFound();
    }

    pathpending = 0;
    // Turn lies in -1..1, taken from NormalizedAngle toward the next path corner.
    turn = NormalizedAngle(agent.steeringTarget);
    offset = agent.steeringTarget - transform.position;
    offset.Normalize();

    float distanceFactor = 1;
    // Click walks slow down within 40 stopping distances of the end. Example: stopping distance
    // 0.2 gives 8; at 4.1 remaining, InverseLerp yields 0.5 and Speed is Lerp(0.5, 0.05, 0.5) =
    // 0.275; beyond 8 the speed stays 1.
    float slowDown = agent.stoppingDistance * 40;

    if (!agent.enabled)
      agent.enabled = true;

    if (gamePadCtrl)
    {

      // Gamepad walks use the stick magnitude as speed and ease toward 0.05 only inside 1.7
      // stopping distances; cutscenes force full speed.
      slowDown = agent.stoppingDistance * 1.7f;
      if (agent.remainingDistance < slowDown)
      {
        distanceFactor = Mathf.Lerp(lastGamePadMagnitude, 0.05f, Mathf.InverseLerp(slowDown, agent.stoppingDistance, agent.remainingDistance));
      }
      else
      {
        distanceFactor = lastGamePadMagnitude;
      }
      if (CutsceneManager.Instance.IsPlaying)
        distanceFactor = 1;

    }
    else if (violettIsBreaking)
    {
      distanceFactor = ViolettBreaking();
    }
    else
    {
      // remainingDistance is infinite until the agent knows the path length, so that case keeps
      // full speed.
      if (!float.IsInfinity(agent.remainingDistance) && agent.remainingDistance < slowDown)
      {
        distanceFactor = Mathf.Lerp(0.5f, 0.05f, Mathf.InverseLerp(slowDown, agent.stoppingDistance, agent.remainingDistance));
      }
      else if (CutsceneManager.Instance.IsPlaying)
        distanceFactor = 1;
    }

    float refVel___ = 0;
    // Smooths from last frame's speed toward the new one.
    distanceFactor = Mathf.SmoothDamp(prevSpeed, distanceFactor, ref refVel___, 0.1f);

    // While a custom-tagged state still plays, Custom is kept with no turning.
    if (animator.GetCurrentAnimatorStateInfo(0).IsTag("custom"))
      UpdateAnimation(distanceFactor, 0, (int)NPCAnimations.Custom);
    else
      UpdateAnimation(distanceFactor, turn, (int)NPCAnimations.Idle);

    prevSpeed = distanceFactor;
  }

  /// <summary>
  /// Ends when |turn| &lt; 0.04, about 4.6 degrees off, and then reports WalkFinished; the turn
  /// itself is done by LerpRotation in OnAnimatorMove.
  /// </summary>
  private void UpdateRotation()
  {
    turn = NormalizedAngle(rotationTarget.transform.position);
    if (Mathf.Abs(turn) < 0.04f)
    {
      rotationTarget = null;
      SetState(State.Idle);
      OnWalkFinished();
      UpdateAnimation(0, 0, (int)NPCAnimations.Idle);
    }
    else
    {
      UpdateAnimation( 0, turn, (int)NPCAnimations.Idle, true);
    }
  }

  /// <summary>
  /// Used for off-mesh links when TeleportOnLink is off: jumps to the link end, completes the link,
  /// and returns to NavmeshWalk once the agent is off the link.
  /// </summary>
  private void UpdatePathWalk()
  {
    offset =  agent.currentOffMeshLinkData.endPos - transform.position;

    float distanceFactor = 1;

    transform.position = agent.currentOffMeshLinkData.endPos;
    agent.CompleteOffMeshLink();

    if(!agent.isOnOffMeshLink)
    {
      SetState(State.NavmeshWalk);
      return;
    }

    offset.Normalize();
    UpdateAnimation(distanceFactor,  NormalizedAngle(agent.currentOffMeshLinkData.endPos), (int)NPCAnimations.Idle);
  }

  /// <summary>
  /// Tracks a requested custom animation. Once a custom-tagged state other than the one playing at
  /// request time runs outside a transition, the parameter drops back to Idle so the animation is
  /// not triggered again. When the animator reaches an idle-tagged state, the controller goes Idle
  /// and reports AnimationFinished.
  /// </summary>
  private void UpdateCustomAnimation()
  {
    if (animator.GetCurrentAnimatorStateInfo(0).IsTag("custom")
      && lastNameHash != animator.GetCurrentAnimatorStateInfo(0).fullPathHash && !animator.IsInTransition(0))
    {
      customAnimation = (int)NPCAnimations.Idle;
    }
    else if (animator.GetCurrentAnimatorStateInfo(0).IsTag("idle") && customAnimation == (int)NPCAnimations.Idle)
    {
      SetState(State.Idle);
      if(currentlyPlaying != (int)NPCAnimations.Idle)
        OnAnimationFinished(currentlyPlaying);
    }
    else if (animator.GetCurrentAnimatorStateInfo(0).fullPathHash == animator.GetNextAnimatorStateInfo(0).fullPathHash && animator.IsInTransition(0))
    {
      customAnimation = 0;
    }
     
    UpdateAnimation(0, 0, customAnimation);
  }

  /// <summary>
  /// Frame of the last warp; foot stabilisation stays off during that frame.
  /// </summary>
  private int stabilizeFeetFrame = 0;

  /// <summary>
  /// Applies movement for the current state, using Mecanim root motion, since the agent does not
  /// move the transform.
  /// </summary>
  private void OnAnimatorMove()
  {
    if(state != State.Deffered && !animator.stabilizeFeet && (Time.frameCount - stabilizeFeetFrame >= 1))
      animator.stabilizeFeet = true;


    // While walking, only the part of the animation's displacement that points at the steering
    // target is used, capped at the distance to it. Example: 0.3 forward with the corner 0.1 away
    // moves exactly 0.1; motion away from the target (dot ≤ 0) is dropped.
    if (state == State.NavmeshWalk || state == State.PathWalk)
    {
      offset = agent.steeringTarget - transform.position;
      offset.Normalize();
      LerpRotation(agent.steeringTarget, RunRotationSpeed);
      float dot = Vector3.Dot(offset, animator.deltaPosition);
      float dist = Vector3.Distance(agent.steeringTarget, transform.position);
      Vector3 flatSteering = agent.steeringTarget;
      Vector3 flatPosition = transform.position;
      flatSteering.y = 0;
      flatPosition.y = 0;
      bool movedByAgent = false;
      // With the gamepad, when the character stands horizontally on the steering target, last
      // frame's step goes to agent.Move instead of to the transform.
      if (gamePadCtrl && agent.enabled && !CutsceneManager.Instance.IsPlaying)
      {
        if ((flatPosition - flatSteering).magnitude < 0.001f)
        {
          agent.Move(lastDeltaPosition);
          movedByAgent = true;
        }
      }
      if (dot > 0 && !movedByAgent)
      {
        lastDeltaPosition = offset * (dot < dist ? dot : dist);
        transform.position += lastDeltaPosition;
      }
      // Snaps height onto the navmesh within half the character's height and stores the area bits
      // under the feet in AdventureNPC; with no navmesh in reach, the height of the first path
      // corner is used.
      NavMeshHit navHit;
      if (NavMesh.SamplePosition(transform.position, out navHit, transform.localScale.y / 2, agent.areaMask))
      {
        if(adventureNPC != null)
        {
          adventureNPC.LayerVariableValue = (navHit.mask & agent.areaMask);
        }
        transform.position = new Vector3(transform.position.x, navHit.position.y, transform.position.z);
      }
      else if (agent.path != null && agent.path.corners != null && agent.path.corners.Length > 0)
      {
        transform.position = new Vector3(transform.position.x, agent.path.corners[0].y, transform.position.z);
      }
    }
    else if (state == State.Idle)
    {
      // Idle snaps the whole position onto the nearest navmesh point within half height.
      NavMeshHit navHit;
      if (NavMesh.SamplePosition(transform.position, out navHit, transform.localScale.y / 2, agent.areaMask))
      {
        if(adventureNPC != null)
        {
          adventureNPC.LayerVariableValue = (navHit.mask & agent.areaMask);
        }
        transform.position = new Vector3(navHit.position.x, navHit.position.y, navHit.position.z);
      }
    }
    else if (state == State.Rotating)
    {
      LerpRotation(rotationTarget.transform.position, InPlaceRotationSpeed);
    }
    else if (state == State.Deffered)
    {
      if(AnimatorUpdated != null)
        AnimatorUpdated();
    }
    else if (state == State.Ladder)
    {
      // Climbing moves along offset by the absolute vertical root motion, so one climbing
      // animation drives both up and down.
      if (ladderState == LadderState.Climb)
      {
        if (alignWithLadder)
          transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 6 * Time.deltaTime);
        transform.position += offset.normalized * Mathf.Abs(animator.deltaPosition.y);
      }
      else if (ladderState == LadderState.Rotate)
      {
        // Rotate blends from the start pose to the entry point and target rotation by
        // ladderAlignFactor.
        transform.rotation = Quaternion.Slerp(startRotation, targetRotation, ladderAlignFactor);
        transform.position = Vector3.Lerp(startPosition, targetPosition, ladderAlignFactor);
      }
      else
      {
        // Enter on aligned ladders turns by the enter animation's normalized time; other phases
        // take the animator's root rotation, or blend back to defaultRotation while exit rotation
        // runs.
        if (animator.GetCurrentAnimatorStateInfo(0).IsTag("LadderEnter") && alignWithLadder)
        {
          transform.rotation = Quaternion.Slerp(startRotation, targetRotation, animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
        }
        else
        {
          if(!exitRotating)
            transform.rotation = animator.rootRotation;
          else if (ladderState != LadderState.Enter )
            transform.rotation = Quaternion.Slerp(startRotation, defaultRotation, ladderAlignFactor);
        }
        if (!ignoreRootBone)
          transform.position += animator.deltaPosition;
      }
    }
    else if (state == State.Custom)
    {
      // Custom animations move by root motion except in move-tagged states.
      if (!animator.GetCurrentAnimatorStateInfo (0).IsTag ("move")) 
      {
        transform.rotation = animator.rootRotation;
        transform.position += animator.deltaPosition;
      }
   
    }
  }

  /// <summary>
  /// Maps the horizontal direction to the target onto -1..1. In front it returns half the
  /// cross-product sine: 0 straight ahead, 0.5 straight right, -0.5 straight left. Behind it
  /// returns ±1 minus half the sine, which reaches 1 directly behind. Example: a target behind at
  /// 135° to the right gives sine 0.707 and returns 1 - 0.354 = 0.646.
  /// </summary>
  private float NormalizedAngle(Vector3 target)
  {
    target -= transform.position;
    target.y = 0;
    Vector3 forward = transform.forward;
    forward.y = 0;
    float sign = Vector3.Cross(forward, target.normalized).y;
    if(Vector3.Dot(forward, target.normalized) < 0)
    {
      return ((sign < 0)? - 1.0f : 1.0f) - sign / 2;
    }
    else
    {
      return sign / 2;
    }
  }

  /// <summary>
  /// When true, LateUpdate tilts to the surface normal and Update restores the cached upright
  /// rotation.
  /// </summary>
  public bool UpdateNormal
  {
    get { return updateNormal; }
    set { updateNormal = value; }
  }

  /// <summary>
  /// Upright rotation captured in LateUpdate before the tilt; InitializeClimbing starts from it.
  /// </summary>
  public Quaternion RotationCache
  {
    get { return rotationCache; }
    set { rotationCache = value; }
  }

  public void OverrideNormal(Vector3 normal)
  {
    this.normal = normal;
  }

  /// <summary>
  /// Copies AdventureNPC's uniform scale and normal; the scale feeds every scale-derived distance
  /// in UpdateWalkParametrs.
  /// </summary>
  private void UpdateProperties()
  {
    if (adventureNPC != null && ShouldUpdateProperties)
    {
      transform.localScale = new Vector3(adventureNPC.Scale, adventureNPC.Scale, adventureNPC.Scale);
      normal = adventureNPC.Normal.normalized;
    }
  }

  /// <summary>
  /// Raises PointReached for the current index before advancing, and ends the walk with
  /// WalkFinished after the last point.
  /// </summary>
  private void FinishPath()
  {
    Debug.Log("********* FinsihPath");
    OnPointReached(currentTarget);

    if (targets != null)
    {
      Debug.Log("********* FinsihPath: targets != null");
      currentTarget++;
      if (currentTarget != targets.Length)
      {
        Debug.Log("********* FinsihPath: SetTarger: " + targets[currentTarget].ToString());
        SetTarget(targets[currentTarget]);
      }
      else
      {
        Debug.Log("********* FinsihPath: WalkFinished!");
        OnWalkFinished();
        currentTarget = 0;
        targets = null;
      }
    }
  }

  /// <summary>
  /// Clears turning and the custom request without touching state.
  /// </summary>
  public void Reset()
  {
    turn = 0.0f;
    customAnimation = (int)NPCAnimations.Idle;
    UpdateAnimation(0, 0f, (int)NPCAnimations.Idle);
  }

  private int lastNameHash = 0;
  private const float speedDampTime = 0f;
  private const float turnDampTime = 0f;

  /// <summary>
  /// Writes all six parameters on every call, so omitted ladder arguments reset Ladder and
  /// LadderType to 0. Speed has zero damp time, so it takes the new value at once.
  /// </summary>
  public void UpdateAnimation(float speed, float turn, int custom, bool rotating = false, int ladderStage = 0, int ladderType = 0)
  {
    animator.SetFloat(speedId, speed, speedDampTime, Time.deltaTime);
    animator.SetFloat(turnId, turn);
    animator.SetInteger(customAnimationId, custom);
    animator.SetBool(rotateToId, rotating);
    animator.SetInteger(ladderId, ladderStage);
    animator.SetInteger(ladderTypeId, ladderType);
  }

  /// <summary>
  /// Requests Stand without changing state or paths.
  /// </summary>
  public void AnimationStop(bool sendSignal = false)
  {
    if (sendSignal)
      OnAnimationFinished(currentlyPlaying);
    UpdateAnimation(0, 0, (int)NPCAnimations.Stand);
  }

  /// <summary>
  /// Ends any previous custom animation, stops walking, then enters Custom; a request for Stand
  /// finishes immediately. lastNameHash records the state playing now, or the state being
  /// transitioned into, so UpdateCustomAnimation can tell when the new animation starts.
  /// </summary>
  public void PlayAnimation(int id)
  {
    if (state == State.Custom)
    {
      OnAnimationFinished(currentlyPlaying);
    }
    Stop();
    if (id == (int)NPCAnimations.Stand)
    {
      OnAnimationFinished((int)NPCAnimations.Stand);
      SetState(State.Idle);
      return;
    }

    SetState(State.Custom);
    if (!animator.IsInTransition(0))
    {
      lastNameHash = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
    }
    else
    {
      lastNameHash = animator.GetNextAnimatorStateInfo(0).fullPathHash;
    }
    customAnimation = id;
    currentlyPlaying = id;

  }

  bool updateNormal = true;
  private Quaternion rotationCache = new Quaternion();

  public float TargetSampleDistance = 1f;

  /// <summary>
  /// Runs after animation: refreshes scale-based values, caches the upright rotation, tilts to the
  /// normal, then polls the gamepad. Update undoes the tilt next frame.
  /// </summary>
  void LateUpdate()
  {
    UpdateWalkParametrs();
    if (updateNormal)
    {
      rotationCache = transform.rotation;
      transform.rotation = Quaternion.FromToRotation(Vector3.up, normal) * transform.rotation;
    }
    UpdateGamePad();
  }

  public float gamePadMinimumDistanceFactor = 1f;

  /// <summary>
  /// All distances scale with height. Example: scale 2 gives a stopping distance of 0.2 plus
  /// stoppingDistMod, a wall ray of 10 with limit 12, a gamepad minimum of 0.2, a target sample
  /// distance of 40 and a probe length of 20.
  /// </summary>
  private void UpdateWalkParametrs()
  {
    if (agent != null)
      agent.stoppingDistance = (transform.localScale.y * 0.1f) + stoppingDistMod;
    if (wallRaycaster != null)
    {
      wallRaycaster.rayDistance = transform.localScale.y * 5;
      wallRaycaster.wallRayDistanceLimit = wallRaycaster.rayDistance * 1.2f;
    }
    gamePadMinimumDistanceFactor = transform.localScale.y * 0.1f;
    TargetSampleDistance = transform.localScale.y * 20;
    gamePadSearchMagnifier = transform.localScale.y * 10;
  }

  public bool allowGamePadCtrl = true;
  public float gamePadSearchMagnifier = 10f;

  private Vector3 lastNormal = Vector3.zero;
  public bool GamePadCtrl
  {
    get { return gamePadCtrl; }
  }

  public bool AllowGamePadFromDetector = true;
  /// <summary>
  /// Set after a detector click; while set, the stick is ignored until it returns to neutral.
  /// </summary>
  protected bool waitForPadRelease = false;
  public bool WaitForPadRelease
  {
    get { return waitForPadRelease; }
    set { waitForPadRelease = value; }
  }
  bool gamePadCtrl = false;
  private float lastGamePadMagnitude = 0f;



  public bool AllowGamePadFromHint = true;
  private Vector3 lastLocalDir = Vector3.zero;
  private Vector3 lastFoundPadDir = Vector3.zero;
  private Vector3 lastFoundPoint = Vector3.zero;
  private Vector3 violettPadDir = Vector3.zero;
  private float lastDistance = 0;
  private float lastDot = 0;
  /// <summary>
  /// Optional; without it, UpdateWallRaycast never reports a wall.
  /// </summary>
  public WallRaycaster wallRaycaster = null;

  /// <summary>
  /// Turns stick input into walk targets. The stick is made camera-relative, then a probe marches
  /// from the character along that direction, following floor height on the Path layer, until it
  /// meets a wall, a gap or its full length. The end point becomes a navmesh click, and releasing
  /// the stick starts braking.
  /// </summary>
  private void UpdateGamePad()
  {
    if (Platform.InputManagerScript.UseMouseAndKeyboard || AdventureScene.Instance.gameUI.pause.IsPaused)
      return;

    if(!AdventureScene.Instance.gameUI.inventory.BlockHeroMovement && AllowGamePadFromHint && allowGamePadCtrl && !superGui.mobileBusyIcon.IsVisible && AdventureScene.Instance.CanPlayCutscene)
    {
      float x = Platform.InputManagerScript.movement.x;
      float z = Platform.InputManagerScript.movement.y;

      // Dead zone of 0.05 on each axis.
      bool anyMovement = (Mathf.Abs(x) > 0.05f || Mathf.Abs(z) > 0.05f);
      if (!waitForPadRelease && anyMovement)
      {
        // The stick magnitude becomes the walk speed in UpdateNavmeshWalk.
        lastGamePadMagnitude = new Vector2(x, z).magnitude;

        float DetectionHeight = 2 * transform.localScale.y;
        float maxDist = gamePadSearchMagnifier;

        gamePadCtrl = true;

        Vector3 dir = transform.position;

        Vector3 localDir = new Vector3(x, 0, z).normalized;
        Vector3 globalDir = Camera.main.transform.TransformDirection(localDir);

        violettPadDir = globalDir;

        bool wallFound = false;

        // A wall point found earlier is reused while the stick stays held.
        if (pointFound)
        {
          dir = lastFoundPoint;
        }
        else
        {
          // Ten steps of gamePadSearchMagnifier / 10; for example, scale 1 gives 1-unit steps over
          // 10 units, with floor rays of 2 units up and down.
          Vector3 search = dir;
          int iterations = 10;
          float step = maxDist / iterations;
          RaycastHit hitInfo;

          float upDist = float.MaxValue, downDist = float.MaxValue;
          Vector3 upPoint = Vector3.zero, downPoint = Vector3.zero;

          for (int i = 0; i < iterations; i++)
          {

            bool foundPoint = false;

            // A wall within the next step ends the march at the floor under the current point.
            if (Physics.Raycast(search, globalDir, out hitInfo, step, 1 << GlobalLayers.Wall))
            {
              wallFound = true;
              Vector3 wallPoint = hitInfo.point;
          
              if (Physics.Raycast(search, Vector3.down, out hitInfo, DetectionHeight, 1 << GlobalLayers.Path))
              {
                downPoint = hitInfo.point;
                downDist = Vector3.Distance(search, downPoint);
                foundPoint = true;
              }

              if (Physics.Raycast(search, Vector3.up, out hitInfo, DetectionHeight, 1 << GlobalLayers.Path))
              {
                upPoint = hitInfo.point;
                upDist = Vector3.Distance(search, upPoint);
                foundPoint = true;
              }

              if (!foundPoint)
              {
                search = wallPoint;
              }
              else if (upDist < float.MaxValue && upDist < downDist)
              {
                search = upPoint;
              }
              else if(downDist < float.MaxValue && downDist < upDist)
              {
                search = downPoint;
              }
              break;
            }

            // After each step the point moves onto the nearer floor hit above or below, so the
            // probe follows slopes and stairs; no floor in either direction ends the march.
            search += globalDir * step;
            upDist = float.MaxValue; downDist = float.MaxValue;

            if (Physics.Raycast(search, Vector3.down, out hitInfo, DetectionHeight, 1 << GlobalLayers.Path))
            {
              downPoint = hitInfo.point;
              downDist = Vector3.Distance(search, downPoint);
              foundPoint = true;
            }

            if (Physics.Raycast(search, Vector3.up, out hitInfo, DetectionHeight, 1 << GlobalLayers.Path))
            {
              upPoint = hitInfo.point;
              upDist = Vector3.Distance(search, upPoint);
              foundPoint = true;
            }

            if (!foundPoint)
            {
          
              break;
            }

            if (upDist < float.MaxValue && upDist < downDist)
            {
              Debug.DrawLine(search, upPoint, Color.red);
              search = upPoint;
            }
            if (downDist < float.MaxValue && downDist < upDist)
            {
              Debug.DrawLine(search, downPoint, Color.red);
              search = downPoint;
            }
          }

          dir = search;
        }

        lastLocalDir = localDir;


        // New targets are issued every fifth frame, or at once when a wall was hit.
        if (Time.frameCount % 5 == 0 || wallFound)
        {
          lastPosition = transform.position;
          OnGamePadNavMeshClicked(dir);
          lastFoundPoint = dir;

          UpdateWallRaycast();
          
        }
      }
      else if (!anyMovement)
      {
        // Releasing the stick clears the wall lock and the detector wait; if the stick was
        // steering, braking starts from its magnitude clamped to 0.5..0.8, at rate 2.
        pointFound = false;
        waitForPadRelease = false;

        if(gamePadCtrl)
        {
          gamePadCtrl = false;
          violettIsBreaking = true;
          startBreakSpeed = Mathf.Clamp(lastGamePadMagnitude, 0.5f, 0.8f);
          breakSpeed = 2;
        }
      }

    }
  }




  /// <summary>
  /// While true, UpdateNavmeshWalk takes its speed from ViolettBreaking instead of from the
  /// remaining distance.
  /// </summary>
  public bool violettIsBreaking = false;
  private float startBreakSpeed = 0;
  private float breakSpeed = 0;
  private bool waitForFixedUpdate = false;

  /// <summary>
  /// Ramps the speed down by breakSpeed per second and ends the walk below 0.05. Example: 0.8 at
  /// rate 2 lasts about 0.375 s. During a cutscene with a rotation target, it turns to face that
  /// target instead of stopping.
  /// </summary>
  private float ViolettBreaking()
  {
    startBreakSpeed -= Time.deltaTime * breakSpeed;
    if(startBreakSpeed < 0.05f)
    {
      violettIsBreaking = false;
      if(!CutsceneManager.Instance.IsPlaying)
      {
        Stop();
        return 0;
      }
      else if(rotationTarget != null)
      {
        SetState(State.Rotating);
        return 0;
      }
      else
      {
        Stop();
        return 0;
      }
      
    }

    return startBreakSpeed;
  }

  /// <summary>
  /// Releases the NavmeshWalk hold that SetPath sets.
  /// </summary>
  void FixedUpdate()
  {
    waitForFixedUpdate = false;
  }

  private bool pointFound = false;
  private Vector3 lastPosition;

  /// <summary>
  /// Probes for a wall along the stick direction. A hit is kept only if it lies on the same side of
  /// the character as the previous found point, meaning the dot of the two offsets is not negative.
  /// It then becomes lastFoundPoint, and the march is skipped until the stick is released or the
  /// probe misses.
  /// </summary>
  private bool UpdateWallRaycast()
  {
    bool wallFound = false;
    if(wallRaycaster != null)
    {
      Vector3 wallPos = Vector3.zero;
      wallFound = wallRaycaster.Raycast(out wallPos, violettPadDir);
      if (wallFound)
      {
        if (Vector3.Dot(transform.position - lastFoundPoint, transform.position - wallPos) > -0.0001f)
        {
          pointFound = true;
          lastFoundPoint = wallPos;
          lastFoundPadDir = lastLocalDir;
        }
        else
        {
          wallFound = false;
          pointFound = false;
        }
      }
      else
      {
        pointFound = false;
      }
    }
    return wallFound;
  }

  /// <summary>
  /// Sets the animator root rotation as well, so the next root-motion update does not restore the
  /// old facing.
  /// </summary>
  public void SetRotation(Quaternion rotation)
  {
    transform.rotation = rotation;
    animator.rootRotation = rotation;
  }

  
  /// <summary>
  /// Called by path triggers. With stopNpc, the path triggers are switched off and a moving
  /// character brakes from its current speed at rate 4; a still character turns to the rotation
  /// target or stops with signals. Without stopNpc, only WalkFinished fires and walking continues.
  /// </summary>
  public void OnNavmeshTrigger(ViolettNavmeshTrigger violettNavmeshTrigger, bool stopNpc)
  {
    if (stopNpc)
    {
      if (currentPath != null)
      {
        currentPath.SetTriggersEnabled(false);
        currentPath = null;
      }
      if (rotationTarget != null)
      {
        if (agent.velocity.magnitude > 0.01f)
        {
          violettIsBreaking = true;
          startBreakSpeed = prevSpeed;
          breakSpeed = 4;
        }
        else
        {
          SetState(State.Rotating, false);
        }
      }
      else if (agent.velocity.magnitude > 0.01f)
      {
        violettIsBreaking = true;
        startBreakSpeed = prevSpeed;
        breakSpeed = 4;
      }
      else
      {
        Stop(true);
      }

    }
    else
    {
      if (currentPath != null)
      {
        currentPath.SetTriggersEnabled(false);
        currentPath = null;
      }
      OnWalkFinished();
    }
  }

  /// <summary>
  /// Plays one of five step clips chosen at random (index 0 to 4) at half volume.
  /// </summary>
  private void PlayFootstepSound()
  {
    SoundPlayer point = SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx | SoundSystem.SoundPlayFlags.Custom, string.Format("kroki/krok{0}", UnityEngine.Random.Range(0, 5)));
    if (point != null)
    {
      point.Volume = 0.5f;
      point.AdjustCustomVolume(1f);
    }
  }

  /// <summary>
  /// Starts the looped sound, which keeps playing until the next SetState clears
  /// shouldPlayTelekinesis.
  /// </summary>
  private void PlayTelekinesisSound()
  {
    shouldPlayTelekinesis = true;
    StartCoroutine("TelekinesisSound");
  }

  private SoundPlayer telekinesisPlayer;
  private bool shouldPlayTelekinesis = false;

  private void PlayNo()
  {
    SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "nope");
  }

  private void PlayLevitationSound()
  {
    SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "lewitacja");
  }

  /// <summary>
  /// Waits one frame at a time while shouldPlayTelekinesis stays set, then stops the clip.
  /// </summary>
  IEnumerator TelekinesisSound()
  {
    SoundPlayer player = SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx | SoundSystem.SoundPlayFlags.Custom, "Telekineza");
    while (shouldPlayTelekinesis)
    {
      yield return 0;
    }
    player.Stop(false);
  }
}
