/*
 * At this waypoint, starts or stops the arriving mover's SoundPlayer according to playSound.
 */
using UnityEngine;


public class MoverSoundOperations : WayPointOperations
{
	public bool playSound;
	
	public override void ExecuteOperations (CurvePathMover mover)
	{
		base.ExecuteOperations (mover);
		if(playSound)
			mover.GetComponent<SoundPlayer>().Play();
		else
			mover.GetComponent<SoundPlayer>().Stop(true);
	}
}
