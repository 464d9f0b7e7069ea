/*
 * Plays a full-screen fade on this object's renderer and ties the sound volume to it. StartFade
 * colours the material and picks the clip. It plays the clip on the Animation component, or on
 * AnimationPlayer when time is paused, since that player reports the end by clip name. While the
 * component is enabled, Update sets the master volume from the material alpha. OnFinished sets the
 * final volume, raises FadeFinished and disables the component until the next StartFade.
 */
using UnityEngine;

public class Fade : MonoBehaviour {
	private AnimationPlayer animPlayer;
	private AnimationState animationState;
	private static string[] animationNames = { "fadeIn", "fadeOut" };
	float masterVolume;
	public bool setVolumeWithFade = true;
	private bool isFading;

	public event FadeFinishedEventHandler FadeFinished;

	void Awake() {
		animPlayer = GetComponent<AnimationPlayer>();
		HideFade();
	}

	private bool isGamePaused {
		get { return Time.timeScale <= 0; }
	}

	public void FadeIn(float fadeSpeed)
	{
		StartFade(FadeType.FadeIn,fadeSpeed);
	}
	public void FadeOut(float fadeSpeed)
	{
		StartFade(FadeType.FadeOut,fadeSpeed);
	}
		
	public bool IsFading{
		get{
			return isFading;
		}
	}

	public void StartFade(FadeType fadeType, float fadeSpeed){
		if (DebuggerLog.AdventureScene) {
			Debug.Log("Fade " + fadeType);
		}
		isFading = true;
		enabled = true;
		// This must run before the null check, because it is what fetches the animation state.
		PrepareToFade((int)fadeType);
		if (animationState != null) {
			if(isGamePaused){
				if(animPlayer != null){
					animPlayer.Play(animationState.name, 0, fadeSpeed, -1);
					// OnFinishedStr removes this handler, so each paused fade leaves no
					// subscription behind.
					animPlayer.onAnimationEnded += OnFinishedStr;
				}
			}else{
				animationState.speed = fadeSpeed;
				GetComponent<Animation>().Rewind(animationNames[(int)fadeType]);
				GetComponent<Animation>().Play(animationNames[(int)fadeType]);
			}
		} else {
			if (DebuggerLog.AdventureScene) {
				Debug.Log("NO STATE");
			}
		}
	}

	/// <summary>
	/// Indexed by the FadeType value: a fade in starts from opaque black, a fade out from fully
	/// transparent black.
	/// </summary>
	public static readonly Color[] preFadeColor = { new Color(0f,0f,0f,1f), new Color(0f,0f,0f,0f) };

	void PrepareToFade(int fadeType) {
		GetComponent<Renderer>().material.color = preFadeColor[fadeType];
		GetComponent<Renderer>().enabled = true;
		masterVolume = 0.95f;
		animationState = null;
		animationState = GetComponent<Animation>()[animationNames[fadeType]];
	}
	public void HideFade() {
		GetComponent<Renderer>().enabled = false;
	}

	public void OnFinished(int fadeType) {
		if (DebuggerLog.AdventureScene) {
			Debug.Log("Fade finished " + fadeType);
		}
		// Type 0 is a fade in: the screen is clear again, so the renderer is hidden and the volume
		// goes back to its full 0.95.
		if (fadeType == 0) {
			HideFade();
			if(setVolumeWithFade){
				AdjustVolume(1f);
			}
		}else{
			if(setVolumeWithFade){
				AdjustVolume(0f);
			}
		}
		if (FadeFinished != null) {
			FadeFinished((FadeType)fadeType);
		}
		isFading = false;
		enabled = false;
		animationState = null;
	}

	public void OnFinishedStr(string fadeType){
		if (fadeType == animationNames[0]) {
			OnFinished(0);
		} else {
			OnFinished(1);
		}
		animPlayer.onAnimationEnded -= OnFinishedStr;
	}

	void Update() {
		if (setVolumeWithFade) {
			// The volume follows the screen: an alpha of 0.5 gives (1 - 0.5) * 0.95 = 0.475.
			AdjustVolume(1 - this.GetComponent<Renderer>().material.color.a);
		}
	}

	void AdjustVolume(float t) {
		// masterVolume is fixed at 0.95 in PrepareToFade, so even t = 1 gives 0.95 and not 1.
		float vol = t * masterVolume;
		SoundSystem.Instance.MasterVolume = vol;
	}

}
