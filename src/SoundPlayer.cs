/*
 * One pooled player that wraps an AudioSource, gets its clip through SoundSystem and sets its
 * volume from the system's music, sfx and master levels. A SetPlayerParams call comes before Play,
 * which starts the source, works out the real clip length and may begin a fade in. Update advances
 * fades and counts playing time each frame, finishing the clip when time runs out or the source
 * stops. Finishing raises SoundPlayerFinished, stops the source, may unload the clip and hands the
 * player back through SoundSystem.ReleasePlayer.
 */
using System;
using UnityEngine;

/// <summary>
/// Defines end event
/// </summary>
public delegate void SoundPlayerFinishedEventHandler(SoundPlayer sender);

/// <summary>
/// Tells Update which way to scale the volume each frame; None means no scaling.
/// </summary>
public enum FadeType
{
	FadeIn,
	FadeOut,
	None
}

/// <summary>
/// Stream sound player. Helps to fade sounds and play them simultaneously
/// </summary>
public class SoundPlayer : MonoBehaviour
{
	public AudioSource audioSource;

	private AudioClip clip;

	//the time of fade
	public float fadeTime = 6f;
	private string clipName;

	[HideInInspector]
	public SoundSystem.SoundPlayFlags flags;

	private float fadingTime = 0f;

	private bool isPlaying = false;
	/// <summary>
	/// Raised when the app is paused or loses focus and lowered when it comes back. While it is
	/// above zero, Update skips its fades and timers.
	/// </summary>
	private int lockCount = 0;

	public float customVolume = 1f;
	/// <summary>
	/// A value of -1 means Resume has nothing to restore.
	/// </summary>
	private float pauseTime = -1f;

	/// <summary>
	/// clipTime counts seconds played. clipLength is the clip's duration after pitch, or fadeTime
	/// during a stop fade.
	/// </summary>
	private float clipTime;
	private float clipLength;
	private float fadeCurrTime;
	private FadeType fadeState = FadeType.None;

	/// <summary>
	/// Makes Update time a looping clip during a stop fade, so the clip can finish.
	/// </summary>
	private bool forceFadeOut;

	/// <summary>
	/// Occures when clip is finished
	/// </summary>
	public event SoundPlayerFinishedEventHandler SoundPlayerFinished;

	
	public string ClipName { get { return clipName; } }


	protected void OnSoundPlayerFinished()
	{
		if (SoundPlayerFinished != null)
		{
			SoundPlayerFinished(this);
		}
	}

	#region Properties

	public bool IsPlaying { get { return isPlaying; } }

	/// <summary>
	/// Matches on the loaded clip's asset name.
	/// </summary>
	public bool IsPlayingClip(string clipName)
	{
		return isPlaying && clip.name.Equals(clipName);
	}

	/// <summary>
	/// Volume of this player. 0f - 1f
	/// </summary>
	public float Volume
	{
		get
		{
			return customVolume;
		}
		set
		{
			customVolume = Mathf.Clamp01(value);
		}
	}

	/// <summary>
	/// Adjusting with system volumes
	/// </summary>
	public void AdjustVolume(float fadeScale = 1f)
	{
		if (audioSource == null)
		{
			return;
		}

		if ((flags & SoundSystem.SoundPlayFlags.Custom) == SoundSystem.SoundPlayFlags.Custom)
		{
			AdjustCustomVolume(fadeScale);
			return;			
		}

		audioSource.volume = Mathf.Clamp01(GetVolume(this.flags) * SoundSystem.Instance.MasterVolume) * Mathf.Clamp01(fadeScale);
	}

	/// <summary>
	/// Also multiplies by this player's own Volume. For example, Sfx|Custom with sfx 0.8, Volume
	/// 0.5 and master 1 gives 0.4.
	/// </summary>
	public void AdjustCustomVolume(float fadeScale = 1f)
	{
		if (audioSource == null)
		{
			return;
		}
		audioSource.volume = Mathf.Clamp01(GetVolume(this.flags) * this.Volume * SoundSystem.Instance.MasterVolume) * Mathf.Clamp01(fadeScale);
	}



	/// <summary>
	/// Get/Set player flags
	/// </summary>
	public SoundSystem.SoundPlayFlags Flags
	{
		get
		{
			return flags;
		}
		set
		{
			flags = value;
		}
	}

	/// <summary>
	/// Music wins when both Music and Sfx are set; with neither, the player's own Volume is
	/// returned.
	/// </summary>
	public float GetVolume(SoundSystem.SoundPlayFlags flags)
	{
		if ((flags & SoundSystem.SoundPlayFlags.Music) == SoundSystem.SoundPlayFlags.Music)
		{
			return SoundSystem.Instance.MusicVolume;
		}
		else
		{
			if ((flags & SoundSystem.SoundPlayFlags.Sfx) == SoundSystem.SoundPlayFlags.Sfx)
			{
				return SoundSystem.Instance.SfxVolume;
			}
			else
			{
				return Volume;
			}		
		}
	}


	#endregion

	/// <summary>
	/// Flags are updated even when the clip lookup fails. On failure it returns false and keeps the
	/// previous clipName. The Repeat flag alone decides whether the source loops.
	/// </summary>
	public bool SetPlayerParams(SoundSystem.SoundPlayFlags flags, string clipName)
	{
		Flags = flags;
		clip = SoundSystem.Instance.LoadAudioClip(flags, clipName);
		if (clip == null)
		{
			return false;
		}
		this.clipName = clipName;
		
		//Player parameters
		if ((flags & SoundSystem.SoundPlayFlags.Repeat) == SoundSystem.SoundPlayFlags.Repeat)
		{
			audioSource.loop = true;
		}
		else
		{
			audioSource.loop = false;
		}

		return true;
	}

	/// <summary>
	/// Takes the given clip as is, keeps the current flags and uses the clip's asset name as
	/// clipName.
	/// </summary>
	public bool SetPlayerParams(AudioClip srcClip)
	{
		Flags = flags;
		clip = srcClip;
		if (clip == null)
		{
			return false;
		}
		clipName = clip.name;

		//Player parameters
		if ((flags & SoundSystem.SoundPlayFlags.Repeat) == SoundSystem.SoundPlayFlags.Repeat)
		{
			audioSource.loop = true;
		}
		else
		{
			audioSource.loop = false;
		}

		return true;
	}

	/// <summary>
	/// Looks up the clip already on the AudioSource again, by name and with the current flags. If
	/// that lookup fails, Play still falls back to the source's clip whenever the clip field is
	/// null.
	/// </summary>
	public void SetPlayerParams()
	{
		if (audioSource != null && audioSource.clip != null)
		{
			SetPlayerParams(flags, audioSource.clip.name);
		}
		else
		{
			Debug.LogWarning("No audio source nor clip", this);
		}
	}

	/// <summary>
	/// With no clip here and none on the source, it returns without playing, and isPlaying stays
	/// false.
	/// </summary>
	public void Play()
	{
		if (DebuggerLog.SoundSystem)
		{
			Debug.Log("Play " + clipName);
		}

		if (clip != null)
		{
			audioSource.clip = clip;
		}
		else
		{
			if (audioSource.clip == null)
			{
				return;
			}
			else
			{
				clip = audioSource.clip;
			}
		}
		
		audioSource.Play();
		// Restarts from the beginning even if the source had been paused partway.
		audioSource.time = 0f;

		AdjustVolume();
		
		clipTime = 0;
		forceFadeOut = false;
		if ((flags & SoundSystem.SoundPlayFlags.FadeIn) == SoundSystem.SoundPlayFlags.FadeIn)
		{
			fadingTime = fadeTime;
			FadeIn(fadingTime);
		}
		
		// The duration is divided by pitch, so a 10 s clip at pitch 2 plays for 5 s of game time.
		clipLength = audioSource.clip.length * ( 1f/audioSource.pitch);
		
		isPlaying = true;
	}


	/// <summary>
	/// Call if you need to force stop sound with fade out flag
	/// </summary>
	public void ForceStop(bool sendEvent = true)
	{
		if (isPlaying)
		{
			ClipFinished(sendEvent);
		}
	}

	/// <summary>
	/// With FadeOut set, the clip timer is reused: clipTime is reset and clipLength becomes
	/// fadeTime (6 s by default). Update then finishes the clip after that time, even if it loops.
	/// </summary>
	public void Stop(bool sendEvent = true)
	{
		if (isPlaying)
		{
			if ((flags & SoundSystem.SoundPlayFlags.FadeOut) == SoundSystem.SoundPlayFlags.FadeOut)
			{
				clipTime = 0;
				clipLength = fadeTime;
				FadeOut(fadeTime);
				//the flag indicates that we are fading forcely, not repeating
				forceFadeOut = true;
			}
			else
			{
				ClipFinished(sendEvent);
			}
		}
	}

	/// <summary>
	/// Saves the position so Resume can continue from it. A player that is not playing stores -1,
	/// so Resume ignores it.
	/// </summary>
	public void Pause()
	{
		if (isPlaying)
		{
			pauseTime = audioSource.time;
			audioSource.Pause();
		}
		else
		{
			pauseTime = -1f;
		}
	}

	/// <summary>
	/// The position is capped 0.02 s before the clip's end. Any UnityException from setting the
	/// time is logged rather than thrown.
	/// </summary>
	public void Resume()
	{
		if (pauseTime >= 0f)
		{
			audioSource.Play();
		
			try
			{
				//minus a frame
				if (audioSource.clip != null)
				{
					audioSource.time = Mathf.Min(pauseTime, audioSource.clip.length - 0.02f);
				}
			}
			catch (UnityException ex)
			{
				Debug.LogException(ex);
			}
		}
	}

	/// <summary>
	/// The event fires before anything is stopped or released, so listeners still see the player in
	/// its working state. ReleasePlayer then removes the player from the working list and may
	/// return it to the free pool.
	/// </summary>
	private void ClipFinished(bool sendEvent = true)
	{
		if (sendEvent)
		{
			OnSoundPlayerFinished();
		}

		audioSource.Stop();

		if ((flags & SoundSystem.SoundPlayFlags.DontRelease) == 0)
		{		
			SoundSystem.Instance.UnloadClip(clip, flags);

			clip = null;

			audioSource.clip = null;
		}

		SoundSystem.Instance.ReleasePlayer(this);

		fadeState = FadeType.None;

		isPlaying = false;
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			lockCount++;
		}
		else
		{
			lockCount--;
		}
	}

	void OnApplicationFocus(bool focusStatus)
	{
		if (focusStatus)
		{
			lockCount--;
		}
		else
		{
			lockCount++;
		}
	}

	/// <summary>
	/// While the source plays, fades advance and non-looping or stop-fading clips are timed out.
	/// When the source has stopped on its own, the clip is finished, unless Time.timeScale is zero.
	/// Fade example with fadeTime 6: after 3 s, fade in and fade out both give scale 0.5, and
	/// overshoot is clamped to 1 or 0 in AdjustVolume.
	/// </summary>
	private void Update()
	{
		if (lockCount > 0)
		{
			return;
		}

		if (audioSource.isPlaying)
		{
			if (fadeState != FadeType.None)
			{
				fadeCurrTime += Time.deltaTime;
				if (fadeState == FadeType.FadeIn)
				{
					AdjustVolume(fadeCurrTime / fadeTime);
				}

				if (fadeState == FadeType.FadeOut)
				{
					AdjustVolume((1f - fadeCurrTime / fadeTime));
				}

				if (fadeCurrTime > fadeTime)
				{
					fadeState = FadeType.None;
				}
			}
			if (((flags & SoundSystem.SoundPlayFlags.Repeat) != SoundSystem.SoundPlayFlags.Repeat) || forceFadeOut)
			{
				if (clipTime < clipLength)
				{
					clipTime += Time.deltaTime;
					if (clipTime > clipLength)
					{
						ClipFinished();
					}
				}
			}
		}
		else
		{
			if (isPlaying && Time.timeScale > 0f)
			{
				if (DebuggerLog.SoundSystem)
				{
					Debug.Log("ON FINISHED " + clip.name);
				}
				ClipFinished();
			}
		}
	}



	#region Fading
	/// <summary>
	/// Current fade state. None if no fading is performed
	/// </summary>
	public FadeType FadeState
	{
		get
		{
			return fadeState;
		}
	}

	/// <summary>
	/// Drops the volume to zero at once, so the first Update frames ramp up from silence.
	/// </summary>
	public void FadeIn(float lenght)
	{
		this.fadeState = FadeType.FadeIn;
		fadingTime = lenght;
		fadeCurrTime = 0;
		AdjustVolume(0);
	}
	/// <summary>
	/// Starts from full category volume, and Update lowers it toward zero.
	/// </summary>
	public void FadeOut(float lenght)
	{
		fadeState = FadeType.FadeOut;
		fadingTime = lenght;
		fadeCurrTime = 0;
		AdjustVolume();
	}
	#endregion
}
