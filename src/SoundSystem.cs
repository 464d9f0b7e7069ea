/*
 * A scene-level audio hub: a lazily found singleton that owns a pool of SoundPlayer objects, the
 * category volumes and a cache of preloaded SFX clips. OnInitialize runs once, preallocating
 * players, preloading clips, starting ambient and music players, then applying stored volumes.
 * Callers take players through GetPlayer or PlayAudioClip, and each player gives itself back
 * through ReleasePlayer when its clip ends. The volume setters push new levels to every working
 * player. LeaveLocation clears the static instance, so the next Instance access finds and
 * initializes the current scene's SoundSystem.
 */

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sound system allows to play sounds simultaneously
/// </summary>
[AddComponentMenu("Adventure/SoundSystem")]
public class SoundSystem : MonoBehaviour
{
	/// <summary>
	/// The number of players created at initialization. GetPlayer creates more whenever the free
	/// list is empty, so this is not a cap.
	/// </summary>
	public static readonly int PreallocatedPlayers = 10;
	public static readonly string SoundPlayerResourcePath = "Prefabs/SoundPlayer";
	/// <summary>
	/// A format string for Resources.Load, so a clip named Menu loads from "Sounds/Music/Menu".
	/// </summary>
	public static readonly string MUSIC_PATH = "Sounds/Music/{0}";
	public static readonly string SFX_PATH = "Sounds/SFX/{0}";

	/// <summary>
	/// The values are bit flags and are combined; the music started in OnInitialize uses
	/// Music|Repeat, which is 18.
	/// </summary>
	[System.Serializable]
	[System.FlagsAttribute]
	public enum SoundPlayFlags
	{
		Random = 1, 
		Repeat = 2, 
		FadeOut = 4, 
		FadeIn = 8,
		Music = 16,
		Sfx = 32,
		Custom = 64,
		DontRelease = 128,
	};

	//singleton stuff
	private static SoundSystem instance = null;

	/// <summary>
	/// Indexed by the scene's location number in DetectMusicClipName.
	/// </summary>
	private static string[] musicClips = new string[] {"1-12", "6-18", "9", "3-17(lajt)", "2-17", "8-10", "4-14", "6-18", "5-12", "2-17", "2-17", "8-10", "5-12", "1-12", "4-14", "2-17", "6-18", "1-12", "8-10", "2-17"};

	private GameObject SoundPlayerPrefab;

	/// <summary>
	/// Ambient players start playing during initialization, while dynamic ones are only configured.
	/// Neither kind is ever returned to the free pool.
	/// </summary>
	public SoundPlayer[] ambientSounds;
	public SoundPlayer[] dynamicSounds;
	/// <summary>
	/// These names are loaded as SFX once at initialization and cached in preloadedClipsDict.
	/// </summary>
	public string[] preloadedClips;

	//uses dynamic sound system
	private SoundPlayer musicPlayer;
	
	/// <summary>
	/// GetPlayer moves a player from free to working. ReleasePlayer removes it from working and
	/// returns only pool players to free.
	/// </summary>
	protected List<SoundPlayer> freePlayers;
	protected List<SoundPlayer> workingPlayers;

	private Dictionary<string, AudioClip> preloadedClipsDict;

	/// <summary>
	/// When this is empty at initialization, it is chosen from the current scene.
	/// </summary>
	public string musicClipName;
	
	/// <summary>
	/// Finds the scene's SoundSystem on first use and throws a UnityException if none exists. It
	/// then runs OnInitialize, which does nothing on an already initialized object.
	/// </summary>
	public static SoundSystem Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(SoundSystem)) as SoundSystem;
				if (instance == null)
				{
					throw new UnityException("SoundSystem monobeh not found");
				}
				instance.OnInitialize();
			}
			return instance;
		}
	}
	
	/// <summary>
	/// The value is clamped before the push, so 1.5 becomes 1 and -0.2 becomes 0.
	/// </summary>
	private void SetMasterVolume(float volume)
	{
		masterVolume = Mathf.Clamp01(volume);
		AdjustPlayerVolumes();
	}

	private float masterVolume;
	public float MasterVolume
	{
		get
		{
			return masterVolume;
		}
		set
		{
			if (DebuggerLog.SoundSystem)
				Debug.Log("MasterVol: " + value);
			SetMasterVolume(value);
		}
	}

	private void SetMusicVolume(float volume)
	{
		musicVolume = Mathf.Clamp01(volume);
		AdjustPlayerVolumes();
	}

	/// <summary>
	/// This starting value is replaced with 0 in OnInitialize and then with the stored setting.
	/// </summary>
	private float musicVolume = 0.9f;
	public float MusicVolume
	{
		get
		{
			return musicVolume;
		}
		set
		{
			if (DebuggerLog.SoundSystem)
				Debug.Log("MusicVol: " + value);
			SetMusicVolume(value);
		}
	}

	private void SetSfxVolume(float volume)
	{
		sfxVolume = Mathf.Clamp01(volume);
		AdjustPlayerVolumes();
	}

	private float sfxVolume = 0.9f;
	public float SfxVolume
	{
		get
		{
			return sfxVolume;
		}
		set
		{
			if (DebuggerLog.SoundSystem)
				Debug.Log("SfxVol: " + value);
			SetSfxVolume(value);
		}
	}
	
	
	private bool isInitialized;
	
	/// <summary>
	/// Leave location. Object ptr is NULLified
	/// </summary>
	public static void LeaveLocation()
	{
		instance = null;
	}

	void Awake()
	{
		if (SoundPlayerPrefab != null)
		{
			OnInitialize();
		}
	}

	/// <summary>
	/// Real initializer. Runs only once and gives more control over the initialize procedure
	/// </summary>
	public void OnInitialize()
	{
		if (isInitialized)
		{
			return;
		}

		isInitialized = true;

		// Set early, so calls inside initialization that reach SoundSystem.Instance, such as
		// SetPlayerParams loading clips, get this object.
		instance = this;

		// Zero volumes make the ambient and music players started below begin silent.
		musicVolume = 0;
		sfxVolume = 0;
		masterVolume = 0;

		freePlayers = new List<SoundPlayer>();
		workingPlayers = new List<SoundPlayer>();

        SoundPlayerPrefab = Resources.Load<GameObject>(SoundPlayerResourcePath);

		if (SoundPlayerPrefab == null)
		{
			throw new UnityException("SoundPlayerPrefab not found!");
		}

		for (int i = 0; i < PreallocatedPlayers; i++)
		{
			freePlayers.Add(CreateSoundPlayer());
		}

		// Created before any LoadAudioClip call, because that method reads it first.
		preloadedClipsDict = new Dictionary<string, AudioClip>();
		for (int i = 0; i < preloadedClips.Length; i++)
		{
			AudioClip clip = LoadAudioClip(SoundPlayFlags.Sfx, preloadedClips[i]);

			if (clip == null)
			{
				Debug.LogWarning(string.Format("Preloading clip \"{0}\". File not found", preloadedClips[i]));
				continue;
			}

			// A duplicate name in preloadedClips makes Dictionary.Add throw an ArgumentException.
			preloadedClipsDict.Add(preloadedClips[i], clip);
		}
		
		//playing ambient clips
		for (int i = 0; i < ambientSounds.Length; i++)
		{
			ambientSounds[i].SetPlayerParams();
			ambientSounds[i].Play();
			workingPlayers.Add(ambientSounds[i]);
		}

		for (int i = 0; i < dynamicSounds.Length; i++)
		{
			dynamicSounds[i].SetPlayerParams();
			workingPlayers.Add(dynamicSounds[i]);
		}

		// An explicitly set name takes priority. With no name found, no music is started.
		if (string.IsNullOrEmpty(musicClipName))
		{
			musicClipName = DetectMusicClipName();
		}
		if (!string.IsNullOrEmpty(musicClipName))
		{
			SetMusic(SoundPlayFlags.Music | SoundPlayFlags.Repeat, musicClipName);
		}

		//apply last settings
		MusicVolume = ViolettPlayerPrefs.MusicVolume;
		SfxVolume = ViolettPlayerPrefs.SfxVolume;
		MasterVolume = 0f;
	}

	/// <summary>
	/// With no AdventureScene, a fixed default name is returned. Otherwise the location cast to int
	/// indexes musicClips, and an out-of-range index gives an empty name.
	/// </summary>
	string DetectMusicClipName()
	{
		if (!AdventureScene.Exists)
		{
			return "3-18(hard)";
		}

		var adventureScene = AdventureScene.Instance;

		int mapId = (int)adventureScene.location;

		if (mapId >= 0 && mapId < musicClips.Length)
		{
			return musicClips[mapId];
		}

		return string.Empty;
	}


	/// <summary>
	/// The preloaded cache is checked first, whatever the flags. After that, Music wins over Sfx,
	/// and with neither flag the result is null. For example, Sfx with an uncached "click" loads
	/// "Sounds/SFX/click".
	/// </summary>
	public AudioClip LoadAudioClip(SoundPlayFlags flags, string clipName)
	{
		AudioClip clip = null;

		if (!preloadedClipsDict.TryGetValue(clipName, out clip))
		{
			if ((flags & SoundPlayFlags.Music) == SoundPlayFlags.Music)
			{
				clip = Resources.Load<AudioClip>(string.Format(SoundSystem.MUSIC_PATH, clipName));
			}
			else if ((flags & SoundPlayFlags.Sfx) == SoundPlayFlags.Sfx)
			{
				clip = Resources.Load<AudioClip>(string.Format(SoundSystem.SFX_PATH, clipName));
			}
		}

		return clip;
	}


	#region Sounds



	public SoundPlayer MusicPlayer
	{
		get
		{
			return musicPlayer;
		}
	}

	/// <summary>
	/// One player is reused for all music. A playing track is stopped first, and a clip that fails
	/// to load leaves the player silent.
	/// </summary>
	public void SetMusic(SoundPlayFlags flags, string clip)
	{
		if (DebuggerLog.SoundSystem)
		{
			Debug.Log(string.Format("Set music {0} flags {1}", clip, flags));
		}
		if (musicPlayer == null)
		{
			musicPlayer = GetPlayer();
		}
		else
		{
			if (musicPlayer.IsPlaying)
			{
				musicPlayer.Stop();
			}
		}
				
		if (musicPlayer.SetPlayerParams(flags, clip))
		{
			musicPlayer.Play();
		}
	}
	/// <summary>
	/// Takes a player from the pool and returns it while playing, or returns null when the clip
	/// cannot be loaded.
	/// </summary>
	public SoundPlayer PlayAudioClip(SoundPlayFlags flags, string clip)
	{
		if (DebuggerLog.SoundSystem)
		{
			Debug.Log("Play audio clip: " + clip);
		}
		
		SoundPlayer player = GetPlayer();
		
		if (player.SetPlayerParams(flags, clip))
		{
			player.Play();
			return player;
		}

		return null;
	}

	/// <summary>
	/// Stops only the first working player whose ClipName matches, and returns whether one was
	/// found.
	/// </summary>
	public bool StopAudioClip(string clipName)
	{
		for (int i = 0; i < workingPlayers.Count; i++)
		{
			if (workingPlayers[i].ClipName == clipName)
			{
				workingPlayers[i].Stop();
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Players flagged as Music are left playing; all others are paused.
	/// </summary>
	public void PauseSFX()
	{
		foreach (SoundPlayer soundPlayer in workingPlayers)
		{
			if ((soundPlayer.flags & SoundPlayFlags.Music) != SoundPlayFlags.Music)
			{
				soundPlayer.Pause();
			}
		}
		
		foreach (SoundPlayer soundPlayer in dynamicSounds)
		{
			if ((soundPlayer.flags & SoundPlayFlags.Music) != SoundPlayFlags.Music && soundPlayer.IsPlaying)
			{
				soundPlayer.Pause();
			}
		}
		
		foreach (SoundPlayer soundPlayer in ambientSounds)
		{
			if ((soundPlayer.flags & SoundPlayFlags.Music) != SoundPlayFlags.Music && soundPlayer.IsPlaying)
			{
				soundPlayer.Pause();
			}
		}
		
	}
	
	/// <summary>
	/// Pauses all sounds
	/// </summary>
	public void PauseAll()
	{
		if (DebuggerLog.SoundSystem)
		{
			Debug.Log("SND PAUSE");
		}
		foreach (SoundPlayer soundPlayer in workingPlayers)
		{
			soundPlayer.Pause();
		}

		foreach (SoundPlayer soundPlayer in dynamicSounds)
		{
			if (soundPlayer.IsPlaying)
			{
				soundPlayer.Pause();
			}
		}

		foreach (SoundPlayer soundPlayer in ambientSounds)
		{
			if (soundPlayer.IsPlaying)
			{
				soundPlayer.Pause();
			}
		}
	}
	
	/// <summary>
	/// Resumes all sounds
	/// </summary>
	public void Resume()
	{
		if (DebuggerLog.SoundSystem)
		{
			Debug.Log("SND RESUME");
		}
		foreach (SoundPlayer soundPlayer in workingPlayers)
		{
			soundPlayer.Resume();
		}
		
		foreach (SoundPlayer soundPlayer in dynamicSounds)
		{
			if (soundPlayer.IsPlaying)
			{
				soundPlayer.Resume();
			}
		}
		
		foreach (SoundPlayer soundPlayer in ambientSounds)
		{
			if (soundPlayer.IsPlaying)
			{
				soundPlayer.Resume();
			}
		}
	}



	/// <summary>
	/// The list is null before OnInitialize, so volume changes made earlier only update the stored
	/// values.
	/// </summary>
	public void AdjustPlayerVolumes()
	{
		if (workingPlayers == null)
		{
			return;
		}

		for (int i = 0; i < workingPlayers.Count; i++)
		{
			if (workingPlayers[i] != null)
			{
				workingPlayers[i].AdjustVolume();
			}
		}
	}

	/// <summary>
	/// Matches on the source's clip name and updates only the first match. Volume clamps the value
	/// to 0 to 1.
	/// </summary>
	public void SetCustomVolume(string clipName, float volume)
	{
		foreach (SoundPlayer soundPlayer in workingPlayers)
		{
			if (soundPlayer.audioSource.clip.name.Equals(clipName))
			{
				soundPlayer.Volume = volume;
				soundPlayer.AdjustCustomVolume();
				break;
			}
		}
	}



	/// <summary>
	/// Each new player is parented under this object, so it is destroyed along with it.
	/// </summary>
	protected SoundPlayer CreateSoundPlayer()
	{
		Vector3 pos = transform.position + new Vector3(0f,0f,0.03f);		
		GameObject soundPlayer = GameObject.Instantiate(SoundPlayerPrefab, pos, transform.rotation) as GameObject;
		soundPlayer.transform.parent = transform;
		
		return soundPlayer.GetComponent<SoundPlayer>();
	}

	
	/// <summary>
	/// Players flagged DontRelease and the inspector's dynamic and ambient players leave the
	/// working list but are kept out of the free pool.
	/// </summary>
	public void ReleasePlayer(SoundPlayer player)
	{
		workingPlayers.Remove(player);
		if ((player.flags & SoundPlayFlags.DontRelease) == SoundPlayFlags.DontRelease
			    || Array.IndexOf(dynamicSounds, player) >= 0
			    || Array.IndexOf(ambientSounds, player) >= 0)
		{
			return;
		}
		freePlayers.Add(player);
	}
	
	public void Stop(SoundPlayer player)
	{
		player.Stop(true);
	}
		
	
	/// <summary>
	/// Takes the oldest free player, or creates a new one when none is free.
	/// </summary>
	public SoundPlayer GetPlayer()
	{
		SoundPlayer player = null;

		if (freePlayers.Count == 0)
		{
			player = CreateSoundPlayer();
		}
		else
		{
			player = freePlayers[0];
			freePlayers.RemoveAt(0);
		}
		
		workingPlayers.Add(player);
		return player;
	}

	/// <summary>
	/// Only Sfx-flagged clips are unloaded. Clips held in the preloaded cache are kept, so later
	/// lookups still return them.
	/// </summary>
	public void UnloadClip(AudioClip clip, SoundPlayFlags flags)
	{
		if ((flags & SoundPlayFlags.Sfx) == 0)
		{
			return;
		}
		foreach (var preloaded in preloadedClipsDict)
		{
			if (preloaded.Value == clip)
			{
				return;
			}
		}
		Resources.UnloadAsset(clip);
	}

	#endregion
	
}
