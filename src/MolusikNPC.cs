/*
 * Controls one creature NPC whose MolState is stored in adventure variable 1203+moldId, so a scene
 * reload restores it. OnBeforeEnter reads the state, poses the model and restarts idle,
 * hide-and-seek or eating. In the hide-and-seek coroutine the creature peeks from random spots,
 * and a touch during a short window ends the game, plays a cutscene and switches it to eating.
 * PlayAgain returns it to playing, and TakeBox counts a box and hands one to the agent;
 * MoleManager supplies the agent at index moldId.
 */
using UnityEngine;
using System.Collections;

public class MolusikNPC : AdventureNPC
{
	public enum MolState{BawiSie, ChowaSie, LeciNaObiad, JeObiad, LapieKlocek, LeciZKlockiem};
	public MolState molState;
	public MoleManager manager;
	
	[HideInInspector]
	public bool chowanego = false;
	
	public int moldId;
	
	public SoundPlayer molSfx;
	public ParticleSystem particle;
	
	private bool playIsOver = false;
	
	public Transform[] hidePositions;
	public Transform parentTransform;
	
	public override int OnBeforeEnter( bool play )
	{		
		GetComponent<Collider>().enabled = false;
		
		// Enum values map to the stored integers in declaration order, with BawiSie as 0.
		molState = (MolState)AdventureManager.Instance.GetVariable(1203+moldId);
		
		if(particle != null)
		{
			ParticleSystem.EmissionModule emission = particle.emission;
			emission.enabled = false;
		}
		
		// Posing runs before the per-state setup so that setup starts from the saved pose.
		SetOnStartPosition();
		
		if(molState == MolState.BawiSie)
		{
			idleBehaviour.StartIdle("Base");
			GetComponent<Collider>().enabled = true;
			allowGamePadHint = true;
		}
		
		if(molState == MolState.ChowaSie)
		{
			idleBehaviour.StopIdle();
			manager.molAgent[moldId].PlayAnimation(9);
			
			StopCoroutine("ZabawaWchowanego");
			StartCoroutine("ZabawaWchowanego");
			allowGamePadHint = false;
		}
		
		if(molState == MolState.JeObiad)
		{
			idleBehaviour.StopIdle();
			
			ParticleState(true);
			GetComponent<Collider>().enabled = false;
			
			manager.molAgent[moldId].PlayAnimation(10);
			allowGamePadHint = false;
		}

        // Fixed local offset applied in every state.
        transform.localPosition = new Vector3(0.0f, 0.0f, 0.026f);

		return -1;
	}
	
	//=======================================================================================
	private void SetOnStartPosition()
	{
		if(molState == MolState.BawiSie)
		{
			SetHint(AdventureItemHintIcon.Talk);
			
			if(molSfx.IsPlaying)
			{
				molSfx.ForceStop(true);
			}
			
			// Sampling the run clip at time 0 or at its end snaps the model to the start or end
			// pose without playing the clip.
			manager.molAgent[moldId].GetComponent<Animation>()["mol_run"].clip.SampleAnimation(manager.molAgent[moldId].gameObject, 0.0f);
		}
		
		if(molState == MolState.ChowaSie)
		{
			SetHint(AdventureItemHintIcon.Hand);
			
			if(molSfx.IsPlaying)
			{
				molSfx.ForceStop(true);
			}
			
			manager.molAgent[moldId].GetComponent<Animation>()["mol_run"].clip.SampleAnimation(manager.molAgent[moldId].gameObject, manager.molAgent[moldId].GetComponent<Animation>()["mol_run"].length);
		}
		
		if(molState == MolState.JeObiad)
		{
			SetHint(AdventureItemHintIcon.Ignore);
			
			molSfx.Play();
			manager.molAgent[moldId].GetComponent<Animation>()["mol_dinner"].clip.SampleAnimation(manager.molAgent[moldId].gameObject, manager.molAgent[moldId].GetComponent<Animation>()["mol_dinner"].length);
		}
	}
	//=======================================================================================
	public void ChangeState( MolState state )
	{
		molState = state;
		AdventureManager.Instance.SetVariable(1203+moldId, (int)state);
		
		// For states other than BawiSie any running sound is left playing.
		if(molState == MolState.BawiSie && molSfx.IsPlaying)
		{
			molSfx.ForceStop(true);
		}
	}
	
	//=======================================================================================
	public override void OnTouchDown( BroadcastCollider broadcastCollider )
	{
		if(molState == MolState.ChowaSie)
		{
			RequestHint(AdventureItemHintType.Use, null);
			// The coroutine checks this flag after the visible window closes, not immediately.
			playIsOver = true;

			GetComponent<Collider>().enabled = false;
		}else{
			base.OnTouchDown(broadcastCollider);
		}
	}
	
	//=======================================================================================
	public override void Update()
	{
		base.Update();
	}
	
	//=======================================================================================
	public void ParticleState(bool state)
	{
		ParticleSystem.EmissionModule emission = particle.emission;
		
		emission.enabled = state;
	}
	
	//=======================================================================================
	IEnumerator ZabawaWchowanego()
	{
		GetComponent<Collider>().enabled = false;
		allowGamePadHint = false;
		ChangeState(MolState.ChowaSie);
		
		SetHint(AdventureItemHintIcon.Hand);
		
		while(true)
		{
			// Integer Random.Range excludes the upper bound, so the result is always a valid index
			// into hidePositions.
			int random = Random.Range(0, hidePositions.Length);
			
			parentTransform.position = hidePositions[random].position;
			parentTransform.rotation = hidePositions[random].rotation;
			
			// Waits between 1 and 4 s before peeking.
			yield return new WaitForSeconds(1.0f + Random.Range(0.0f, 3.0f));
			
			manager.molAgent[moldId].PlayAnimation(8);
			
			// The collider opens 0.2 s into the peek and stays enabled for 0.9 s; only a touch in
			// that window can end the game.
			yield return new WaitForSeconds(0.2f);
			
			GetComponent<Collider>().enabled = true;
			
			yield return new WaitForSeconds(0.9f);
			
			GetComponent<Collider>().enabled = false;
			
			if(playIsOver)
			{
				// Ending returns the creature to hidePositions[0] before this creature's cutscene,
				// 60+moldId.
				parentTransform.position = hidePositions[0].position;
				parentTransform.rotation = hidePositions[0].rotation;
				
				CutsceneManager.Instance.PlayCutscene(60+moldId);
				PlaySound();
				ChangeState(MolState.JeObiad);
				
				SetHint(AdventureItemHintIcon.Ignore);
				CutsceneManager.Instance.PlayCutsceneChecked(70,true);
				
				playIsOver = false;
				StopCoroutine("ZabawaWchowanego");
			}
			
			// Pause before the next hiding spot.
			yield return new WaitForSeconds(2.0f);
		}
	}
	//=======================================================================================
	
	public void PlayAgain(string s, int p)
	{
		allowGamePadHint = true;
		ParticleState(false);
		idleBehaviour.StartIdle("Base");
		// ChangeState is still needed to save the state and stop any sound.
		molState = MolState.BawiSie;
		ChangeState(molState);
		SetOnStartPosition();
		GetComponent<Collider>().enabled = true;
	}
	
	public void PlaySound()
	{
		molSfx.Play();
	}
	
	public void MoleJedza()
	{
		ParticleState(true);
	}
	
	public void TakeBox(string s, int p)
	{
		// Variable 30226 counts the boxes taken; cutscene 63+moldId follows.
		AdventureManager.Instance.SetVariable(30226,AdventureManager.Instance.GetVariable(30226)+1);
		manager.molAgent[moldId].SetBoxVar();
		CutsceneManager.Instance.PlayCutscene(63+moldId);
	}
}
