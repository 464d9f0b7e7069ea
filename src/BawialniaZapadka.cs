/*
 * Trap part that moves three animated pieces together: itself, linka and obciaznik. Activate plays
 * all three clips forward and marks the trap Podniesiony. ResetAnim plays them backward and marks
 * it Opuszczony. ZapadkaOperations reads state to pick the ball's route.
 */
using UnityEngine;
using UnityEngine.UI;
public class BawialniaZapadka : BawialniaBasic
{
	public enum State
	{
		Podniesiony,
		Opuszczony
	}
	
	public State state;
	public AnimationClip clip;
	public GameObject linka;
	public AnimationClip clipL;
	public GameObject obciaznik;
	public AnimationClip clipO;
	/// <summary>
	/// Set by ZapadkaBallOperations when the ball reaches its waypoint. Activate then queues path
	/// on mover so the waiting ball moves on; ResetAnim clears the flag.
	/// </summary>
	public bool ballwaits;
	public CurvePathMover mover;
	public CurvePaths path;
	
	public override void Activate ()
	{
		state=State.Podniesiony;
		// Speed must go back to 1 because ResetAnim leaves every clip at -1.
		GetComponent<Animation>()[clip.name].speed=1;
		GetComponent<Animation>().Play(clip.name);
		
		linka.GetComponent<Animation>()[clipL.name].speed=1;
		linka.GetComponent<Animation>().Play(clipL.name);
		
		obciaznik.GetComponent<Animation>()[clipO.name].speed=1;
		obciaznik.GetComponent<Animation>().Play(clipO.name);
		if(ballwaits)
			mover.curvePaths.Add(path);
	}	
	
	public override void ResetAnim ()
	{
		base.ResetAnim ();
		state=State.Opuszczony;
		// Negative speed plays each clip backward, undoing the raise.
		GetComponent<Animation>()[clip.name].speed=-1;
		GetComponent<Animation>().Play(clip.name);
		
		linka.GetComponent<Animation>()[clipL.name].speed=-1;
		linka.GetComponent<Animation>().Play(clipL.name);
		
		obciaznik.GetComponent<Animation>()[clipO.name].speed=-1;
		obciaznik.GetComponent<Animation>().Play(clipO.name);
		    ballwaits=false;
	}
	
}
