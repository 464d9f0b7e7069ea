/*
 * Flies the NPC along one of two curve paths and then lands it. PrepareToFly resets the NPC and
 * turns off its own control. It subscribes to the NPC's animator and object update events, sets
 * custom animation value 131 and schedules Fly after 0.6 seconds. Fly starts the chosen curve at
 * the NPC's current spot, and Update then eases the mover's speed multiplier toward a target
 * speed. When the end is reached, the landing value 132 is set and a game variable changes half a
 * second later. EnableController removes the event handlers, so it must follow PrepareToFly.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.AI;

public class StalagnatLot : AdventureItem
{
	public NPCController npcController;
	public CurvePaths curveLeft;
	public CurvePaths curveRight;

		
	/// <summary>
	/// Taken from the NPC's GameObject in OnInitialize, so OnInitialize must run before
	/// PrepareToFly.
	/// </summary>
	CurvePathMover curveMover;

	int customAnimationId;
	int customAnimation;
	int direction;
	bool isFlying;
	
	float targetSpeed;
	float startSpeed;
	float lerpTime;
	
	public override void OnInitialize()
	{
		base.OnInitialize();
		
		customAnimationId = Animator.StringToHash("CustomAnimation");
		curveMover = npcController.GetComponent<CurvePathMover>();
	}
	
	public void PrepareToFly(string s, int direction)
	{		
		npcController.Reset();
		
		npcController.AnimatorUpdated += OnAnimationUpdate;	
		npcController.ObjectUpdated += OnObjectUpdate;
		
		npcController.DisableController();
		
		curveMover.looker.enabled = false;
		
		this.direction = direction;
		
		customAnimation = 131;
		npcController.Animator.SetInteger(customAnimationId, customAnimation);
		
		Invoke("Fly", 0.6f);
	}
	
	public override void Update()
	{
		base.Update();
		
		if(isFlying)
		{
			// lerpTime grows by one per second and Mathf.Lerp clamps it, so the speed reaches its
			// target after one second. For example, easing from 0.01 to 0.022 gives 0.016 after
			// half a second and then stays at 0.022.
			lerpTime += Time.deltaTime * 1;
			
			curveMover.speedMult = Mathf.Lerp(startSpeed, targetSpeed, lerpTime);
		}
	}
	
	public void Fly()
	{
		// Direction 0 picks the right curve, and every other value picks the left one.
		if(direction == 0)
		{
			// Moving the first waypoint onto the NPC makes the curve start where the NPC stands,
			// so the flight begins without a jump.
			curveRight.waypoints[0].transform.position =  npcController.transform.position;
			curveRight.waypoints[1].operations.ExecuteOperation += NodeReached;
			curveMover.Reached += EndReached;
			
			curveMover.curvePaths.Add(curveRight);
		}
		else
		{
			curveLeft.waypoints[0].transform.position = npcController.transform.position;
			curveLeft.waypoints[1].operations.ExecuteOperation += NodeReached;
			curveMover.Reached += EndReached;
			
			curveMover.curvePaths.Add(curveLeft);
		}
		
		curveMover.speedMult = 0.01f;
		targetSpeed = 0.022f;
		startSpeed = curveMover.speedMult;
		lerpTime = 0;
		isFlying = true;	
		
	}
	
	
	/// <summary>
	/// Runs when waypoint 1's operation fires and restarts the one-second ease from the current
	/// speed down to 0.015.
	/// </summary>
	void NodeReached()
	{
		targetSpeed = 0.015f;
		startSpeed = curveMover.speedMult;
		lerpTime = 0;
	}
	
	
	void EndReached()
	{	
		// Acts only once the mover reports no current path. Reached events that come while a path
		// is still set are ignored.
		if(curveMover.curvePath == null)
		{
			// The new value reaches the animator through OnObjectUpdate on the next object update.
			customAnimation = 132;
			Invoke("LandOnGround", 0.5f);		
			
			isFlying = false;
		}
		
	}
	
	
	void LandOnGround()
	{
		AdventureManager.Instance.SetVariable(30394,0);
	}
	
	public void EnableController(string s, int p)
	{		
		npcController.EnableController();
		
		npcController.AnimatorUpdated -= OnAnimationUpdate;	
		npcController.ObjectUpdated -= OnObjectUpdate;
		curveMover.Reached -= EndReached;
		
		curveMover.looker.enabled = true;
	}
	
	public void OnAnimationUpdate()
	{	
		// The mover steps only on animator updates, so curve movement keeps time with the
		// animation.
		curveMover.MakeMove();
	}
	
	void OnObjectUpdate()
	{
		// The value is written on every object update. Once the animator moves into a state tagged
		// "custom", it is reset to 0 so the same custom animation is not started again.
		if(npcController.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
			customAnimation = 0;
			
		npcController.Animator.SetInteger(customAnimationId, customAnimation);	
	}
}
