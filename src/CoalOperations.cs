/*
 * When the ball arrives, plays a sound and runs both particle systems for one second. It also
 * plays the coal animation, sets variable 30243 to 1, hides the ball and resets the machine after
 * 1.5 seconds. Start replays the coal animation when the variable is already 1, so the scene shows
 * the earlier result on load.
 */
using UnityEngine;
public class CoalOperations : WayPointOperationsMachine
{
	public ParticleSystem particle;
	public ParticleSystem particle2;
	public GameObject coal;
	
	
	public override void Start ()
	{
		base.Start ();
		if(AdventureManager.Instance.GetVariable(30243)==1)
		{
			coal.GetComponent<Animation>().Play();
		}
	}
	
	public override void ExecuteOperations (CurvePathMover mover)
	{
		base.ExecuteOperations (mover);
		GetComponent<SoundPlayer>().Play();
		ParticleSystem.EmissionModule eM=particle.emission;
		eM.enabled=true;
		eM=particle2.emission;
		eM.enabled=true;
		AdventureManager.Instance.SetVariable(30243,1);
		coal.GetComponent<Animation>().Play();
		Invoke("ParticleOff",1);
		Invoke("WaitReset",1.5f);
		
		// The mover needs a Renderer; StartOperations turns it back on.
		mover.GetComponent<Renderer>().enabled=false;
	}
	void ParticleOff()
	{
		ParticleSystem.EmissionModule eM=particle.emission;
		eM.enabled=false;
		eM=particle2.emission;
		eM.enabled=false;
		
	}
	void WaitReset()
	{
		machine.ResetAnim();
		
	}
	
}
