/*
 * Keeps a ball on the catapult: Start parents ballInSlot to katapulta so the ball moves with it.
 * At this waypoint the catapult and sruba activate. Once clipShootUpper passes activateAtFrame of
 * its length, the ball is released and set onto pathA.
 */
using UnityEngine;
using System.Collections;
public class KatapultaOperations : WayPointOperationsMachine {
	public CurvePathMover ballInSlot;
	public CurvePaths pathA;
	
	/// <summary>
	/// A fraction of the clip length, not a frame number; 0.14 means 14% of the way through.
	/// </summary>
	public float activateAtFrame=0.14f;
	
	public override void Start ()
	{
		base.Start ();
		ballInSlot.transform.parent=machine.katapulta.transform;
	}
	
	public override void ExecuteOperations()
	{
		base.ExecuteOperations();
		machine.katapulta.Activate();
		machine.sruba.Activate();
		StartCoroutine("CatapultActive");
	}
	IEnumerator CatapultActive()
	{
		while(machine.katapulta.GetComponent<Animation>()[machine.katapulta.clipShootUpper.name].time<machine.katapulta.GetComponent<Animation>()[machine.katapulta.clipShootUpper.name].length*activateAtFrame)
			yield return 0;
		ballInSlot.transform.parent=null;
		// Assigning curvePath directly bypasses the queue and keeps the mover's current procent
		// and index.
		ballInSlot.curvePath=pathA;
		yield return 0;
	}
}
