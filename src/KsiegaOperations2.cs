/*
 * Plays ksiega's clipFalldown at this waypoint and activates zapalniczka once the clip passes
 * activateAtFrame of its length, handing the chain on to the lighter.
 */
using UnityEngine;
using System.Collections;
public class KsiegaOperations2 : WayPointOperationsMachine
{
	/// <summary>
	/// A fraction of the clip length; 0 activates the lighter on the first check.
	/// </summary>
	public float activateAtFrame;
	public override void ExecuteOperations ()
	{
		base.ExecuteOperations ();
		machine.ksiega.GetComponent<Animation>().Play(machine.ksiega.clipFalldown.name);
		StartCoroutine("ActionTracking");
	}
	
	IEnumerator ActionTracking()
	{
		while(machine.ksiega.GetComponent<Animation>()[machine.ksiega.clipFalldown.name].time<machine.ksiega.GetComponent<Animation>()[machine.ksiega.clipFalldown.name].length*activateAtFrame)
			yield return 0;
		machine.zapalniczka.Activate();
		StopCoroutine("ActionTracking");
		yield return 0;
	}
}
