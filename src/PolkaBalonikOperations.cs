/*
 * Parents the mover to polka's slot so it rides along with the shelf. Once polka's animation stops
 * playing, queues path for the mover, which stays parented.
 */
using UnityEngine;
using System.Collections;
public class PolkaBalonikOperations : WayPointOperationsMachine
{
	public CurvePathMover mover;
	public CurvePaths path;
	
	public override void ExecuteOperations()
	{
		base.ExecuteOperations();
		mover.transform.parent=machine.polka.slot;
		StartCoroutine("ActionTracking");
	}
	
	IEnumerator ActionTracking()
	{
		while(machine.polka.GetComponent<Animation>().isPlaying)
			yield return 0;
		mover.curvePaths.Add(path);
		StopCoroutine("ActionTracking");
		yield return 0;
	}
}
