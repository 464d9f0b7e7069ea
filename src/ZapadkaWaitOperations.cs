/*
 * Waits waitForDecision seconds after the waypoint fires, then resets the machine's animation if
 * its zapadka is still in the Opuszczony state; machine comes from the base class's Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ZapadkaWaitOperations:WayPointOperationsMachine 
{
	
	public float waitForDecision = 20f;
	private float time;
	

	public override void ExecuteOperations()
	{
		base.ExecuteOperations();
		time = 0f;
		StartCoroutine("ActionTracking");
	}
	
	IEnumerator ActionTracking()
	{
		while(time < waitForDecision)
		{
			time += Time.deltaTime;
			yield return 0;
		}
		
		if(machine.zapadka.state == BawialniaZapadka.State.Opuszczony)machine.ResetAnim();
		StopCoroutine("ActionTracking");
		yield return 0;
	}
}
