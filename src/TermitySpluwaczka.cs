/*
 * Controls one water stream whose flow depends on the pipe network. OnBeforeEnter restores the
 * stream from variable 3008+myId and the puddles from variable 30358+myId. Refresh is called by
 * the minigame after a valve change. It asks pipes.IsActive(nodeId) and starts or stops the stream
 * only when the answer differs from isActive. StartWater and StopWater never cut off each other's
 * animation: a request made during the opposite animation only sets the start or stop flag. The
 * animation-event handlers StartEnded and StopEnded then carry out the waiting request.
 */
using UnityEngine;

public class TermitySpluwaczka : AdventureItem 
{
	public bool isActive;
	
	public int nodeId;
	public int myId;
	
	public TermityRury pipes;			
	
	public GameObject water;
	
	public TermityMinigraZawory main;
	
	public GameObject[] bajoro;
	public ParticleSystem[] particle;
	
	public SoundPlayer waterSound;
	
	/// <summary>
	/// Set when a start or stop request arrives during the opposite animation, and read when that
	/// animation ends.
	/// </summary>
	bool start , stop;
	
	public override int OnBeforeEnter(bool play)
	{			
		// StartWater stores 10 and StopWater stores 11, so 10 restores a running stream.
		if(AdventureManager.Instance.GetVariable(3008 + myId) == 10)		
		{
			water.GetComponent<Renderer>().enabled = true;
			// Sampling the start clip at 0 and playing idle shows a running stream without
			// replaying the start animation.
			water.GetComponent<Animation>()["strumien_start"].clip.SampleAnimation(water, 0);
			water.GetComponent<Animation>().Play("strumien_idle");
			
			SetParticle(true);
			
			isActive = true;
			
			waterSound.Play();			
		}
		else
		{
			water.GetComponent<Renderer>().enabled = false;
			SetParticle(false);
			
			isActive = false;
		}
		
		// Both particle systems are drawn one render-queue step after the water.
		particle[0].GetComponent<MaterialRenderQueue>().ChangeRenderQueue(water.GetComponent<MaterialRenderQueue>().renderQueueOffset + 1);
		particle[1].GetComponent<MaterialRenderQueue>().ChangeRenderQueue(water.GetComponent<MaterialRenderQueue>().renderQueueOffset + 1);
		
		if(AdventureManager.Instance.GetVariable(30358 + myId) == 0)
		{		
			// A 0 here resets each puddle to its first frame; any other value jumps it to the last
			// frame.
			for(int i = 0; i < bajoro.Length; i++)
				bajoro[i].GetComponent<Animation>().clip.SampleAnimation(bajoro[i], 0);
		}
		else
		{	
			//spalshujemy size az do konca
			for(int i = 0; i < bajoro.Length; i++)
				bajoro[i].GetComponent<Animation>().clip.SampleAnimation(bajoro[i], bajoro[i].GetComponent<Animation>().clip.length);
		}
		
		
		return -1;
	}	
	
	
	public void Refresh()
	{
		if(pipes.IsActive(nodeId))
		{
			if(!isActive)
			{
				isActive = true;
				StartWater();
				
				// Only on the change to active: if 30358+myId is 1 the camera looks at the stream,
				// otherwise cutscene 80+myId plays.
				if(AdventureManager.Instance.GetVariable(30358 + myId) == 1)
				{
					main.LookAtWater(myId);
				}
				else
				{
					main.PlayWaterCut(myId);
				}
			}			
		}	
		else
		{
			if(isActive)
			{
				isActive = false;
				StopWater();
			}	
		}		
	}
	
	void StartWater()
	{
		// While the stop animation plays, only the start flag is set; StopEnded then calls
		// StartWater.
		if(!water.GetComponent<Animation>().IsPlaying("strumien_stop"))
		{
			water.GetComponent<Animation>().Play("strumien_start");
			// Subscribed on each start; StartEnded removes it when the animation event fires.
			water.GetComponent<OnAnimationEvent>().onAnimationEvent += StartEnded;
			
			start = false;		
			stop = false;
			
			AdventureManager.Instance.SetVariable(3008 + myId, 10);
			
			
			waterSound.Play();	
		}
		else
		{
			start = true;
		}
	}
	
	void StopWater()
	{
		if(!water.GetComponent<Animation>().IsPlaying("strumien_start"))
		{
			water.GetComponent<Animation>().CrossFade("strumien_stop");		
			water.GetComponent<OnAnimationEvent>().onAnimationEvent += StopEnded;
			
			stop = false;
			start = false;
			
			// Particles turn off as soon as the stop begins, not when the animation ends.
			SetParticle(false);
			
			AdventureManager.Instance.SetVariable(3008 + myId, 11);
			
			waterSound.Stop(true);
		}
		else
		{
			stop = true;
		}
	}
	
	void StartEnded(int id)
	{
		water.GetComponent<OnAnimationEvent>().onAnimationEvent -= StartEnded;
		
		// A stop requested during the start animation runs now, instead of going to idle.
		if(stop)
		{
			StopWater();
		}
		else
		{
			water.GetComponent<Animation>().Play("strumien_idle");
			SetParticle(true);
		}	
		
		// The puddle animations play only while 30358+myId is 0.
		if(AdventureManager.Instance.GetVariable(30358 + myId) == 0)
		{		
			for(int i = 0; i < bajoro.Length; i++)
				bajoro[i].GetComponent<Animation>().Play();
		}
	}
	
	void StopEnded(int id)
	{
		water.GetComponent<OnAnimationEvent>().onAnimationEvent -= StopEnded;
		
		// A start requested during the stop animation runs now.
		if(start)
		{
			StartWater();
		}
	}	
	
	void SetParticle(bool state)
	{
		// Emission is a module handle, so setting enabled on it changes the particle system
		// itself. Both particle[0] and particle[1] must exist.
		var em = particle[0].emission;
		em.enabled = state;
			
		em = particle[1].emission;
		em.enabled = state;	
	}
}
