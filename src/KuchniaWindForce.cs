/*
 * Shows the wind object only while the fan animation plays forward. Each frame it samples the wind
 * clip at a time equal to the fan's playback speed, so a faster fan poses the wind further into
 * its clip. Awake starts it at time 0.
 */
using UnityEngine;

public class KuchniaWindForce : MonoBehaviour {

	public Animation wentylatorAnimation;
	public Animation windAnimation;

	private AnimationState animState;
	private AnimationState windState;

	void Awake () {
		animState = wentylatorAnimation[wentylatorAnimation.clip.name];
		windState = windAnimation[windAnimation.clip.name];
		windState.clip.SampleAnimation(windAnimation.gameObject, 0f);
	}
	
	void Update () {
		if (wentylatorAnimation.isPlaying && animState.speed > 0f) {
			if (!windAnimation.gameObject.activeSelf) {
				windAnimation.gameObject.SetActive(true);
			}
			windState.clip.SampleAnimation(windAnimation.gameObject, animState.speed);
		} else {
			windAnimation.gameObject.SetActive(false);
		}
	}
}
