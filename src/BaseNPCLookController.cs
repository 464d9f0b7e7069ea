/*
 * Abstract base for controllers that turn an NPC toward a target; state names the phases, and
 * SetTarget can switch at once through now.
 */
using UnityEngine;

public abstract class BaseNPCLookController : MonoBehaviour
{
    public abstract UnityEngine.Transform Target { get; }
    public enum ControllerState {
        Forward,
        LookingAtTarget,
        TransitionLookAtTarget1ToTarget2,
        TransitionForwardToLookingAt,
        TransitionLookingAtToForward
    }
    public ControllerState state;

    public abstract void SetTarget(Transform tr, bool now = false);
}
