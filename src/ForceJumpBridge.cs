/*
 * Runs a force-jump by writing a custom animation number to the animator each object update,
 * turning on CurveMover once the jump reaches its jump_idle state, and finishing once CurveMover
 * has no path left.
 */
using System;
using UnityEngine;

public class ForceJumpBridge : AttachedToObject
{		
	private ForceJumpDirection Direction;
	public Transform EntryA;
	public Transform EntryB;
	
	private VectorInterpolator FlyPosition = new VectorInterpolator();
	
	public ForceJumpBridge()
	{
	}
	
	public void SetJumpDirection(ForceJumpDirection direction)
	{
		Direction = direction;
	}
	
	public override void Awake()
	{
		Type = AttachedToType.ForceJumpBridge;
		base.Awake();
	}

	public void Start()
	{
		FlyPosition.SetPeriod(2f);
	}
	
	public void Update()
	{
	}
	
	private void OnForceJumpFinished()
	{
		EnableUpdate(false);
		Controller.OnGoingOutFinished(this);
		Controller.OnForceJumpFinished(Direction);
	}
	
	private void OnForceJumpStarted()
	{
		// Any other direction leaves FlyPosition's start and end values as they were.
		if (Direction == ForceJumpDirection.DIRECTION_AB)
		{
			FlyPosition.StartValue = EntryA.position;
			FlyPosition.EndValue = EntryB.position;
		}
		else if (Direction == ForceJumpDirection.DIRECTION_BA)
		{
			FlyPosition.StartValue = EntryB.position;
			FlyPosition.EndValue = EntryA.position;
		}
	}
	
	public override void StartInSequence()
	{
		base.StartInSequence();
		// Stored rather than sent now: OnObjectUpdateEvent writes customAnimation to the animator
		// every update until the transition into jump_start clears it to 0.
		customAnimation = 63;
	}
	
	public override void StartOutSequence()
	{
		base.StartOutSequence();
		animator.SetInteger(customAnimationId, 64);
	}
	
	public override void OnAnimatorMoveEvent()
	{
		base.OnAnimatorMoveEvent();
	}
	
	public override void OnObjectUpdateEvent()
	{
		base.OnObjectUpdateEvent();
		if (animator.GetNextAnimatorStateInfo(0).IsTag("jump_start"))
		{
			customAnimation = 0;
		}
		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("jump_idle"))
		{
			CurveMover.enabled = true;
		}
		// CurveMover running with a null curvePath counts as the end of the flight. Finishing
		// turns off updates, then reports to Controller, first OnGoingOutFinished and then
		// OnForceJumpFinished.
		if (CurveMover.enabled && CurveMover.curvePath == null)
		{
			OnForceJumpFinished();
		}
		animator.SetInteger(customAnimationId, customAnimation);
	}
}
