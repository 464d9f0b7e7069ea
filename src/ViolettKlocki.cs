/*
 * Takes the character off normal control for two scripted moves, stepping onto the blocks and
 * climbing the ladder, by hooking its per-frame update events. While hooked, UpdateAnimation feeds
 * a custom animation id to the Animator, and either root motion (blocks) or a curve path (ladder)
 * moves the body. Each sequence ends by unhooking, re-enabling the controller, turning the
 * character upright and clearing an adventure variable. OnBeforeEnter must run first to cache the
 * mover and the parameter hash.
 */
using UnityEngine;
using System.Collections;

//=======================================================================================
//Adventure Script helper script
//=======================================================================================
//NOTES
//=======================================================================================
//main script for champ placement sequence
public class ViolettKlocki : AdventureItem {
	public NPCController violett;
	
	private int customAnimationId;
	/// <summary>
	/// Value sent to the Animator's CustomAnimation parameter; 0 clears it.
	/// </summary>
	private int customAnimation;
	
	public Transform startRotationDown;
	public Transform startRotationUp;
	
	private Transform violettTransform;
	
	public AvatarAnimationEvent animationEvent;
	public GameObject klockiStoi;
	
	public CurvePaths pathUP;
	public CurvePaths pathDOWN;
	
	public GameObject UpExitPath;
	public GameObject DownExitPath;
	
	//=======================================================================================
	//body
	private CurvePathMover mover;
	private Quaternion violettRotation;
	//=======================================================================================
	
	//=======================================================================================
	public override int OnBeforeEnter( bool play )
	{	
		mover = violett.GetComponent<CurvePathMover>();
		customAnimationId = Animator.StringToHash("CustomAnimation");
		
		return -1;
	}
	
	public void StartSequence(string s, int p)
	{
		// p 0 and 2 are the block enter forward and reversed, 1 and 3 the ladder down and up.
		if(p == 0)
		{
			BlockEnter(false);
		}
		
		if(p == 1)
		{
			OnLadder(false);
		}
		
		if(p == 2)
		{
			BlockEnter(true);
		}
		
		if(p == 3)
		{
			OnLadder(true);
		}
	}
	
	//=======================================================================================
	public void BlockEnter(bool isReverse)
	{	
		DisableController();
		
		violett.ObjectUpdated += UpdateAnimation;
		violett.AnimatorUpdated+= AnimatorMove;
		
		animationEvent.OnEvent += KlockiFinished;
		
		violettRotation = startRotationDown.rotation;
		
		if(isReverse)
		{
			customAnimation = 14;
		}else{
			customAnimation = 13;
		}
		
		// Fallback in case the animation event never arrives; KlockiFinished stops it when the
		// event comes first.
		StartCoroutine("ForceKlockiFinish");
	}
	
	//==================================================================================
	IEnumerator ForceKlockiFinish()
	{
		yield return new WaitForSeconds(2.8f);
		KlockiFinished();
	}
	//==================================================================================
	public void KlockiFinished()
	{
		StopCoroutine("ForceKlockiFinish");
		
		EnableController();
		
		violett.RotationCache = violett.transform.rotation;
		
		// Rotates the character so its up matches world up while keeping its heading; the tilted
		// rotation stays in RotationCache.
		violett.transform.rotation = Quaternion.FromToRotation(violett.transform.up, Vector3.up) * violett.transform.rotation;
		startRotationUp.position = violett.transform.position;
		startRotationUp.rotation = violett.RotationCache;
		
		animationEvent.OnEvent -= KlockiFinished;
		
		// Unsubscribing ends the per-frame root motion and parameter feed started in BlockEnter.
		violett.ObjectUpdated -= UpdateAnimation;
		violett.AnimatorUpdated-= AnimatorMove;
		
		// Clears variable 30229 once the block move is done.
		AdventureManager.Instance.SetVariable(30229, 0);
	}
	
	//==================================================================================
	private void DisableController()
	{
		violett.DisableController();
		violett.Reset();
		violett.UpdateNormal = false; 
	}
	
	//==================================================================================
	private void EnableController()
	{
		violett.UpdateNormal = true; 
		violett.EnableController();
	}
	
	//===================================================================================
	public void OnLadder(bool isUp)
	{	
		// Tilts the current rotation from world up onto the character's RotNormal.
		violettRotation = Quaternion.FromToRotation(Vector3.up, violett.RotNormal) * violett.transform.rotation;
		
		DisableController();
		
		violett.ObjectUpdated += UpdateAnimation;
		violett.AnimatorUpdated+= CurveMove;
		
		if(isUp)
		{
			customAnimation = 120;
			// The path's first orientation node takes this rotation, so the curve starts with the
			// current facing.
			pathUP.orientation[0].transform.rotation = violettRotation;
			
			// Path movement starts after a short delay: 0.4 s going up, 0.1 s going down.
			Invoke("InvokeLaddderUp", 0.4f);
		}else{
			customAnimation = 136;

			pathDOWN.orientation[0].transform.rotation = violettRotation;
			
			Invoke("InvokeLaddderDown", 0.1f);
		}
		
		violett.transform.rotation = violettRotation;
	}
	
	//=======================================================================================
	private void InvokeLaddderUp()
	{
		// The first waypoint is moved to where the character stands, so the curve starts without a
		// jump.
		pathUP.waypoints[0].transform.position = mover.transform.position;
		
		mover.Reached += ReachedNodeCurveUp;
		mover.curvePaths.Add(pathUP);
	}
	
	//=======================================================================================
	private void InvokeLaddderDown()
	{
		pathDOWN.waypoints[0].transform.position = mover.transform.position;
		
		mover.Reached += ReachedNodeCurveDown;
		mover.curvePaths.Add(pathDOWN);
	}
	
	//========================================================================================
	private void ReachedNodeCurveUp()
	{
		// At node 1 the climb switches to custom animation 137; a null curvePath means the mover
		// has finished the path.
		if(mover.index == 1)
		{
			customAnimation = 137;
		}
		
		if(mover.curvePath == null)
		{
			LadderFinished(true);
		}
	}
	
	//========================================================================================
	private void ReachedNodeCurveDown()
	{		
		if(mover.curvePath == null)
		{
			LadderFinished(false);
		}
	}
	
	//========================================================================================
	public void LadderFinished(bool walkAway)
	{
		EnableController();
		
		violett.ObjectUpdated -= UpdateAnimation;
		violett.AnimatorUpdated-= CurveMove;
		// Both handlers are removed; removing one that was never added leaves the delegate
		// unchanged.
		mover.Reached -= ReachedNodeCurveUp;
		mover.Reached -= ReachedNodeCurveDown;
		
		violett.RotationCache = violett.transform.rotation;
		
		violett.transform.rotation = Quaternion.FromToRotation(violett.transform.up, Vector3.up) * violett.transform.rotation;
		
		AdventureManager.Instance.SetVariable(30230, 0);
		
		if(walkAway)
		{
			// Only after climbing up does the character walk off along UpExitPath.
			violett.SetPath(UpExitPath, UpExitPath, 0.01f, 0.01f);
		}
	}
	
	//=======================================================================================
	private void CurveMove()
	{
		mover.MakeMove();
	}
	
	//=======================================================================================
	private void AnimatorMove()
	{
		// Applies the Animator's root-motion displacement by hand while holding the rotation fixed
		// at violettRotation.
		Vector3 pos = violett.Animator.deltaPosition + violett.transform.position;
		
		violett.transform.position = pos;
		violett.transform.rotation = violettRotation;		
	}
	
	//=======================================================================================
	public void UpdateAnimation()
	{
		// Once the Animator is moving into a state tagged "custom", the parameter is cleared so
		// the transition is not triggered again.
		if(violett.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
		{
			customAnimation = 0;
		}
		
		violett.Animator.SetInteger(customAnimationId, customAnimation);
	}
}
