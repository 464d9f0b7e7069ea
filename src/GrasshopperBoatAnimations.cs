/*
 * Plays the motor boat's legacy clips and ties engine sound, bow particles, colliders and a scene
 * variable to them through timed clip events built in Awake. After CLIP_PRZYPLYWA ends, the boat
 * cross-fades to CLIP_IDLE and starts a 6 s one-shot timer. When the timer fires, Update starts
 * CLIP_ODPLYWA unless cutscene 5 is playing. Boat.StartInSequence calls StopIdleTimer.
 */
using UnityEngine;

public class GrasshopperBoatAnimations : AnimationHandler
{
	public bool TransportSequenceContinues;
	public const string CLIP_PRZYPLYWA = "Animacje_statku_przyplywa2";
	public const string CLIP_IDLE = "Animacje_statku_idle2";
	public const string CLIP_ODPLYWA = "Animacje_statku_odplywa2";
	public WyspaController Controller;
	public string OnBeforeEnterClipName;
	public float OnBeforeEnterClipTime;
	public GameObject KliwaterParticles;
	public SoundPlayer MotorekSound;
	private SimpleTimer IdleTimer = new SimpleTimer(6f, SimpleTimer.TimerType.ONCE);
	
	public GrasshopperBoatAnimations()
	{
	}
	
	private void OnEngineStoppedPrzyplywa()
	{
		MotorekSound.FadeOut(0.1f);
		// Low-end mode leaves the particles untouched, in both the start and stop handlers.
		if (!WyspaScene.IsLowEnd)
		{
			ParticleEmitter l_ParticleEmitter = KliwaterParticles.GetComponent<ParticleEmitter>();
			l_ParticleEmitter.emit = false;
		}
	}
	
	private void OnEngineStoppedOdplywa()
	{
		MotorekSound.FadeOut(1f);
		if (!WyspaScene.IsLowEnd)
		{
			ParticleEmitter l_ParticleEmitter = KliwaterParticles.GetComponent<ParticleEmitter>();
			l_ParticleEmitter.emit = false;
		}
	}
	
	private void OnEngineStarted()
	{
		MotorekSound.Play();
		if (!WyspaScene.IsLowEnd)
		{
			ParticleEmitter l_ParticleEmitter = KliwaterParticles.GetComponent<ParticleEmitter>();
			l_ParticleEmitter.emit = true;
		}
	}
	
	public override void Awake()
	{
		base.Awake();
		// Both moving clips start the engine at 5% of their length, stop it at 95% and finish at
		// 100%. The two stop handlers differ only in fade time, 0.1 s versus 1 s.
		BuildOnStartedEvent("Animacje_statku_odplywa2", "OnEngineStarted", 0.05f);
		BuildOnFinishedEvent("Animacje_statku_odplywa2", "OnEngineStoppedOdplywa", 0.95f);
		BuildOnFinishedEvent("Animacje_statku_odplywa2", "OnOdplywaFinished", 1f);
		BuildOnStartedEvent("Animacje_statku_przyplywa2", "OnEngineStarted", 0.05f);
		BuildOnFinishedEvent("Animacje_statku_przyplywa2", "OnEngineStoppedPrzyplywa", 0.95f);
		BuildOnFinishedEvent("Animacje_statku_przyplywa2", "OnPrzyplywaFinished", 1f);
		// The boat's AdventureItem starts with its object disabled.
		base.GetComponent<AdventureItem>().SetObjectEnabled(false);
	}

	public void OnOdplywaFinished()
	{
		TransportSequenceContinues = false;
		if (Controller.IsViolettOnGrasshopperBoat())
		{
			// Changes location only when the controller reports the character on the boat.
			AdventureScene.Instance.SetLocation(Location.Ogrod);
		}
	}

	public void OnPrzyplywaFinished()
	{
		CrossFadeToClip("Animacje_statku_idle2", 1f);
		IdleTimer.Restart();
		// Variable 30330 is 1 while the boat waits and goes back to 0 when it leaves. Colliders
		// are turned on and off at the same two points.
		AdventureManager.Instance.SetVariable(30330, 1);
		base.GetComponent<AdventureItem>().SetColliderEnabled(true, true);
	}

	public void PlayOdplywaClip()
	{
		CrossFadeToClip("Animacje_statku_odplywa2", 1f);
		AdventureManager.Instance.SetVariable(30330, 0);
		base.GetComponent<AdventureItem>().SetColliderEnabled(false, true);
		TransportSequenceContinues = true;
	}

	public void PlayPrzyplywaClip()
	{
		PlayClip("Animacje_statku_przyplywa2");
		TransportSequenceContinues = true;
	}

	public void PlayIdleClip()
	{
		PlayClip("Animacje_statku_idle2");
		TransportSequenceContinues = true;
	}

	public void Update()
	{
		if (IdleTimer.Tick())
		{
			if (CutsceneManager.Instance.IsPlayingCut(5))
			{
				// Retries after a random 0.5 to 1 s instead of leaving during the cutscene.
				IdleTimer.Restart();
				IdleTimer.SetRandomPeriod(0.5f, 1f);
			}
			else
			{
				PlayOdplywaClip();
			}
		}
	}

	public void StopIdleTimer()
	{
		IdleTimer.Disable();
	}
}
