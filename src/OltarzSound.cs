/*
 * Forwards play and stop requests to the assigned SoundPlayer; stopping always passes true.
 */
using UnityEngine;

public class OltarzSound : MonoBehaviour
{
	public SoundPlayer Player = null;
	
	public OltarzSound () {
	}
	
	public void PlaySound() {
		Player.Play();
	}
	
	public void StopSound() {
		Player.Stop(true);
	}
}
