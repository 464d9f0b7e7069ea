/*
 * Moves the player character onto and off the motor boat by following the animator's tagged
 * states. Each jump method sets a custom animation number and a direction. OnAnimatorMoveEvent
 * then places the character from the tagged state's normalized time, and OnObjectUpdateEvent
 * clears the number once the animator starts the matching transition. Reaching turn going in, or
 * idle going out, raises a flag that Update turns into a call on ControllerWyspa.
 * Boat.OnAnimatorMoveEvent reads sitTransform and standBackTransform from here to place the
 * character during the turn.
 */
using UnityEngine;

public class GrasshopperBoatJumpBridge : AttachedToObject
{		
	public Transform jumpTargetTransform;
	public Transform sitTargetTransform;
	public Elevator Winda;
	public Transform sitTransform;
	public Transform standTransform;
	public Transform standBackTransform;
	public WyspaController ControllerWyspa;
	
	private JumpDirection Direction;
	private bool AttachToGrasshopper;
	private bool AttachToWalkmesh;
	private float currTime;
	private Vector3 deltaPosition;
	private Vector3 startPosition;
	
	public GrasshopperBoatJumpBridge()
	{
	}
	
	public void JumpToBoat()
	{
		AttachToGrasshopper = false;
		AttachToWalkmesh = false;
		Direction = JumpDirection.DIRECTION_JUMP_IN;
		// Captured so the jump-in lerp starts where the character stood. JumpFromBoat does not
		// need it because the way out starts from sitTransform.
		startPosition = ViolettController.transform.position;
		animator.SetInteger(customAnimationId, 84);
	}
	
	public void JumpFromBoat()
	{
		AttachToGrasshopper = false;
		AttachToWalkmesh = false;
		Direction = JumpDirection.DIRECTION_JUMP_OUT;
		animator.SetInteger(customAnimationId, 83);
	}
	
	public override void OnObjectUpdateEvent()
	{
		if (Direction == JumpDirection.DIRECTION_JUMP_OUT)
		{
			// Reset to 0 as soon as the target state is next, so the integer does not trigger the
			// same transition again.
			if (animator.GetNextAnimatorStateInfo(0).IsTag("jump"))
			{
				animator.SetInteger(customAnimationId, 0);
			}
			else if (animator.GetNextAnimatorStateInfo(0).IsTag("stand"))
			{
				animator.SetInteger(customAnimationId, 0);
			}
		}
		if (Direction == JumpDirection.DIRECTION_JUMP_IN)
		{
			if (animator.GetNextAnimatorStateInfo(0).IsTag("jump"))
			{
				animator.SetInteger(customAnimationId, 0);
			}
			if (animator.GetNextAnimatorStateInfo(0).IsTag("sit"))
			{
				animator.SetInteger(customAnimationId, 0);
			}
		}
	}
	
	public override void OnAnimatorMoveEvent()
	{
		AnimatorStateInfo TagStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		AnimatorStateInfo CurrentStateInfo = animator.GetNextAnimatorStateInfo(0);
		if (Direction == JumpDirection.DIRECTION_JUMP_IN)
		{
			// Read as (in transition and next is jump) or current is jump. When both states carry
			// the tag, the next state's time wins. It is clamped to 1 because normalizedTime keeps
			// growing past one play of the clip. Example: 0.25 puts the character a quarter of the
			// way from startPosition to standTransform.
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
				if (l_NormalizedTime > 1f)
				{
					l_NormalizedTime = 1f;
				}
				ViolettController.transform.rotation = animator.rootRotation;
				ViolettController.transform.position = Vector3.Lerp(startPosition, standTransform.position, l_NormalizedTime);
			}
			else if (animator.IsInTransition(0) && animator.GetNextAnimatorStateInfo(0).IsTag("turn") || animator.GetCurrentAnimatorStateInfo(0).IsTag("turn"))
			{
				AttachToGrasshopper = true;
			}
		}
		else if (Direction == JumpDirection.DIRECTION_JUMP_OUT)
		{
			if (animator.IsInTransition(0) && animator.GetNextAnimatorStateInfo(0).IsTag("stand") || animator.GetCurrentAnimatorStateInfo(0).IsTag("stand"))
			{
				float l_NormalizedTime_0 = 0f;
				if (TagStateInfo.IsTag("stand"))
				{
					l_NormalizedTime_0 = TagStateInfo.normalizedTime;
				}
				if (CurrentStateInfo.IsTag("stand"))
				{
					l_NormalizedTime_0 = CurrentStateInfo.normalizedTime;
				}
				if (l_NormalizedTime_0 > 1f)
				{
					l_NormalizedTime_0 = 1f;
				}
				// Blends from sitTransform to standTransform, so at 1 the character stands exactly
				// at standTransform before the jump takes over.
				ViolettController.transform.rotation = Quaternion.Slerp(sitTransform.rotation, standTransform.rotation, l_NormalizedTime_0);
				ViolettController.transform.position = Vector3.Lerp(sitTransform.position, standTransform.position, l_NormalizedTime_0);
			}
			else if (animator.IsInTransition(0) && animator.GetNextAnimatorStateInfo(0).IsTag("jump") || animator.GetCurrentAnimatorStateInfo(0).IsTag("jump"))
			{
				ViolettController.transform.rotation = animator.rootRotation;
				// Root motion is applied at twice the animator's step, so a delta of 0.01 moves
				// the character 0.02.
				ViolettController.transform.position += animator.deltaPosition * 2.0f;
			}
			else if (animator.GetCurrentAnimatorStateInfo(0).IsTag("idle"))
			{
				AttachToWalkmesh = true;
			}
		}
	}
	
	public void Update()
	{
		// Flags are set inside the animator callback and acted on here, outside it. Each flag is
		// cleared before its controller call.
		if (AttachToGrasshopper)
		{
			AttachToGrasshopper = false;
			ControllerWyspa.AttachToGrasshopperBoat();
		}
		if (AttachToWalkmesh)
		{
			AttachToWalkmesh = false;
			ControllerWyspa.AttachToWalkmesh();
		}
	}
}
