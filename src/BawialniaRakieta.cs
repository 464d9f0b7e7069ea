/*
 * Switches the rocket effects on together when activated: particle emission, sound, clip and lig.
 * Deactivate turns emission and lig back off but leaves the animation alone.
 */
using UnityEngine;
using UnityEngine.UI;
public class BawialniaRakieta : BawialniaBasic
{
	public AnimationClip clip;
	public ParticleSystem particle;
	public GameObject lig;
	
	public override void Activate ()
	{
		ParticleSystem.EmissionModule em=particle.emission;
		em.enabled=true;
		GetComponent<SoundPlayer>().Play();
		GetComponent<Animation>().Play(clip.name);
		lig.SetActive(true);
	}	
	/// <summary>
	/// Called after the rocket clip has finished playing (see Lont1Operations).
	/// </summary>
	public void Deactivate()
	{
		ParticleSystem.EmissionModule em=particle.emission;
		em.enabled=false;
		lig.SetActive(false);
	}
}
