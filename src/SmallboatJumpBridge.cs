/*
 * Moves the player character into the rowing boat and back out onto Winda by reading the
 * animator's tagged states. Going in, the jump runs from the recorded start to
 * jumpTargetTransform, the turn blends from jumpTargetTransform to sitTargetTransform, and the sit
 * state raises a flag. Going out, the jump runs from jumpTargetTransform to Winda.downPosition and
 * raises a flag once its time passes 1. Update turns each flag into one Controller call.
 */
using UnityEngine;

public class SmallboatJumpBridge : AttachedToObject
{		
	public Transform jumpTargetTransform;
	public Transform sitTargetTransform;
	public Elevator Winda;
	
	private Vector3 startPosition;
	private bool AttachToSmallBoat;
	private bool AttachToElevator;
	private JumpDirection Direction;
	private float currTime;
	private Vector3 deltaPosition;
	
	public SmallboatJumpBridge()
	{
	}
	
	public void JumpToBoat()
	{
		AttachToSmallBoat = false;
		AttachToElevator = false;
		animator.SetInteger(customAnimationId, 84);
		startPosition = ViolettController.transform.position;
		Direction = JumpDirection.DIRECTION_JUMP_IN;
	}
	
	public void JumpFromBoat()
	{
		AttachToSmallBoat = false;
		AttachToElevator = false;
		animator.SetInteger(customAnimationId, 83);
		startPosition = ViolettController.transform.position;
		Direction = JumpDirection.DIRECTION_JUMP_OUT;
	}
	
	public override void OnObjectUpdateEvent()
	{
		base.OnObjectUpdateEvent();
		// Clears the custom number once the next state is jump or stand, in either direction, so
		// the trigger set by JumpToBoat or JumpFromBoat fires only once.
		if (animator.GetNextAnimatorStateInfo(0).IsTag("jump"))
		{
			animator.SetInteger(customAnimationId, 0);
		}
		else if (animator.GetNextAnimatorStateInfo(0).IsTag("stand"))
		{
			animator.SetInteger(customAnimationId, 0);
		}
	}
	
	public override void OnAnimatorMoveEvent()
	{
		base.OnAnimatorMoveEvent();
		AnimatorStateInfo TagStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		AnimatorStateInfo CurrentStateInfo = animator.GetNextAnimatorStateInfo(0);
		if (Direction == JumpDirection.DIRECTION_JUMP_IN)
		{
			if (animator.IsInTransition(0) && animator.GetNextAnimatorStateInfo(0).IsTag("jump") || animator.GetCurrentAnimatorStateInfo(0).IsTag("jump"))
			{
				float l_NormalizedTime = 0f;
				if (TagStateInfo.IsTag("jump"))
				{
					l_NormalizedTime = TagStateInfo.normalizedTime;
				}
				if (CurrentStateInfo.IsTag("jump"))
				{
					l_NormalizedTime = CurrentStateInfo.normalizedTime;
				}
				// Clamped because normalizedTime goes past 1 while the state holds. The lerp then
				// stays at its end point.
				if (l_NormalizedTime > 1f)
				{
					l_NormalizedTime = 1f;
				}
				ViolettController.transform.rotation = animator.rootRotation;
				ViolettController.transform.position = Vector3.Lerp(startPosition, jumpTargetTransform.position, l_NormalizedTime);
			}
			else if (animator.IsInTransition(0) && animator.GetNextAnimatorStateInfo(0).IsTag("turn") || animator.GetCurrentAnimatorStateInfo(0).IsTag("turn"))
			{
				float l_NormalizedTime_0 = 0f;
				if (TagStateInfo.IsTag("turn"))
				{
					l_NormalizedTime_0 = TagStateInfo.normalizedTime;
				}
				if (CurrentStateInfo.IsTag("turn"))
				{
					l_NormalizedTime_0 = CurrentStateInfo.normalizedTime;
				}
				if (l_NormalizedTime_0 > 1f)
				{
					l_NormalizedTime_0 = 1f;
				}
				// Example: at normalized time 0.5 the character is halfway between
				// jumpTargetTransform and sitTargetTransform in both position and rotation. An
				// upward normal is passed on every step.
				ViolettController.transform.rotation = Quaternion.Slerp(jumpTargetTransform.rotation, sitTargetTransform.rotation, l_NormalizedTime_0);
				ViolettController.transform.position = Vector3.Lerp(jumpTargetTransform.position, sitTargetTransform.position, l_NormalizedTime_0);
				ViolettController.OverrideNormal(Vector3.up);
			}
			else if (animator.IsInTransition(0) && animator.GetNextAnimatorStateInfo(0).IsTag("sit") || animator.GetCurrentAnimatorStateInfo(0).IsTag("sit"))
			{
				AttachToSmallBoat = true;
			}
		}
		else if (Direction == JumpDirection.DIRECTION_JUMP_OUT)
		{
			if (animator.IsInTransition(0) && animator.GetNextAnimatorStateInfo(0).IsTag("jump") || animator.GetCurrentAnimatorStateInfo(0).IsTag("jump"))
			{
				float l_NormalizedTime_1 = 0f;
				if (TagStateInfo.IsTag("jump"))
				{
					l_NormalizedTime_1 = TagStateInfo.normalizedTime;
				}
				if (CurrentStateInfo.IsTag("jump"))
				{
					l_NormalizedTime_1 = CurrentStateInfo.normalizedTime;
				}
				// The elevator flag is raised only after the time passes 1, so the last placement
				// lands exactly on Winda.downPosition before Update hands over.
				if (l_NormalizedTime_1 > 1f)
				{
					l_NormalizedTime_1 = 1f;
					AttachToElevator = true;
				}
				ViolettController.transform.rotation = animator.rootRotation;
				// The way out starts from jumpTargetTransform, not from the startPosition recorded
				// in JumpFromBoat.
				ViolettController.transform.position = Vector3.Lerp(jumpTargetTransform.position, Winda.downPosition, l_NormalizedTime_1);
				ViolettController.OverrideNormal(Vector3.up);
			}
		}
	}
	
	public void Update()
	{
		// Each flag is cleared before its Controller call, so a flag set once leads to one call.
		if (AttachToSmallBoat)
		{
			AttachToSmallBoat = false;
			Controller.AttachToSmallBoat();
		}
		if (AttachToElevator)
		{
			AttachToElevator = false;
			Controller.AttachToElevator();
		}
	}
}
