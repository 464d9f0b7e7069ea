/*
 * Moves an NPC along a ladder path. EnterOnLadder takes the character out of normal control, hooks
 * its animator updates to step its CurvePathMover and, after 0.4 s, adds the up or down path.
 * Custom animation values are pushed to the Animator on each object update. At the end of the last
 * path the value becomes 1, and 0.4 s later game variable 30396 is set to 0. EnableController must
 * follow to remove the hooks.
 */
using System.Collections;
using UnityEngine;

public class StalagnatDrabina : AdventureItem
{
	public override void OnInitialize()
	{
		base.OnInitialize();
		this.customAnimationId = Animator.StringToHash("CustomAnimation");
		this.curveMover = this.npcController.GetComponent<CurvePathMover>();
		// The Exit hint is set again after Read, so loading keeps it.
		this.hint = AdventureItemHintIcon.Exit;
	}

	public override void Read(GameBinaryReader reader)
	{
		base.Read(reader);
		this.hint = AdventureItemHintIcon.Exit;
	}

	public void EnterOnLadder(string s, int direction)
	{
		this.npcController.Reset();
		this.npcController.UpdateNormal = false;
		this.npcController.AnimatorUpdated += this.OnAnimationUpdate;
		this.npcController.ObjectUpdated += this.OnObjectUpdate;
		this.npcController.DisableController();
		AdventureManager.Instance.SetVariable(30396, 1);
		if (direction == 0)
		{
			this.curveUp.orientation[0].transform.rotation = this.npcController.transform.rotation;
			this.customAnimation = 120;
			// Only the upward climb listens to ladderOffOperation, which switches to animation 137
			// and unsubscribes itself.
			this.ladderOffOperation.ExecuteOperation += this.LadderOff;
			base.Invoke("MoveOnLadder", 0.4f);
		}
		else
		{
			this.curveDown.orientation[0].transform.rotation = this.npcController.transform.rotation;
			this.customAnimation = 136;
			base.Invoke("MoveOnLadder", 0.4f);
		}
		// direction is stored before MoveOnLadder and WaitFrame read it, 0.4 s and one frame
		// later.
		this.direction = direction;
		this.npcController.Animator.SetInteger(this.customAnimationId, this.customAnimation);
		base.StartCoroutine("WaitFrame");
	}

	private IEnumerator WaitFrame()
	{
		// One frame later, the rotation saved into the path's first orientation is put back on the
		// character.
		yield return null;
		if (this.direction == 0)
		{
			this.npcController.transform.rotation = this.curveUp.orientation[0].transform.rotation;
		}
		else
		{
			this.npcController.transform.rotation = this.curveDown.orientation[0].transform.rotation;
		}
		yield break;
	}

	private void MoveOnLadder()
	{
		this.curveMover.speedMult = 0.017f;
		if (this.direction == 0)
		{
			// The first waypoint is pinned to the character, so the path starts where it stands.
			this.curveUp.waypoints[0].transform.position = this.npcController.transform.position;
			this.curveMover.Reached += this.EndReached;
			this.curveMover.curvePaths.Add(this.curveUp);
		}
		else
		{
			this.curveDown.waypoints[0].transform.position = this.npcController.transform.position;
			this.curveMover.Reached += this.EndReached;
			this.curveMover.curvePaths.Add(this.curveDown);
		}
	}

	private void LadderOff()
	{
		this.ladderOffOperation.ExecuteOperation -= this.LadderOff;
		this.customAnimation = 137;
	}

	private void EndReached()
	{
		if (this.curveMover.curvePath == null)
		{
			this.customAnimation = 1;
			base.Invoke("ExitFromLadder", 0.4f);
		}
	}

	private void ExitFromLadder()
	{
		AdventureManager.Instance.SetVariable(30396, 0);
	}

	public void EnableController(string s, int p)
	{
		this.npcController.EnableController();
		this.npcController.AnimatorUpdated -= this.OnAnimationUpdate;
		this.npcController.ObjectUpdated -= this.OnObjectUpdate;
		this.npcController.UpdateNormal = true;
		this.curveMover.Reached -= this.EndReached;
	}

	public void OnAnimationUpdate()
	{
		this.curveMover.MakeMove();
	}

	private void OnObjectUpdate()
	{
		// Once the animator is heading into a state tagged custom, the value drops to 0 so the
		// transition is not requested again; whatever the value is, it is re-sent on every update.
		if (this.npcController.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
		{
			this.customAnimation = 0;
		}
		this.npcController.Animator.SetInteger(this.customAnimationId, this.customAnimation);
	}

	public NPCController npcController;

	public CurvePaths curveUp;

	public CurvePaths curveDown;

	private CurvePathMover curveMover;

	public WayPointOperations ladderOffOperation;

	private int customAnimationId;

	private int customAnimation;

	protected int direction;
}
