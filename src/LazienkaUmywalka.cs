/*
 * Plays the leaking sounds and switches on the tap's water particles when events call it. Each
 * frame it mutes the sound player during pause, and otherwise sets the volume to master times sfx
 * volume.
 */
using UnityEngine;

public class LazienkaUmywalka : AdventureItem {
	public AudioClip[] audios;
	public SoundPlayer player;
	public ParticleSystem[] emiters;
	
		//play leking sound
	public void PlayAudio(string dumbS, int index) {
		// index selects the clip from audios and must lie within its bounds.
		player.GetComponent<AudioSource>().clip = audios[index];
		player.SetPlayerParams();
		player.Play();
	}
	
	// metoda odpowiedzialna za nalewanie wody do umywalki z kranu
	public void PlayParticle(string dumbS, int dumbI) {
		for(int i = 0;i<emiters.Length;i++) {
			ParticleSystem.EmissionModule em = emiters[i].emission;
			// Only emission is switched on; nothing here switches it off again.
			em.enabled = true;
		}
	}

	//ustawienie głośności odtwarzacza w zależności od pauzy
	public override void Update ()
	{
		base.Update ();
		if (AdventureScene.Instance.gameUI.pause.IsPaused) {
			player.GetComponent<AudioSource> ().volume = 0;
		} else {
			player.GetComponent<AudioSource> ().volume = SoundSystem.Instance.MasterVolume * SoundSystem.Instance.SfxVolume;
		}
	}
}
