/*
 * Activates donica at this waypoint, then waits for its clip to play halfway before activating
 * pistolet.
 */
using UnityEngine;
using System.Collections;
public class DonicaOperations : WayPointOperationsMachine
{
	
	public override void ExecuteOperations()
	{
		base.ExecuteOperations();
		machine.donica.Activate();
		StartCoroutine("ShotBang");
	}
	IEnumerator ShotBang()
	{
		// Polls the clip time every frame; if the clip stops before half its length, pistolet is
		// never activated.
		while(machine.donica.GetComponent<Animation>()[machine.donica.clip.name].time<machine.donica.GetComponent<Animation>()[machine.donica.clip.name].length*0.5f)
			yield return 0;
		machine.pistolet.Activate();
		StopCoroutine("ShotBang");
		yield return 0;
	}
}
