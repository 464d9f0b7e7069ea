/*
 * Simulates a swing as a normalized value time in 0..1 that scrubs swingClip and, while the spoon
 * is held, the fake Violett's violettClipSwing. Update integrates force, pulling time back to rest
 * at 0.1, damping on each crossing and bouncing off both ends; while zaparzacz.Holding it eases
 * time to 0.9 and zeroes force. Click and Drag from ButtonBase add force from vertical swipes or
 * play cutscenes to grab and release the spoon. ChangeState, called with step numbers 0 to 4,
 * moves the hz state that gates input.
 */
using UnityEngine;
using System.Collections;

public class CzajnikButla : AdventureItem {
	
	public CzajnikScene czajnik;
	public ButtonBase button;
    public GameObject violett;
    public GameObject fakeViolett;
	public GameObject fakeViolettAnimator;
    public CzajnikZaparzacz zaparzacz;
    public Transform spoonPlacement;
    public float maxSpoonDist;

    public AnimationClip swingClip;
    public AnimationClip violettClipSwing;
    public AnimationClip violettClipIdle;

    /// <summary>
    /// velocity is the per-second pull toward rest; violettStr scales swipe force.
    /// </summary>
    public float velocity = 0.0003f;
    public float violettStr = 0.0005f;

    private Vector3 currentTouch;
    private Vector3 lastTouch;

	/// <summary>
	/// time is the normalized clip position with rest at 0.1; force is its rate of change per
	/// second.
	/// </summary>
	public float time;
	public float force;
    public float minStopForce;
    public float minStopTime = 0.001f;

    public enum hz { grabedSpoon, dropedSpoon, grabingSpoon, dropingSpoon, runingToSpoon };

    public hz state;
    /// <summary>
    /// Remembers the side of rest last seen, so the 0.8 damping applies once per crossing.
    /// </summary>
    bool right;

    /// <summary>
    /// Normalizes drag pixels to a 500-pixel-tall screen; a 1000-pixel screen gives 0.5.
    /// </summary>
    float heightF;

    public SoundPlayer sfxLoop;
    public GameObject mobileLychaCollider;

	void Start () 
	{
        // With swipe enabled the main collider takes input and mobileLychaCollider is off;
        // otherwise both keep their configured state.
        if (!ViolettPlayerPrefs.NoSwipe)
        {
            Colliders[0].gameObject.GetComponent<Collider>().enabled = true;
            mobileLychaCollider.GetComponent<Collider>().enabled = false;
        }
		time = 0.1f;

		button.OnClick += Click;
		button.OnDrag += Drag;
		heightF = 500f/Screen.height;
	}
	
	public override void Update () 
	{
        base.Update();
        // Loop volume follows the absolute force, so a still swing is silent.
        sfxLoop.customVolume = Mathf.Abs(force);
        sfxLoop.AdjustCustomVolume(1f);

        if (!zaparzacz.Holding)
        {
            // Above rest the pull subtracts, below it adds; exactly at 0.1 neither applies.
            if (time > 0.1f)
            {
                force -= velocity * Time.deltaTime;
                
                if (!right)
                {
                    force *= 0.8f;
                    right = true;
                }
            }
            if (time < 0.1f)
            {
                force += velocity * Time.deltaTime;
                if (right)
                {
                    force *= 0.8f;
                    right = false;
                }
            }
            // Hitting 0 reverses and halves force; hitting 1 reverses and divides by 20 with a
            // sound, so 0.4 becomes -0.02.
            if (time < 0f)
            {
                time = 0f;
                force = -force / 2f;
                
            }
            if (time > 1f)
            {
                time = 1f;
                force = -force / 20f;
                AdventureScene.Instance.soundSystem.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "2/podw butel lyzka");

            }
            // Both thresholds scale with deltaTime; when force and offset are tiny the swing snaps
            // to rest.
            if (Mathf.Abs(force) < minStopForce*Time.deltaTime && Mathf.Abs(time-0.1f) < minStopTime * Time.deltaTime)
            {
                force = 0;
                time = 0.1f;
            }
            else
            {
                time = time + force * Time.deltaTime;
            }
        }
        else
        {
            // While held, time eases toward 0.9 with factor 10 * deltaTime and all momentum is
            // dropped.
            time = Mathf.Lerp(time, 0.9f, 10f*Time.deltaTime);
            force = 0;
        }

        // Bujanie zaparzacza
        GetComponent<Animation>()[swingClip.name].time = GetComponent<Animation>()[swingClip.name].length * time;
        GetComponent<Animation>()[swingClip.name].speed = 0;
        GetComponent<Animation>().Play(swingClip.name);

        if (state == hz.grabingSpoon || state == hz.grabedSpoon )
        {
            // The fake Violett uses the same normalized time, so her pose matches the swing.
            fakeViolettAnimator.GetComponent<Animation>()[violettClipSwing.name].time = fakeViolettAnimator.GetComponent<Animation>()[violettClipSwing.name].length * time;
            fakeViolettAnimator.GetComponent<Animation>()[violettClipSwing.name].speed = 0f;
            fakeViolettAnimator.GetComponent<Animation>().CrossFade(violettClipSwing.name, 0.5f);
        }
    }
	
	public void Drag(Vector3 position, ButtonBase button)
	{
        // Only works with swipe enabled and reads the first touch, or the mouse when there is none.
        if (ViolettPlayerPrefs.NoSwipe) return;
		if ( !zaparzacz.Holding )
		{
			lastTouch = currentTouch;
			currentTouch = Input.touchCount > 0 ? (Vector3)Input.touches[0].position : Input.mousePosition;
			// Force is added only near rest with the spoon grabbed; a 20-pixel downward move on a
			// 1000-pixel screen with violettStr 0.0005 adds about 0.005.
			if (time < 0.15f & state == hz.grabedSpoon)
            {
                float speed = (lastTouch.y - currentTouch.y) * heightF * violettStr / (1f-Time.deltaTime);
                force += speed;
            }
		}
	}
	
	public void Click(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase == InputPhase.InputBegan)
		{
			// Tapping a dropped spoon plays cutscene 28 when Violett is within maxSpoonDist of
			// spoonPlacement, otherwise 27; the touch baseline is reset first.
			if(!zaparzacz.Holding && state == hz.dropedSpoon)
			{
				currentTouch = Input.touchCount > 0 ? (Vector3)Input.touches[0].position : Input.mousePosition;
				lastTouch = currentTouch;
                if (CutsceneManager.Instance.IsPlaying) return;
                if (Vector3.Distance(spoonPlacement.transform.position, violett.transform.position) < maxSpoonDist)
                {
                    CutsceneManager.Instance.PlayCutsceneChecked(28, true);
                }
                else
                { 
                    CutsceneManager.Instance.PlayCutsceneChecked(27, true);
                }
			}
			else
			{
                // Other taps play the no-no cutscene while holding and cancel any pending release.
                if (zaparzacz.Holding)
                {
                    AdventureScene.Instance.PlayViolettNoNoCutscene();
                }
                StopCoroutine("ActionTrackingDropReqest");
			}
			button.OnFocusOff();
		}
		if(inputPhase ==  InputPhase.InputEnded)
		{
			// Releasing during approach or grab waits in ActionTrackingDropReqest until the spoon
			// is grabbed.
			if(!zaparzacz.Holding && (state == hz.runingToSpoon || state == hz.grabingSpoon || state == hz.grabedSpoon))
			{
				StartCoroutine("ActionTrackingDropReqest");
			}
			button.OnFocusOff();
		}
	}
	
	public void ChangeState(string dumy, int state)
	{
		// Step numbers map to states: 0 dropping, 1 grabbing, 2 grabbed, 3 dropped, 4 running to
		// the spoon.
		if(state == 0)
		{
			this.state = hz.dropingSpoon;
			czajnik.macamLyche = false;
            // A weak swing at release, below 15 * violettStr (0.0075 by default), requests an
            // input hint.
            if (force < violettStr*15f)
            {
                RequestHint(AdventureItemHintType.Input);
            }
		}
		if(state == 1)
		{
			czajnik.macamLyche = true;
			this.state = hz.grabingSpoon;
			// Step 1 also sets grabbed after 0.5 s even without step 2.
			StartCoroutine("ActionTrackingGrabing");
		}
		if(state == 2)
		{
			this.state = hz.grabedSpoon;
		}
		if(state == 3)
		{
			this.state = hz.dropedSpoon;
            // Step 3 queues cutscene 7 and after 1 s checks whether cutscene 8 is still needed.
            CutsceneManager.Instance.QueueCutscene(7);

            Invoke("HelperCut", 1f);
        }
        if (state == 4)
        {
            this.state = hz.runingToSpoon;
        }
    }

    float counter;
    IEnumerator ActionTrackingGrabing()
    {
       
        counter = 0f;
        while(counter < 0.5f)
        {
            counter += Time.deltaTime;
            yield return 0;
        }
        state = hz.grabedSpoon;
        StopCoroutine("ActionTrackingGrabing");
        yield return 0;
    }

	/// <summary>
	/// Once grabbed, plays cutscene 31 and, 0.5 s later, 32.
	/// </summary>
	IEnumerator ActionTrackingDropReqest()
	{
        
		while(state != hz.grabedSpoon)
		{
			yield return 0;
		}
        CutsceneManager.Instance.PlayCutsceneChecked(31, true);
        Invoke("StopUse2" , 0.5f);
        StopCoroutine("ActionTrackingDropReqest");
		yield return 0;
	}

    void StopUse2()
    {
        CutsceneManager.Instance.PlayCutsceneChecked(32, true);
    }

    void HelperCut()
    {
        // Queues cutscene 8 only if the spoon was not picked up during that second.
        if (state != hz.grabedSpoon && (state != hz.grabingSpoon))
        {
           CutsceneManager.Instance.QueueCutscene(8);
        }
    }

    public void SwingAuto(string s, int i)
    {
        // Ignored unless the spoon lies dropped; plays cutscene 30 or 29 by the same distance test
        // as Click.
        if (state != hz.dropedSpoon) return;

            if (Vector3.Distance(spoonPlacement.transform.position, violett.transform.position) < maxSpoonDist)
            {
                CutsceneManager.Instance.PlayCutsceneChecked(30, true);
            }
            else
            {
                CutsceneManager.Instance.PlayCutsceneChecked(29, true);
            }
        StartCoroutine("AutoPlay");
    }

    IEnumerator AutoPlay()
    {
        // Waits for a grabbed spoon near rest, adds a fixed force of 2, then requests release 0.3
        // s later.
        while (time >= 0.15f || state != hz.grabedSpoon)
        {
            yield return 0;
        }
        force += 2.0f;
        yield return new WaitForSeconds(0.3f);
        StartCoroutine("ActionTrackingDropReqest");
    }

    public void ChangeColliderState(bool state)
    {
        // True picks the collider matching the swipe setting; false disables both.
        if (state)
        {
            if (!ViolettPlayerPrefs.NoSwipe)
            {
                Colliders[0].gameObject.GetComponent<Collider>().enabled = true;
                mobileLychaCollider.GetComponent<Collider>().enabled = false;
            }
            else {
                Colliders[0].gameObject.GetComponent<Collider>().enabled = false;
                mobileLychaCollider.GetComponent<Collider>().enabled = true;
            }
        }
        else 
        {
            Colliders[0].gameObject.GetComponent<Collider>().enabled = false;
            mobileLychaCollider.GetComponent<Collider>().enabled = false;
        }
    }

}
