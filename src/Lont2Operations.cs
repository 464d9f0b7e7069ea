/*
 * End of the second fuse. It destroys the arriving fuse object, swaps lont2's sound for smiglo's,
 * and plays smiglo's rotate clip backward from its end. smiglo's state then routes the mover
 * field: Niepoprawinie queues pathA and Poprawnie queues pathB.
 */
using UnityEngine;
public class Lont2Operations : WayPointOperationsMachine
{
	public CurvePathMover mover;
	public CurvePaths pathA;
	public CurvePaths pathB;
	
	/// <summary>
	/// The parameter is the fuse being destroyed; this.mover is a separate mover that receives the
	/// route.
	/// </summary>
	public override void ExecuteOperations(CurvePathMover mover)
	{
		base.ExecuteOperations (mover);
		Destroy(mover.gameObject);
		machine.lont2.GetComponent<SoundPlayer>().Stop(true);
		machine.smiglo.GetComponent<SoundPlayer>().Play();
		// Starting at the clip's end with speed -1 plays it in reverse.
		machine.smiglo.GetComponent<Animation>()[machine.smiglo.clipRotate.name].time=machine.smiglo.GetComponent<Animation>()[machine.smiglo.clipRotate.name].length;
		machine.smiglo.GetComponent<Animation>()[machine.smiglo.clipRotate.name].speed=-1;
		machine.smiglo.GetComponent<Animation>().Play(machine.smiglo.clipRotate.name);
		switch (machine.smiglo.state) 
		{
		case BawialniaSmiglo.State.Niepoprawinie:
			this.mover.curvePaths.Add(pathA);
			break;
		case BawialniaSmiglo.State.Poprawnie:
			this.mover.curvePaths.Add(pathB);
			break;			
		}
	}
}
