/*
 * Plays one organ note: a clip named by level, a looping mouth animation and particles; after
 * stopTime the loop ends and the level number shows for 1.5 s.
 */
using UnityEngine;
using System.Collections;

public class WieliczkaOrganyMouth : MonoBehaviour 
{
	public Animation mouthAnimation;
	public ParticleSystem particles;
	
	public Animator numberAnimator;
	public GameObject numberObject;
	public SpriteText numberText;


	private SoundPlayer sfx;
	
	private int level;
	
	public void Initialize()
	{
		ParticleSystem.EmissionModule em = particles.emission;
		em.enabled = false;
		numberObject.SetActive(false);		
	}	
	
	public void PlaySound(int level, float stopTime)
	{
		
		this.level = level;
		// Level 3 plays 13/organ3.
		SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "13/organ" + level);
		mouthAnimation.Play();		
		// Looping keeps the mouth moving until Stop sets Once, which lets the current cycle
		// finish.
		mouthAnimation[mouthAnimation.clip.name].wrapMode = WrapMode.Loop;
		
		ParticleSystem.EmissionModule em = particles.emission;
		em.enabled = true;
		
		// Restarting resets the timer for a new note instead of stacking timers.
		StopCoroutine("Stop");
		StartCoroutine("Stop", stopTime);
	}
	
	private IEnumerator Stop(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		mouthAnimation[mouthAnimation.clip.name].wrapMode = WrapMode.Once;
		ParticleSystem.EmissionModule em = particles.emission;
		em.enabled = false;
		
		ShowNumber(level);
		yield return new WaitForSeconds(1.5f);
		HideNumber();
	}
	
	public void ShowNumber(int level)
	{
		numberText.Text = "" + level;
		numberObject.SetActive(true);
		
		// Scale starts at zero before Show plays; HideNumber only sets AnimId to 1, which
		// ShowNumber resets to 0.
		numberText.transform.localScale = Vector3.zero;
		
		numberAnimator.SetInteger("AnimId", 0);
		numberAnimator.Play("Show");		
	}
	
	public void HideNumber()
	{
		numberAnimator.SetInteger("AnimId", 1);
	}
}
