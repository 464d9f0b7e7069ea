/*
 * Drives the mole NPC: a separate moveAnimation moves or turns the mover transform, while the
 * mole's own Walk clip plays at a speed measured from that motion each frame. RotateToViolett and
 * Walk start a movement clip with the walk speed at zero. Animation events passed to
 * AnimationFinnished switch speed sampling and return the mole to idle. On start, saved variable
 * 2801 chooses the mole's pose and whether the ladder collider is active.
 */
using UnityEngine;

public class BudowaKretMondrala : AdventureNPC
{
	public Animation moveAnimation;
	public Transform mover;
	AnimationState walkState;

	private bool getSpeedFromWalk;
	private bool getSpeedFromRotate;
	private Vector3 lastPosition;
	private Quaternion lastRotation;
	public Collider ladderCollider;

	

	public enum KretState
	{
		RotateViolett,
		RotateDefault,
		WalkAway,
		WalkReturn
	}

	public override void OnInitialize()
	{
		base.OnInitialize();
		moveAnimation.gameObject.GetComponent<OnAnimationEvent>().onAnimationEvent += AnimationFinnished;
		SetOnPosition();
	}

	public override void Update()
	{
		base.Update();
		if(getSpeedFromWalk == true)
		{
			// Speed is measured, not set: 0.02 units moved in a 0.02 s frame is 1 unit/s and gives
			// a walk speed of 2, and turning 90 degrees per second gives 0.9.
			float speed = (Vector3.Distance(lastPosition, mover.position))/ Time.deltaTime;
			lastPosition = mover.position;
			walkState.speed = speed * 2;
		}
		if(getSpeedFromRotate == true)
		{
			float speed = (Quaternion.Angle(lastRotation, mover.rotation)) / Time.deltaTime;
			lastRotation = mover.rotation;
			walkState.speed = speed * 0.01f;
		}
	}

	void SetOnPosition()
	{
		walkState = GetComponent<Animation>()["Walk"];
		if(AdventureManager.Instance.GetVariable(2801) == 9)
		{
			moveAnimation.GetComponent<Animation>()["WalkReturn"].clip.SampleAnimation(moveAnimation.gameObject, 0);
			ladderCollider.enabled = false;
		}else{
			moveAnimation.GetComponent<Animation>()["WalkAway"].clip.SampleAnimation(moveAnimation.gameObject, 0);
			ladderCollider.enabled = true;
		}
	}

	public void RotateToViolett(string s, int p)
	{
		GetComponent<Animation>().CrossFade("Walk");
		walkState.speed = 0f;
		if(p == 0)
		{
			moveAnimation.Play("RotateToViolett");
		}else{
			moveAnimation.Play("RotateToDefault");
		}
	}

	public void Walk(string s, int p)
	{
		GetComponent<Animation>().CrossFade("Walk");
		walkState.speed = 0f;
		if(p == 0)
		{
			SetColliderEnabled(false);
			moveAnimation.Play("WalkAway");
		}else{
			SetColliderEnabled(true);
			moveAnimation.Play("WalkReturn");
		}
	}

	void AnimationFinnished(int id)
	{
		// Event ids 0 to 3 match the KretState values. Event 12 switches sampling to position and
		// 11 to rotation, and any other id stops it. The current pose is stored when sampling
		// starts, so the first measured frame does not count the whole move.
		if(id == (int)KretState.RotateDefault){
			idleBehaviour.StartIdle("Base");
		}
		if(id == (int)KretState.RotateViolett){
			GetComponent<Animation>().CrossFade("Idle4");
		}
		if(id == (int)KretState.WalkAway){
			idleBehaviour.StartIdle("Base");
		}
		if(id == (int)KretState.WalkReturn){
			idleBehaviour.StartIdle("Base");
		}



		if(id == 12)
		{
			getSpeedFromWalk = true;
			getSpeedFromRotate = false;
			lastPosition = mover.position;
		}else if(id == 11)
		{
			getSpeedFromWalk = false;
			getSpeedFromRotate = true;
			lastRotation = mover.rotation;
		}else{
			getSpeedFromWalk = false;
			getSpeedFromRotate = false;
		}
	}
}
