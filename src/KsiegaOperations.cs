/*
 * Branches on ksiega's state: Przesunieta queues pathA for mover, and Nieruszona resets the
 * machine after two seconds.
 */
using UnityEngine;
public class KsiegaOperations : WayPointOperationsMachine
{
	public CurvePathMover mover;
	public CurvePaths pathA;
	public CurvePaths pathB;
	
	public override void ExecuteOperations ()
	{
		base.ExecuteOperations ();
		switch(machine.ksiega.state)
		{
			case BawialniaKsiega.State.Przesunieta:
				mover.curvePaths.Add(pathA);
				break;
			case BawialniaKsiega.State.Nieruszona:
					Invoke("WaitReset",2);
				break;
			
		}
		
	}
	
	void WaitReset()
	{
		machine.ResetAnim();

	}
}
