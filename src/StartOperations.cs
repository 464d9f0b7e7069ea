/*
 * Makes the arriving mover visible again, undoing the hiding by CoalOperations and
 * WaterOperations.
 */
using UnityEngine;
public class StartOperations : WayPointOperationsMachine
{
	public override void ExecuteOperations (CurvePathMover mover)
	{
		base.ExecuteOperations (mover);
		mover.GetComponent<Renderer>().enabled=true;
	}
}
