/*
 * Drives a rope that can be pulled with the mouse. It scrubs a spring clip on two Animation
 * components, its own and secondRope, in step. Pulling sets an offset from 0 to 2, where 1 is
 * rest, mapped to normalizedTime offset/4. Releasing enters Bounce, which Update eases back to
 * idle. CutOff switches to the cut clips for good and stores variable 30169. The same item runs
 * the fan, whose speed and sound pitch Update eases toward on or off.
 */
using UnityEngine;

public class RopeSpring : AdventureItem
{
	public enum SpringPhase{None, Spirng, Bounce, Cutoff}
	public BroadcastCollider[] colliders;
	public AnimationClip springAnimation;
	public AnimationClip idleAnimation;
	public AnimationClip springCietaAnimation;
	public AnimationClip cutIdleAnimation;
	public AnimationClip cutIdleCietaAnimation;
	public AnimationClip cutoffAnimation;
	public Transform centerBone;
	public Animation secondRope;
	public GameObject[] hangElements;
	public AnimationClip[] hangBounceAnimation;
	AnimationState springState;
	AnimationState springCietaState;
	AnimationState cutIdleState;
	AnimationState cutIdleCietaState;
	AnimationState idleState;
	AnimationState idleCietaState;
	/// <summary>
	/// The offset the drag is heading to, in the same 0–2 range as offset. Update eases offset
	/// toward it.
	/// </summary>
	float targetOffset = 1.0f;
	public float idleOffsetPosition;
	SpringPhase springPhase;
	int cutOff;
	AnimationState wentylatorState;

	bool ropeStartDragging;
	bool weDragging;
	Vector3 lastPosition;
	float offset;
	float fadeSpeed;
	bool isCursorLocked;

	public GameObject wentylator;
	public Collider przelacznik;
	bool wentylatorOn;
	float angle;
	public SoundPlayer kurekSfx;
	public ParticleSystem para;
	public SoundPlayer wentylatorSfx;

	/// <summary>
	/// Fan state is restored first with p = 2. The stored cut state then picks between the pullable
	/// rope and the cut pose.
	/// </summary>
	public override int OnBeforeEnter(bool play)
	{
		SetUpAnimationStates();
		wentylator.GetComponent<Animation>()[wentylator.GetComponent<Animation>().clip.name].wrapMode = WrapMode.Loop;
		przelacznik.enabled = false;
		wentylatorState = wentylator.GetComponent<Animation>()[wentylator.GetComponent<Animation>().clip.name];
		PrzelacznikSwitch(string.Empty, 2);
		cutOff = AdventureManager.Instance.GetVariable(30169);

		if(cutOff == 0)
		{
			hangElements[0].SetActive(true);
			hangElements[1].SetActive(true);
			hangElements[2].SetActive(true);
			ConnectInput();
			SetNormalAnimation();
			springPhase = SpringPhase.None;
		}else
		{
			DisconnectInput();
			SetCufOffAnimation();
			hangElements[0].SetActive(false);
			hangElements[1].SetActive(false);
			hangElements[2].SetActive(false);
			springPhase = SpringPhase.Cutoff;
		}
		return -1;
	}

	void ConnectInput()
	{
		for(int i=0; i<colliders.Length; i++)
		{
			colliders[i].Input += OnInput;
			colliders[i].DragInput += OnDragInput;
		}
	}


	void DisconnectInput()
	{
		for(int i=0; i<colliders.Length; i++)
		{
			colliders[i].Input -= OnInput;
			colliders[i].DragInput -= OnDragInput;
		}
	}

	/// <summary>
	/// Caches the states once. The second rope's idle uses the clip name of idleAnimation, so
	/// secondRope needs a clip of that name.
	/// </summary>
	void SetUpAnimationStates()
	{
		idleState = GetComponent<Animation>()[idleAnimation.name];
		springState = GetComponent<Animation>()[springAnimation.name];
		idleCietaState = secondRope[idleAnimation.name];
		springCietaState = secondRope[springCietaAnimation.name];
		cutIdleState = GetComponent<Animation>()[cutIdleAnimation.name];
		cutIdleCietaState = secondRope[cutIdleCietaAnimation.name];
		offset = 0.0f;
	}

	/// <summary>
	/// Jumps straight to the cut idle pose without the fall clips, for entering after the cut, and
	/// enables the switch collider.
	/// </summary>
	void SetCufOffAnimation()
	{
		GetComponent<Animation>().Stop();
		secondRope.Stop();
		GetComponent<Animation>().Blend(cutIdleState.name, 1.0f);
		secondRope.Blend(cutIdleCietaState.name, 1.0f);
		przelacznik.enabled = true;

		for(int i=0; i<hangElements.Length; i++)
		{
			hangElements[i].SetActive(false);
		}
	}

	void SetNormalAnimation()
	{
		GetComponent<Animation>().Blend(idleState.name, 1.0f);
		GetComponent<Animation>().Blend(springState.name, 0.0f);
		secondRope.Blend(idleCietaState.name, 1.0f);
		secondRope.Blend(springCietaState.name, 0.0f);
		// Speed 0 freezes the spring clip, so dragging moves it only through normalizedTime.
		springState.speed = 0.0f;
		springCietaState.speed = 0.0f;

		for(int i=0; i<hangElements.Length; i++)
		{
			hangElements[i].GetComponent<Animation>().Blend("hang_idle", 1.0f);
			for(int j=0; j<2; j++)
			{
				hangElements[i].GetComponent<Animation>().Blend(hangBounceAnimation[j].name, 0.0f);
			}
			// A random start time keeps the hanging elements from swaying in step.
			hangElements[i].GetComponent<Animation>()["hang_idle"].time = Random.Range(0, hangElements[i].GetComponent<Animation>()["hang_idle"].length);
		}
	}

	public override void Update()
	{
		base.Update();
		if(springPhase == SpringPhase.Bounce)
		{
			// During Bounce the speed eases toward 2 while the weight fades toward 0, so the
			// bounce settles into idle. A smaller pull fades faster.
			springState.speed = Mathf.Lerp(springState.speed, 2.0f, Time.deltaTime * 2);
			springCietaState.speed = springState.speed;

			springState.weight = Mathf.Lerp(springState.weight, 0.0f, Time.deltaTime * fadeSpeed);
			springCietaState.weight = springState.weight;

			for(int i=0; i<hangElements.Length; i++)
			{
				for(int j=0; j<2; j++)
				{
					hangElements[i].GetComponent<Animation>()[hangBounceAnimation[j].name].speed = springState.speed;
				}
			}
		}
		
		if(weDragging)
		{
			// Eases normalizedTime toward targetOffset/4 at a rate of 5 per second. Sample applies
			// the pose in the same frame even though the clip speed is 0.
			float nearestOffset = Mathf.Lerp(springState.normalizedTime, targetOffset / 4, Time.deltaTime * 5);
			offset = nearestOffset * 4;
			springState.normalizedTime = nearestOffset;
			GetComponent<Animation>().Sample();
			
			springCietaState.normalizedTime = nearestOffset;
			secondRope.Sample();
		}

		if(wentylatorState != null)
		{
			if(wentylatorOn)
			{
				// Pitch follows speed, so the fan sound winds up and down with the blades.
				wentylatorState.speed = Mathf.SmoothStep(wentylatorState.speed, 1, Time.deltaTime * 3);
			}else
			{
				wentylatorState.speed = Mathf.SmoothStep(wentylatorState.speed, 0, Time.deltaTime * 3);
			}

			wentylatorSfx.audioSource.pitch = wentylatorState.speed;
		}
	}

	/// <summary>
	/// Works only once: it records the cut, stops input, fades the spring over 2 s and drops the
	/// three hanging elements with their fall clips.
	/// </summary>
	public void CutOff()
	{
		if(springPhase != SpringPhase.Cutoff)
		{
			AdventureManager.Instance.SetVariable(30169, 1);
			springPhase = SpringPhase.Cutoff;
			DisconnectInput();
			secondRope.Blend(cutoffAnimation.name, 1.0f);
			
			secondRope.Blend(idleCietaState.name, 0.0f);
			secondRope.Blend(cutIdleCietaState.name, 0.0f);
			
			GetComponent<Animation>().Blend(idleState.name, 0.0f);
			GetComponent<Animation>().Blend(springState.name, 0.0f, 2.0f);
			secondRope.Blend(springCietaState.name, 0.0f, 2.0f);
			
			GetComponent<Animation>().Blend(cutIdleState.name, 1.0f);
			secondRope.Blend(cutIdleCietaState.name, 1.0f);
			
			hangElements[0].GetComponent<Animation>().Blend("hang_idle", 0.0f);
			hangElements[1].GetComponent<Animation>().Blend("hang_idle", 0.0f);
			hangElements[2].GetComponent<Animation>().Blend("hang_idle", 0.0f);
			
			hangElements[0].GetComponent<Animation>().Blend("hang_fall_0", 1.0f);
			hangElements[1].GetComponent<Animation>().Blend("hang_fall_1", 1.0f);
			hangElements[2].GetComponent<Animation>().Blend("hang_fall_2", 1.0f);
			przelacznik.enabled = true;
			// The fall clips get one second before the elements are hidden.
			Invoke("DisableHangElements", 1.0f);
		}
	}

	void DisableHangElements()
	{
		hangElements[0].SetActive(false);
		hangElements[1].SetActive(false);
		hangElements[2].SetActive(false);
	}



	void OnInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		// A drag can start only when a cutscene may play, because StartDragging plays cutscene 23.
		if(AdventureScene.Instance.CanPlayCutscene && inputPhase == InputPhase.InputBegan)
		{
			offset = CalculateOffset();
			StartDragging();
		}
		
		// On release the cursor is unlocked if it was locked, and the rope bounces with cutscene
		// 24 queued.
		if(inputPhase == InputPhase.InputEnded)
		{
			if(weDragging)
			{
				weDragging = false;

				if(isCursorLocked)
				{
					isCursorLocked = false;
					CursorScript.Instance.UnlockCursor();
				}

				SetBounceState(true);
			}
		}
	}

	/// <summary>
	/// Maps the center bone's z to an offset, and both branches give 1 at z = -0.3. For example, z
	/// = -0.45 below idleOffsetPosition gives (0.6 - 0.45)/0.3 = 0.5.
	/// </summary>
	float CalculateOffset()
	{
		if(centerBone.localPosition.z >= idleOffsetPosition)
		{
			return 1.0f + Mathf.Abs(0.3f + centerBone.localPosition.z) * 2.0f;
		}else
		{
			return (0.6f - Mathf.Abs(centerBone.localPosition.z)) * (1.0f / 0.3f);
		}
		
	}

	void StartDragging()
	{
		ropeStartDragging = true;
		weDragging = true;
		
		CutsceneManager.Instance.PlayCutscene(23);
		SetSpringState();
		
	}

	/// <summary>
	/// The spring is set to full weight with no fade and sampled at offset/4, so the rope holds its
	/// current pose when the drag begins.
	/// </summary>
	void SetSpringState()
	{
		springPhase = SpringPhase.Spirng;
		springState.speed = 0.0f;
		springCietaState.speed = 0.0f;
		GetComponent<Animation>().Blend(springState.name, 1.0f, 0.0f);
		GetComponent<Animation>().Blend(idleState.name, 0.0f, 0.0f);
		springState.normalizedTime = offset / 4.0f;
		GetComponent<Animation>().Sample();
		
		secondRope.Blend(springCietaState.name, 1.0f, 0.0f);
		secondRope.Blend(idleCietaState.name, 0.0f, 0.0f);
		springCietaState.normalizedTime = offset / 4.0f;
		secondRope.Sample();
	}

	/// <summary>
	/// The strength is d = |1 - offset|. Below 0.25 there is no spring, only idle at speed 1.
	/// Otherwise the weight is d and the speed is 6d. For offset 1.8, d = 0.8, giving weight 0.8,
	/// speed 4.8, fadeSpeed 1.4 and a hang fade of 5.2 s.
	/// </summary>
	void SetBounceState(bool lookOff = false)
	{
		if(lookOff)
			CutsceneManager.Instance.QueueCutscene(24);

		springPhase = SpringPhase.Bounce;
		
		float springWeight;
		float springSpeed;
		if(Mathf.Abs(1.0f - offset) < 0.25f)
		{
			springWeight = 0.0f;
			springSpeed = 1.0f;
		}else
		{
			springWeight = Mathf.Abs(1.0f - offset) * 1.0f;
			springSpeed = springWeight * 6.0f;
		}
		
		fadeSpeed = 3.0f - (Mathf.Abs(1.0f - offset) * 2.0f);

		springState.speed = springSpeed;
		GetComponent<Animation>().Blend(springState.name, 1.0f);
		GetComponent<Animation>().Blend(idleAnimation.name, 1.0f);
		springState.weight = springWeight;
		if(springWeight == 0.0f)
		{
			idleState.weight = 1.0f;
		}else
		{
			idleState.weight = 0.0f;
		}
		
		// A pull past rest starts in the second half of the clip. For offset 1.8 that is 0.5 +
		// 0.2/4 = 0.55.
		if(offset > 1.0f)
		{
			springState.normalizedTime = 0.5f + Mathf.Abs(2.0f - offset) / 4.0f;
		}else
		{
			springState.normalizedTime = offset / 4.0f;
		}
		
		springCietaState.speed = springSpeed;
		secondRope.Blend(springCietaState.name, 1.0f);
		secondRope.Blend(idleAnimation.name, 1.0f);
		springCietaState.weight = springWeight;
		idleCietaState.weight = idleState.weight;
		springCietaState.normalizedTime = springState.normalizedTime;

		for(int j=0; j<hangElements.Length; j++)
		{
			for(int i=0; i<2; i++)
			{
				hangElements[j].GetComponent<Animation>()[hangBounceAnimation[i].name].speed = springState.speed;
				hangElements[j].GetComponent<Animation>()[hangBounceAnimation[i].name].weight = springState.weight;

				hangElements[j].GetComponent<Animation>().Blend(hangBounceAnimation[i].name, 0.0f, 10.0f - Mathf.Abs(1.0f - offset) * 6.0f);

				hangElements[j].GetComponent<Animation>()[hangBounceAnimation[i].name].time = Random.Range(0, hangElements[j].GetComponent<Animation>()[hangBounceAnimation[i].name].length);
			}
		}
	}
	
	/// <summary>
	/// The first drag event after a press records the baseline position, seeds the target from the
	/// current offset and locks the grab cursor.
	/// </summary>
	void OnDragInput(Vector3 position, BroadcastCollider broadcastCollider)
	{
		if(ropeStartDragging)
		{
			lastPosition = position;
			ropeStartDragging = false;
			targetOffset = offset;
			CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
			isCursorLocked = true;
		}
		
		if(weDragging)
		{
			// Vertical movement counts double and is clamped to 0–2. For example, moving up 0.1
			// raises the target by 0.2.
			targetOffset += (position.y - lastPosition.y) * 2.0f;
			targetOffset = Mathf.Clamp(targetOffset, 0.0f, 2.0f);
			lastPosition = position;
		}
	}

	public void KurekOpen(string s, int p)
	{
		kurekSfx.Play();
	}

	public void KurekClose(string s, int p)
	{
		kurekSfx.Stop(true);
	}

	/// <summary>
	/// An offset of 1.1 gives d = 0.1, below 0.25, so the rope settles at once into idle at speed
	/// 1.
	/// </summary>
	public void KurekStuck(string s, int p)
	{
		offset = 1.1f;
		SetBounceState();
	}

	public void ParaPrewarm(string s, int p)
	{
		// Simulating 15 seconds first makes the particles appear already running.
		para.Simulate(15.0f);
		para.Play();
	}

	/// <summary>
	/// Acts only when variable 30166 is 4, and otherwise only turns the fan off. A p of 2 starts it
	/// at full speed at once. Otherwise it starts at speed 0 so Update spins it up.
	/// </summary>
	public void PrzelacznikSwitch(string s, int p)
	{
		if(AdventureManager.Instance.GetVariable(30166) == 4)
		{
			if(p == 2)
			{
				wentylator.GetComponent<Animation>().Play();
				wentylatorState.speed = 1.0f;
				wentylatorSfx.Play();
				wentylatorSfx.audioSource.pitch = 1.0f;
			}
			var var = AdventureManager.Instance.GetVariable(30173);
			if(var == 0)
			{
				// Opens the north spider entry that PajakManager checks.
				AdventureManager.Instance.SetVariable(30173, 1);
			}
			
			
			if(!wentylator.GetComponent<Animation>().isPlaying)
			{
				wentylator.GetComponent<Animation>().Play();
				wentylatorState.speed = 0.0f;
				wentylatorSfx.Play();
				wentylatorSfx.audioSource.pitch = 0.0f;
			}
			wentylatorOn = true;
		}else
		{
			wentylatorOn = false;
		}
	}


}
