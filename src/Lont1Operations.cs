/*
 * End of the first fuse. It destroys the arriving fuse object, stops lont1's sound and launches
 * rakieta. Once the rocket clip passes activateAtFrame, every palnik with isOn set is activated.
 * When the clip ends the rocket effects go off, and the machine resets unless an activated palnik
 * carries BawialniaPalnikLont.
 */
using UnityEngine;
using System.Collections;
public class Lont1Operations : WayPointOperationsMachine
{
	public float activateAtFrame;
	public override void ExecuteOperations(CurvePathMover mover)
	{
		base.ExecuteOperations (mover);
		
		machine.rakieta.Activate();
		machine.lont1.GetComponent<SoundPlayer>().Stop(true);
				
		// The coroutine started below belongs to this component, so it keeps running after the
		// fuse object is destroyed.
		Destroy(mover.gameObject);
		
		StartCoroutine("ActionTracking");
	}
	
	IEnumerator ActionTracking()
	{
		while(machine.rakieta.GetComponent<Animation>()[machine.rakieta.clip.name].time<machine.rakieta.GetComponent<Animation>()[machine.rakieta.clip.name].length*activateAtFrame)
			yield return 0;
		// Any activated palnik with a BawialniaPalnikLont component clears this flag, so no reset
		// happens here.
		bool resetbool=true;
		foreach(BawialniaPalnik bp in machine.palniki)
			if(bp.isOn)
			{
				bp.Activate();
				if(bp.gameObject.GetComponent<BawialniaPalnikLont>()!=null)
					resetbool=false;
			}
		while(machine.rakieta.GetComponent<Animation>().isPlaying)
			yield return 0;
		if(resetbool)
			machine.ResetAnim();
		
			machine.rakieta.Deactivate();
		StopCoroutine("ActionTracking");
		yield return 0;
	}
}
