/*
 * Drives an Animator's look-at so the NPC's head turns toward a Transform and back with smooth
 * blending. SetTarget only changes state; UpdateController, run each frame from Update or by an
 * outside caller when externalUpdate is set, applies it. The weight eases from 0 to 1 going in,
 * holds at 1, and eases back to 0 toward the last smoothed target point when released. The aimed
 * point trails the target through Position and is raised by npcHeightDiff to follow scale changes.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class NPCLookAtController : BaseNPCLookController {
    public Animator npcAnimator;
    public Transform lookTarget = null;
    public float npcHeight = 5.003f;
    public bool externalUpdate = false;

    /// <summary>
    /// Recomputed every update from npcHeight and the x scale: at scale 0.8 it is 5.003 * 0.2,
    /// about 1.0 upward, and at scale 1 it is 0.
    /// </summary>
    public float npcHeightDiff;
    private Vector3 lastTargetPos = Vector3.zero;
    public float weight;
    public float TurnSpeed = 3.0f;
    public float PositionLerpSpeed = 7.0f;
    
    public Transform headTransform = null;

    private const float LOOK_THRESHOLD = 0.1f;



    private Vector3 _currentTargetPos = Vector3.zero;


    public override Transform Target {
        get {
            return lookTarget;
        }
    }

    /// <summary>
    /// Every read moves the stored point one step toward lookTarget, so each read has a side
    /// effect, and the read throws if lookTarget is null.
    /// </summary>
    public Vector3 Position {
        get {
            _currentTargetPos = Vector3.Lerp(_currentTargetPos,
                lookTarget.position, Time.deltaTime * PositionLerpSpeed);
            return _currentTargetPos;
        }
    }

    void Start() {
        if (npcAnimator == null) {
            npcAnimator = GetComponent<Animator>();            
        }
    }

    public override void SetTarget(Transform target, bool now = false) {
        if (target == null) {
            switch (state) {
                case ControllerState.LookingAtTarget:
                    state = ControllerState.TransitionLookingAtToForward;
                    // The smoothed point is captured before lookTarget is cleared, since Position
                    // cannot be read once it is null and the fade-out aims at this fixed point.
                    lastTargetPos = Position;
                    weight = 1.0f;
                    lookTarget = null;
                    break;
                case ControllerState.TransitionLookingAtToForward:
                    // A second release during fade-out is ignored, so the fade keeps going.
                    return;
                default:
                    state = ControllerState.Forward;
                    break;
            }
        } else {
            // Weight restarts from 0 even when the NPC is already looking at something, so
            // switching targets fades in anew. During fade-out a new target is ignored, because
            // that state has no case here.
            switch (state) {
                case ControllerState.Forward:
                case ControllerState.LookingAtTarget:
                case ControllerState.TransitionForwardToLookingAt:
                    state = ControllerState.TransitionForwardToLookingAt;
                    lookTarget = target;
                    weight = 0.0f;
                    break;
            }
        }
    }

    void Update() {
        if (headTransform) {
            Debug.DrawRay(headTransform.position, headTransform.forward, Color.blue);
        }

        if (!externalUpdate) {
            UpdateController();
        }
    }

    private void UpdateTransitionForwardToLookingAt() {
        npcAnimator.SetLookAtPosition(Position + new Vector3(0.0f, npcHeightDiff, 0.0f)); // To jest z grubsza wysokosc twarzy
        // Weight - od 0 do 1
        // Leniwie zwiekszamy wage, aby uzyskac stopniowe rozpoczecie gledzenia
        weight = Mathf.Lerp(weight, 1.0f, Time.deltaTime * TurnSpeed);
        // With TurnSpeed 3 at 60 frames per second, each step closes about 5% of the gap. The
        // weight gets within LOOK_THRESHOLD of 1 after roughly 47 frames and then snaps to 1.
        if (Mathf.Abs(weight - 1.0f) < LOOK_THRESHOLD) {
            state = ControllerState.LookingAtTarget;
            weight = 1.0f;
        }

        npcAnimator.SetLookAtWeight(weight);
    }

    private void UpdateLookingAtTarget() {
        npcAnimator.SetLookAtPosition(Position + new Vector3(0.0f, npcHeightDiff, 0.0f)); // To jest z grubsza wysokosc twarzy
        npcAnimator.SetLookAtWeight(1.0f);
    }

    private void UpdateTransitionLookingAtToForward() {        
        npcAnimator.SetLookAtPosition(lastTargetPos + new Vector3(0.0f, npcHeightDiff, 0.0f));
        weight = Mathf.Lerp(weight, 0.0f, Time.deltaTime * TurnSpeed);
        if (Mathf.Abs(weight) < LOOK_THRESHOLD) {
            state = ControllerState.Forward;
            weight = 0.0f;
        }
        npcAnimator.SetLookAtWeight(weight);
    }

    public void UpdateController() {
        npcHeightDiff = npcHeight * (1 - transform.localScale.x);
        switch (state) {
            case ControllerState.Forward:
                break;
            case ControllerState.TransitionForwardToLookingAt:
                UpdateTransitionForwardToLookingAt();
                break;
            case ControllerState.LookingAtTarget:
                UpdateLookingAtTarget();
                break;
            case ControllerState.TransitionLookingAtToForward:
                UpdateTransitionLookingAtToForward();
                break;
        }
    }

}
