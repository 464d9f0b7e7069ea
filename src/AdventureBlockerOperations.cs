/*
 * When a mover reaches this waypoint, enables or disables item's collider according to act.
 */
using UnityEngine;
public class AdventureBlockerOperations : WayPointOperations {
	
	public AdventureItem item;
	public bool act;
	
	public override void ExecuteOperations (CurvePathMover mover)
	{
		base.ExecuteOperations (mover);
		item.gameObject.GetComponent<Collider>().enabled=act;
	}
	
}
