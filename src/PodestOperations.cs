/*
 * Routes the mover by podest's state: Opuszczony queues pathA and Podniesiony queues pathB; any
 * other value queues nothing.
 */
using UnityEngine;
public class PodestOperations : WayPointOperationsMachine
{
	public CurvePathMover mover;
	public CurvePaths pathA;
	public CurvePaths pathB;
	
	public override void ExecuteOperations ()
	{
		base.ExecuteOperations ();
		switch(machine.podest.state)
		{
			case BawialniaPodest.State.Opuszczony:
				mover.curvePaths.Add(pathA);
				break;
			case BawialniaPodest.State.Podniesiony:
				mover.curvePaths.Add(pathB);
				break;
			
		}
		
	}
	
}
