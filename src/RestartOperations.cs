/*
 * Resets the whole machine whenever a mover reaches this waypoint.
 */
using UnityEngine;
public class RestartOperations : WayPointOperationsMachine
{	

	public override void ExecuteOperations()
	{
		base.ExecuteOperations();
		machine.ResetAnim();
	}
}
