/*
 * A waypoint operation that, after the base operations, bursts 30 particles, plays the sfx named
 * by soundstring through SoundSystem and shows cien.
 */
using UnityEngine;


public class CzajnikSoundOperation : WayPointOperations
{

	////////////////////////////


	//ELEMENTY GRY DO WYPELNIENIA

	//////////////////

	public ParticleSystem particle;
	public string soundstring;
	public GameObject cien;



	///////////////////

	//FUNKCJE GRY

	////////////////////////


	public override void ExecuteOperations()
	{
		base.ExecuteOperations();

		particle.Emit(30);
		SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, soundstring);
		cien.SetActive(true);
	}

}
