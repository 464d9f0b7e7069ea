/*
 * Routes the mover by zapadka's state: Opuszczony queues pathC and Podniesiony queues pathD.
 */
using UnityEngine;
public class ZapadkaOperations : WayPointOperationsMachine
{
	public CurvePathMover mover;
	public CurvePaths pathC;
	public CurvePaths pathD;
	
	public override void ExecuteOperations ()
	{
		base.ExecuteOperations ();
		switch(machine.zapadka.state)
		{
			case BawialniaZapadka.State.Opuszczony:
				mover.curvePaths.Add(pathC);
				break;
			case BawialniaZapadka.State.Podniesiony:
				mover.curvePaths.Add(pathD);
				break;
			
		}
		
	}
	
}
