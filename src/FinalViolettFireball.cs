/*
 * Drives one of the heroine's fireballs from charge to end. OnBeginCast activates it and starts
 * emission, OnCastUpdate scales the particles, flare and light with the charge, and OnEndCast
 * stops emission and destroys it a second later. Explode fades it out over a second before
 * destroying it; Throw hands it to physics, and Update then turns it along its velocity and
 * destroys it once it leaves the play bounds. TOTAL_COUNT counts enabled instances across all
 * fireballs.
 */
using UnityEngine;

public class FinalViolettFireball : MonoBehaviour
{
	public enum State
	{
		Idle,
		Growing,
		OverGrowth,
		Fire,
		Hit,
		Explode,
		Throw
	}

	[System.NonSerialized]
	public float throwStrength;

	public static int TOTAL_COUNT = 0;

	public FinalScene scene;

	private State state;

	public ParticleSystem[] particleSystems;

	/// <summary>
	/// Per-system base sizes; it needs at least particleSystems.Length entries.
	/// </summary>
	private float[] particleBaseSize = new float[4] { 0.05f, 0.05f, 0.05f, 0.01f };

	private ParticleSystem.Particle[] particles = new ParticleSystem.Particle[256];

	public LensFlare fireballFlare;

	private float baseBrightness;

	private void Awake()
	{
		baseBrightness = fireballFlare.brightness;
	}

	private void OnEnable()
	{
		TOTAL_COUNT++;
	}

	private void OnDisable()
	{
		TOTAL_COUNT--;
	}

	private void UpdateViolettFireball(float size)
	{
		for (int i = 0; i < particleSystems.Length; i++)
		{
			float num = particleBaseSize[i] * size;
			int particles = particleSystems[i].GetParticles(this.particles);
			for (int j = 0; j < particles; j++)
			{
				this.particles[j].startSize = num;
			}
			particleSystems[i].SetParticles(this.particles, particles);
		}
		fireballFlare.brightness = baseBrightness * size;
	}

	/// <summary>
	/// Acts only from Idle; it starts at size 0 so the first OnCastUpdate grows it.
	/// </summary>
	public void OnBeginCast()
	{
		if (state == State.Idle)
		{
			StopCoroutine("ObjectFinished");
			CancelInvoke("ObjectFinished");
			SetFireballEmit(state: true);
			state = State.Growing;
			base.gameObject.SetActive(value: true);
			UpdateViolettFireball(0f);
		}
	}

	/// <summary>
	/// Acts only while Growing; the object is destroyed one second later.
	/// </summary>
	public void OnEndCast()
	{
		if (state == State.Growing)
		{
			state = State.Idle;
			SetFireballEmit(state: false);
			Invoke("ObjectFinished", 1f);
		}
	}

	private void SetFireballEmit(bool state)
	{
		for (int i = 0; i < particleSystems.Length; i++)
		{
			ParticleSystem.EmissionModule emission = particleSystems[i].emission;
			emission.enabled = state;
		}
	}

	private void ObjectFinished()
	{
		Object.Destroy(base.gameObject);
	}

	private void OnGUI()
	{
	}

	public void OnCastUpdate(float normTime, float alpha = -1f)
	{
		// Light intensity is 5·normTime, so 0.4 gives 2.
		GetComponent<Light>().intensity = normTime * 5f;
		UpdateViolettFireball(normTime);
	}

	/// <summary>
	/// Works from any state and starts a one-second fade that Update counts down.
	/// </summary>
	public void Explode()
	{
		state = State.Explode;
		for (int i = 0; i < particleSystems.Length; i++)
		{
			ParticleSystem.EmissionModule emission = particleSystems[i].emission;
			emission.enabled = false;
		}
		explodeTime = 1f;
	}

	private void UpdateExplodedViolettFireball(float size)
	{
		for (int i = 0; i < particleSystems.Length; i++)
		{
			float num = particleBaseSize[i] * size;
			int particles = particleSystems[i].GetParticles(this.particles);
			for (int j = 0; j < particles; j++)
			{
				this.particles[j].startSize = num;
				Color32 startColor = this.particles[j].color;
				// Alpha follows size: 0.5 gives 127.
				startColor.a = (byte)Mathf.Clamp((int)(size * 255f), 0, 255);
				this.particles[j].startColor = startColor;
			}
			particleSystems[i].SetParticles(this.particles, particles);
		}
		fireballFlare.brightness = baseBrightness * size;
		GetComponent<Light>().intensity = size * 5f;
	}

	private void OnExploded()
	{
		if (state == State.Explode)
		{
			state = State.Idle;
			SetFireballEmit(state: false);
			ObjectFinished();
		}
	}

	private float explodeTime = 1f;

	private void Update()
	{
		// The flare is kept at the fireball's screen position, at a fixed camera distance of the
		// scene's z plus 5.5.
		Vector3 position = Camera.main.WorldToScreenPoint(base.transform.position);
		position.z = scene.transform.position.z + 5.5f;
		fireballFlare.transform.position = Camera.main.ScreenToWorldPoint(position);
		switch (state)
		{
		case State.Explode:
			explodeTime -= Time.deltaTime;
			UpdateExplodedViolettFireball(Mathf.Clamp01(explodeTime));
			if (explodeTime < 0f)
			{
				OnExploded();
			}
			break;
		case State.Throw:
			if (GetComponent<Rigidbody>().useGravity)
			{
				float f = Mathf.Atan2(GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.x);
				// Turns the ball to face along its velocity, converting radians to degrees.
				base.transform.rotation = Quaternion.Euler(0f, 0f, f * 57.29578f);
			}
			// Leaving x > 2, x < -1.2 or y < -1.4 counts as a miss.
			if (base.transform.position.x > 2f || base.transform.position.y < -1.4f || base.transform.position.x < -1.2f)
			{
				OnThrowMissed();
			}
			break;
		}
	}

	private void OnThrowMissed()
	{
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().Sleep();
		state = State.Idle;
		ObjectFinished();
		if (DebuggerLog.FinalScene)
		{
			Debug.Log("Missed");
		}
	}

	public void Throw(Vector3 dir, float strength)
	{
		state = State.Throw;
		GetComponent<Rigidbody>().useGravity = true;
		throwStrength = strength;
		float num = 0.1f + 0.3f * strength;
		if (DebuggerLog.FinalScene)
		{
			Debug.Log("DIR: " + dir + ", PWR:  " + strength + ", force: " + num);
		}
		// The impulse is dir scaled by strength.
		GetComponent<Rigidbody>().AddForce(dir * strength, ForceMode.Impulse);
	}

	/// <summary>
	/// Any hit destroys the fireball immediately.
	/// </summary>
	public void OnSpidernessHit(FinalSpidernessController spiderness)
	{
		Object.Destroy(base.gameObject);
	}

	public void OnSpidernessForceShieldHit(FinalSpidernessForceShield shield)
	{
		Object.Destroy(base.gameObject);
	}

	public void OnViolettHit()
	{
		Object.Destroy(base.gameObject);
	}
}
