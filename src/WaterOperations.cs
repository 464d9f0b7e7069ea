/*
 * When the ball arrives, plays a sound, runs the water particles for 1.5 seconds, plays the water
 * animation and sets variable 30244 to 1. It then hides the ball and resets the machine at the
 * same 1.5-second mark.
 */
using UnityEngine;
public class WaterOperations : WayPointOperationsMachine
{
	public ParticleSystem particle;
	public GameObject water;
	
	public override void ExecuteOperations (CurvePathMover mover)
	{
		base.ExecuteOperations (mover);
		GetComponent<SoundPlayer>().Play();
		ParticleSystem.EmissionModule eM=particle.emission;
		eM.enabled=true;
		water.GetComponent<Animation>().Play();
		AdventureManager.Instance.SetVariable(30244,1);
		Invoke("ParticleOff",1.5f);
		Invoke("WaitReset",1.5f);
		mover.GetComponent<Renderer>().enabled=false;
	}
	void ParticleOff()
	{
		ParticleSystem.EmissionModule eM=particle.emission;
		eM.enabled=false;
		
	}
	void WaitReset()
	{
		machine.ResetAnim();
	}
}
