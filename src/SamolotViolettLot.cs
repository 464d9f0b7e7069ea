/*
 * Drives an NPC's plane takeoff. PrepareToFly takes the character out of normal control, hooks its
 * animator updates to step a CurvePathMover and sets custom animation 131, and after 0.6 s Fly
 * picks the right or left path. While flying, Update eases the path speed toward a target, and
 * waypoint 1 lowers that target. The end of the last path sets animation 132 and, 0.5 s later,
 * sets game variable 30441 to 0. EnableController must be called afterwards to remove the hooks.
 */
using UnityEngine;

public class SamolotViolettLot : AdventureItem
{
	public override void OnInitialize()
	{
		base.OnInitialize();
		this.customAnimationId = Animator.StringToHash("CustomAnimation");
		this.curveMover = this.npcController.GetComponent<CurvePathMover>();
	}

	public void PrepareToFly(string s, int direction)
	{
		this.npcController.Reset();
		// Each animator update advances the mover one step, so the path only progresses while
		// these handlers are attached.
		this.npcController.AnimatorUpdated += this.OnAnimationUpdate;
		this.npcController.ObjectUpdated += this.OnObjectUpdate;
		this.npcController.DisableController();
		this.curveMover.looker.enabled = false;
		this.direction = direction;
		this.customAnimation = 131;
		this.npcController.Animator.SetInteger(this.customAnimationId, this.customAnimation);
		base.Invoke("Fly", 0.6f);
	}

	public override void Update()
	{
		base.Update();
		if (this.isFlying)
		{
			// lerpTime grows twice as fast as real time, so each ramp reaches its target in 0.5 s;
			// Mathf.Lerp clamps past 1 and holds the target.
			this.lerpTime += Time.deltaTime * 2f;
			this.curveMover.speedMult = Mathf.Lerp(this.startSpeed, this.targetSpeed, this.lerpTime);
		}
	}

	public void Fly()
	{
		if (this.direction == 0)
		{
			// The path's first waypoint is moved to where the character stands, so the flight
			// starts without a jump.
			this.curveRight.waypoints[0].transform.position = this.npcController.transform.position;
			this.curveRight.waypoints[1].operations.ExecuteOperation += this.NodeReached;
			this.curveMover.Reached += this.EndReached;
			this.curveMover.curvePaths.Add(this.curveRight);
		}
		else
		{
			this.curveLeft.waypoints[0].transform.position = this.npcController.transform.position;
			this.curveLeft.waypoints[1].operations.ExecuteOperation += this.NodeReached;
			this.curveMover.Reached += this.EndReached;
			this.curveMover.curvePaths.Add(this.curveLeft);
		}
		// Takeoff ramp: 0.01 at the start to 0.06 after 0.5 s; NodeReached then eases from
		// whatever speed it finds down to 0.04.
		this.curveMover.speedMult = 0.01f;
		this.targetSpeed = 0.06f;
		this.startSpeed = this.curveMover.speedMult;
		this.lerpTime = 0f;
		this.isFlying = true;
	}

	private void NodeReached()
	{
		this.targetSpeed = 0.04f;
		this.startSpeed = this.curveMover.speedMult;
		this.lerpTime = 0f;
	}

	private void EndReached()
	{
		// Reached can fire for each path; the flight ends only when no path remains.
		if (this.curveMover.curvePath == null)
		{
			this.customAnimation = 132;
			base.Invoke("LandOnGround", 0.5f);
			this.isFlying = false;
		}
	}

	private void LandOnGround()
	{
		AdventureManager.Instance.SetVariable(30441, 0);
	}

	public void EnableController(string s, int p)
	{
		this.npcController.EnableController();
		this.npcController.AnimatorUpdated -= this.OnAnimationUpdate;
		this.npcController.ObjectUpdated -= this.OnObjectUpdate;
		this.curveMover.Reached -= this.EndReached;
		this.curveMover.looker.enabled = true;
	}

	public void OnAnimationUpdate()
	{
		this.curveMover.MakeMove();
	}

	private void OnObjectUpdate()
	{
		if (this.npcController.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
		{
			this.customAnimation = 0;
		}
		this.npcController.Animator.SetInteger(this.customAnimationId, this.customAnimation);
	}

	public NPCController npcController;

	public CurvePaths curveLeft;

	public CurvePaths curveRight;

	private CurvePathMover curveMover;

	private int customAnimationId;

	private int customAnimation;

	private int direction;

	private bool isFlying;

	private float targetSpeed;

	private float startSpeed;

	private float lerpTime;
}
