/*
 * Drives the caged character's swinging-cage puzzle: each swipe pushes the cage's own "swipe"
 * animation weight toward a target, and Update lerps that weight and blends it against "idle".
 * Once the swing is big enough at the right phase of the cycle, a hand-catch sequence starts. The
 * caged character's own animations run on the violett object, where RandomizeIdle cycles idle
 * clips; other actions halt it with StopIdle and later restart it with StartIdle. Variable 30136,
 * held in telekineza, switches between the swinging mode and the state after ConnectWithFairy,
 * where swipes only play a cutscene. OnInitialize must run before Update, which reads the cached
 * animation states.
 */
using UnityEngine;
using System.Collections;

public class ViolettCage : AdventureItem 
{
    private bool isInitialized = false;

    public GameObject violett;
    private AnimationState idleState;
    private AnimationState swipeState;
    /// <summary>
    /// Current weight of the cage's "swipe" animation. Update sets the "idle" weight to one minus
    /// this, so 0 means the cage hangs still.
    /// </summary>
    private float animWeight;
    /// <summary>
    /// Value that animWeight moves toward. Each swipe shifts it by 0.3, and Update clamps it to
    /// 0–1.2.
    /// </summary>
    private float targetWeight;

    /// <summary>
    /// True while animWeight is lerping quickly toward targetWeight after a swipe. While it is
    /// false, the weight decays slowly toward zero instead.
    /// </summary>
    private bool blendWeight;
    /// <summary>
    /// Set once the swing is big enough to start the catch. While it is set, swipes are ignored and
    /// the slow decay is paused. Only ConnectWithFairy clears it.
    /// </summary>
    private bool canConnect;

    /// <summary>
    /// Half of the cage's swing cycle, as computed by CageDirection: Left for normalized time below
    /// 0.5, Right from 0.5.
    /// </summary>
    public enum CageDir
    {
        Left,
        Right
    }

    /// <summary>
    /// The values double as indices into lookTarget, so that array's order must match Spinacz
    /// through Pajeczyca. Null is kept outside that range and is handled separately in
    /// SetLookTarget.
    /// </summary>
    public enum LookAt
    {
        Spinacz,
        SpinaczDuch,
        Guzik,
        Oszczynka,
        Kartka,
        Pstryczek,
        Fairy,
        Pajeczyca,
        Null = 99
  }

    private AnimationState swipeLeft;
    private AnimationState swipeRight;

    /// <summary>
    /// Violett's three idle clips. Index 0 is Idle1, which RandomizeIdle holds three times as long
    /// as the others.
    /// </summary>
    private AnimationState[] idleAnimation;
    private AnimationState idle;

    public FairyCage fairy;

    public GameObject blink;
    public GameObject[] lookTarget;
    public NPCHeadController headController;

    /// <summary>
    /// Copy of variable 30136. At 0, swinging and catching are enabled; at 1, swipes play cutscene
    /// 42 instead. ConnectWithFairy sets it to 1 locally.
    /// </summary>
    private int telekineza;

    public PoczatekManager manager;

    public override int OnBeforeEnter(bool play)
  {
        telekineza = AdventureManager.Instance.GetVariable(30136);
        // Input and help hints stay on only while the value is not 1.
        if (telekineza == 1)
        {
            allowHelpHint = false;
            allowInputHint = false;
        }
        else
        {
            allowInputHint = true;
            allowHelpHint = true;
        }

        return -1;
  }

    public override void OnInitialize()
    {
        Debug.Log("INITIALIZED!!");
        base.OnInitialize();

        blink.SetActive(false);

        targetWeight = 0;
        animWeight = 0;

        // Caches the cage's own states. Idle starts at full weight and swipe at zero, applied at
        // once with no fade, which matches animWeight 0.
        idleState = GetComponent<Animation>()["idle"];
        swipeState = GetComponent<Animation>()["swipe"];

        GetComponent<Animation>().Blend(idleState.name, 1.0f, 0.0f);
        GetComponent<Animation>().Blend(swipeState.name, 0.0f, 0.0f);

        idleAnimation = new AnimationState[3];
        idleAnimation[0] = violett.GetComponent<Animation>()["PlanszaPoczatek-Idle1"];
        idleAnimation[1] = violett.GetComponent<Animation>()["PlanszaPoczatek-Idle2"];
        idleAnimation[2] = violett.GetComponent<Animation>()["PlanszaPoczatek-Idle3"];

        swipeLeft = violett.GetComponent<Animation>()["PlanszaPoczatek-BujanieLewo"];
        swipeRight = violett.GetComponent<Animation>()["PlanszaPoczatek-BujaniePrawo"];

        swipeLeft.speed = 0.8f;
        swipeRight.speed = 0.8f;

        blendWeight = false;
        StartIdle();

        headController.TargetTransform = null;

        isInitialized = true;
    }

    public void SetLookTarget(LookAt lookAt)
    {
        // Null is checked first because its value 99 lies outside lookTarget.
        if(lookAt == LookAt.Null)
            headController.TargetTransform = null;
        else
            headController.TargetTransform = lookTarget[(int)lookAt].transform;
    }

    public void IsScared()
  {
        StopIdle();

        // Idle is stopped and not restarted here, so the falling clip and the queued "Zjazd" play
        // out without RandomizeIdle interrupting them.
        violett.GetComponent<Animation>().CrossFade("Spadanie", 0.5f);
        violett.GetComponent<Animation>().CrossFadeQueued("Zjazd", 0.5f);
  }

    public void KartkaClick(string s, int p)
    {
        // The reach for Kartka only happens while the swing is fairly small; otherwise the click
        // does nothing.
        if (animWeight < 0.6f)
        {
            StopIdle();

            violett.GetComponent<Animation>().CrossFade("PlanszaPoczatek-SieganiePoKartke", 0.5f);

            StartIdle(1.5f);

            CutsceneManager.Instance.PlayCutscene(4);
        }
    }

    public void CageCrash()
    {
        violett.GetComponent<Animation>().CrossFade("WypadZKlatki", 0.5f);
    }

    public void ForceMove(float time)
    {
        // Stopping CantDoItLoop skips the reset at its end, so the flag is cleared here to let
        // CantDoIt start again.
        StopIdle(); StopCoroutine("CantDoItLoop");
        cantDoItIsPlaying = false;

        violett.GetComponent<Animation>().CrossFade("PlanszaPoczatek-ForceMove", 0.5f);

        StartIdle(time);
    }

    float lastSwipeTime;
    bool leftSwiped, rightSwiped;

    /// <summary>
    /// Returns 0 when the swipe moved the cage and -1 when it was ignored.
    /// </summary>
    public override int OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider)
    {
        int retVal = -1;

        if (AdventureScene.Instance.CanPlayCutscene)
        {
            if (ViolettPlayerPrefs.NoSwipe == false)
            {
                if (telekineza == 0)
                {
                    lastSwipeTime = Time.timeSinceLevelLoad;

                    // Variable 30139 picks the direction, 1 for right and 0 for left. Any other
                    // value leaves the swipe ignored.
                    if (AdventureManager.Instance.GetVariable(30139) == 1)
                    {
                        retVal = 0;
                        SwipeRight();
                    }
                    if (AdventureManager.Instance.GetVariable(30139) == 0)
                    {
                        retVal = 0;
                        SwipeLeft();
                    }
                }
                else
                {
                    CutsceneManager.Instance.PlayCutscene(42);
                }
            }
            else if(ViolettPlayerPrefs.NoSwipe == true)
            {
                // NoSwipe mode: the swipe follows the cage's current swing half, at most one per
                // 0.2 s. The same direction cannot be pushed twice in a row unless 1.5 s pass
                // without a swipe, which clears both flags. For example, if the cage is in its
                // Right half and right was pushed 0.5 s ago, nothing happens until the cage
                // crosses into Left.
                float deltaT = Time.timeSinceLevelLoad - lastSwipeTime;
                float timeDean = 0.2f;

                if (deltaT > 1.5f)
                {
                    leftSwiped = false;
                    rightSwiped = false;
                }

                if (deltaT > timeDean)
                {
                    lastSwipeTime = Time.timeSinceLevelLoad;

                    if (CageDirection == CageDir.Right && !rightSwiped)
                    {
                        retVal = 0;
                        SwipeRight();
                        rightSwiped = true;
                        leftSwiped = false;
                    }
                    else if (CageDirection == CageDir.Left && !leftSwiped)
                    {
                        retVal = 0;
                        SwipeLeft();
                        leftSwiped = true;
                        rightSwiped = false;
                    }
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Returns one minus the fractional loop position of whichever swing clip is playing, and 0
    /// when neither plays. For example, normalizedTime 2.3 gives 0.7. SwipeDelay waits this many
    /// seconds.
    /// </summary>
    float GetTime()
    {
        if (violett.GetComponent<Animation>().IsPlaying(swipeLeft.name))
            return 1 - (swipeLeft.normalizedTime - Mathf.Floor(swipeLeft.normalizedTime));
        else if (violett.GetComponent<Animation>().IsPlaying(swipeRight.name))
            return 1 - (swipeRight.normalizedTime - Mathf.Floor(swipeRight.normalizedTime));

        return 0;
    }

    IEnumerator SwipeDelay(CageDir dir)
    {
        yield return new WaitForSeconds(GetTime());

        if (dir == CageDir.Right)
            SwipeRight();
        else
            SwipeLeft();
    }

    void SwipeRight()
    {
        // No pushes are accepted while the catch is underway.
        if (canConnect)
            return ;

        // Cancels any delayed swipe so it does not fire on top of this one.
        StopCoroutine("SwipeDelay");
        blendWeight = true;

        // When the cage is almost still, the swing phase is set so the cage starts moving right
        // from where it hangs. In the Left half the phase is mirrored about 0.5, so 0.4 becomes
        // 0.75 - 0.15 = 0.6; otherwise it jumps to 0.75.
        if (animWeight < 0.05f)
        {
            if (CageDirection == CageDir.Left)
                swipeState.normalizedTime = 0.75f - (CageNormalizedTime - 0.25f);
            else
                swipeState.normalizedTime = 0.75f;

            targetWeight = animWeight + 0.3f;

            // The creak plays only on this starting push, at volume 0.15 × targetWeight, for
            // example 0.045 for a target of 0.3.
            SoundPlayer player = SoundSystem.Instance.GetPlayer();
            player.SetPlayerParams(SoundSystem.SoundPlayFlags.Sfx | SoundSystem.SoundPlayFlags.Custom, "1/klatka skrzyp");
            player.Play();
            player.customVolume = targetWeight * 0.15f;
            player.AdjustVolume(1);
        }
        else if (CageDirection == ViolettCage.CageDir.Left && CageNormalizedTime < 0.4f)
        {
            // Pushing right while the cage swings in its Left half below phase 0.4 works against
            // the motion and removes 0.3.
            targetWeight = animWeight - 0.3f;
        }
        else
        {
            // Any other push adds 0.3. From rest, it takes at least four pushes (0.3, 0.6, 0.9,
            // 1.2) to pass the catch threshold of 1 checked in Update.
            targetWeight = animWeight + 0.3f;
        }

        StopIdle();

        violett.GetComponent<Animation>().CrossFade(swipeRight.name, 0.2f);

        // Idle resumes once the swing clip has run its length.
        StartIdle(swipeRight.length);
    }

    void SwipeLeft()
    {
        if (canConnect)
            return ;

        StopCoroutine("SwipeDelay");
        blendWeight = true;

        if (animWeight < 0.05f)
        {
            // Mirror of SwipeRight. From the Right half the phase is reflected about 0.5, so 0.6
            // becomes 0.25 + 0.15 = 0.4. No creak is played on this side.
            if (CageDirection == CageDir.Right)
                swipeState.normalizedTime = 0.25f + (0.75f - CageNormalizedTime);
            else
                swipeState.normalizedTime = 0.25f;

            targetWeight = animWeight + 0.3f;
        }
        else if (CageDirection == ViolettCage.CageDir.Right && CageNormalizedTime < 0.9f)
        {
            // Pushing left during the Right half below phase 0.9 damps the swing by 0.3.
            targetWeight = animWeight - 0.3f;
        }
        else
        {
            targetWeight = animWeight + 0.3f;
        }

        StopIdle();

        violett.GetComponent<Animation>().CrossFade(swipeLeft.name, 0.2f);


        StartIdle(swipeLeft.length);
    }

    /// <summary>
    /// Starts the catch clip deltaTime seconds in, so it stays in step with how far CageTime has
    /// already passed the catch point.
    /// </summary>
    void HandConnect(float deltaTime)
    {
        CutsceneManager.Instance.PlayCutscene(38);

        StopIdle();

        violett.GetComponent<Animation>().CrossFade("PlanszaPoczatek-LapanieWrozkiQTE", 0.5f);
        violett.GetComponent<Animation>()["PlanszaPoczatek-LapanieWrozkiQTE"].time = deltaTime;
    }

    /// <summary>
    /// Ends the swinging mode. The weights are zeroed without blending, canConnect is cleared and
    /// telekineza is set to 1, so Update stops the catch checks and later swipes go to cutscene 42.
    /// The hints move to manager.spinaczItem as a swipe gesture.
    /// </summary>
    public void ConnectWithFairy(string s, int p)
    {
        blink.SetActive(true);
        blink.GetComponent<Animation>().Play();
        blink.GetComponent<Animation>().Sample();

        Debug.Log("Stage1");

        if (SoundSystem.Instance != null)
            SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "1/wyladowanie el");

        Camera.main.GetComponent<Animation>().Play();
        fairy.ViolettConnected();

        targetWeight = 0;
        animWeight = 0;

        blendWeight = false;

        GetComponent<Animation>().CrossFade("odepchniecie_violett");

        canConnect = false;

        telekineza = 1;

        manager.spinaczItem.allowInputHint = true;
        manager.spinaczItem.gestureType = GestureType.Swipe;

        allowInputHint = false;
        allowHelpHint = false;
    }

    public void ResumeViolett()
    {
        // The cage's own blend is reset after 3.8 s, while Violett's idle loop starts at once with
        // Idle1.
        Invoke("InvokeBlendReset", 3.8f);
        StartIdle(0, 0);

        fairy.StartIdle(2);
    }

    private void InvokeBlendReset()
    {
        GetComponent<Animation>().Blend(idleState.name, 1.0f, 0.0f);
        GetComponent<Animation>().Blend(swipeState.name, 0.0f, 0.0f);

        animWeight = 0.0f;
    }

    public override void Update()
    {
        base.Update();

        targetWeight = Mathf.Clamp(targetWeight, 0.0f, 1.2f);

        float delta = Time.timeSinceLevelLoad - lastSwipeTime;

        if (blendWeight)
        {
            // Fast approach at a rate of 4 per second. It snaps to the target within 0.02 so that
            // blendWeight turns off.
            animWeight = Mathf.Lerp(animWeight, targetWeight, Time.deltaTime * 4.0f);

            if (Mathf.Abs(animWeight - targetWeight) < 0.02f)
            {
                blendWeight = false;
                animWeight = targetWeight;
            }
        }
        else if(!canConnect)
        {
            // After 2 s with no swipe the fairy's hand drops, and the swing decays slowly toward
            // rest at a rate of 0.1.
            if (delta > 2.0f && fairy.IsHandOn)
                fairy.HandOff();

            animWeight = Mathf.Lerp(animWeight, 0.0f, Time.deltaTime * 0.1f);
        }

        if (telekineza == 0)
        {
            // The catch window opens when the swing weight exceeds 1 and the cage is within the
            // first 0.1666 s of its cycle.
            if (animWeight > 1 && canConnect == false && CageTime > 0.0f && CageTime < 0.1666f)
            {
                canConnect = true;
            }

            // Once CageTime passes 0.1666 the catch starts, offset by the overshoot. The IsPlaying
            // check stops it from restarting every frame while the clip runs.
            if (canConnect && CageTime > 0.1666f && (!violett.GetComponent<Animation>().IsPlaying("PlanszaPoczatek-LapanieWrozkiQTE")))
            {
                HandConnect(CageTime - 0.1666f);

                AdventureScene.Instance.adventureCamera.cameraPlane.GetComponent<Animation>().Play("kamera_zoom_hand");
            }

            // A recent swipe with weight above 0.31 raises the fairy's hand. The 2 s bound matches
            // the HandOff check above.
            if (animWeight > 0.31f && fairy.IsHandOn == false && delta < 2.0f)
            {
                fairy.HandOn();
            }
        }

        // The idle and swipe weights always sum to 1.
        idleState.weight = 1 - animWeight;
        swipeState.weight = animWeight;
    }

    public void PlaySfx()
    {
        // The creak plays only when the swing is noticeable, at volume 0.2 × animWeight, for
        // example 0.1 at weight 0.5.
        if (animWeight > 0.08f)
        {
            SoundPlayer player = SoundSystem.Instance.GetPlayer();
            player.SetPlayerParams(SoundSystem.SoundPlayFlags.Sfx | SoundSystem.SoundPlayFlags.Custom, "1/klatka skrzyp");
            player.Play();
            player.customVolume = animWeight * 0.2f;
            player.AdjustVolume(1);
        }
    }

    public void PlaySfx_Odepchniecie(int volume)
    {
        SoundPlayer player = SoundSystem.Instance.GetPlayer();
        player.SetPlayerParams(SoundSystem.SoundPlayFlags.Sfx | SoundSystem.SoundPlayFlags.Custom, "1/klatka skrzyp");
        player.Play();
        // Volume scales by 0.005, so 100 gives 0.5.
        player.customVolume = volume * 0.005f;
        player.AdjustVolume(1);
    }

    /// <summary>
    /// Holds Idle1 and, after the crossfade, looks at SpinaczDuch. The idle loop is not restarted
    /// here.
    /// </summary>
    IEnumerator PlayIdle1()
    {
        StopIdle();

        violett.GetComponent<Animation>().CrossFade(idleAnimation[0].name, 0.5f);
        yield return new WaitForSeconds(0.5f);
        SetLookTarget(LookAt.SpinaczDuch);
    }

    /// <summary>
    /// Index into idleAnimation of the first clip RandomizeIdle plays.
    /// </summary>
    int nextIdle;

    public void StartIdle(float time = 0, int nextIdle = 1)
    {
        this.nextIdle = nextIdle;

        // The coroutine is started and stopped by name because StopCoroutine with a string only
        // finds coroutines started that way. A restart replaces any loop already running.
        StopCoroutine("RandomizeIdle");
        // StartCoroutine cannot run on an inactive object, so the loop is skipped in that case.
        if(gameObject.activeInHierarchy)
            StartCoroutine("RandomizeIdle", time);
    }

    public void StopIdle()
    {
        StopCoroutine("RandomizeIdle");
    }

    IEnumerator RandomizeIdle(float time)
    {
        yield return new WaitForSeconds(time);

        SetLookTarget(LookAt.Null);

        idle = idleAnimation[nextIdle];
        violett.GetComponent<Animation>().CrossFade(idle.name, 0.8f);

        while (true)
        {
            // Each clip gets its length minus the 0.8 s crossfade, so the next fade begins before
            // the clip ends. Idle1 gets three lengths.
            float waitTime = idle.length - 0.8f;

            if (idle == idleAnimation[0])
                waitTime = idle.length * 3 - 0.8f;

            yield return new WaitForSeconds(waitTime);

            int r = Random.Range(0, idleAnimation.Length);
            AnimationState newIdle = idleAnimation[r];

            // A repeat of the current clip is bumped to the next index, wrapping to 0, so no clip
            // plays twice in a row.
            if (newIdle == idle)
            {
                if (r == idleAnimation.Length - 1)
                    r = 0;
                else
                    r += 1;
            }

            idle = idleAnimation[r];
            violett.GetComponent<Animation>().CrossFade(idle.name, 0.8f);
        }
    }

    public float CageNormalizedTime
    {
        // Fractional part of the swing's loop position, in the range [0,1).
        get { return swipeState.normalizedTime - Mathf.Floor(swipeState.normalizedTime); }
    }

    public float CageTime
    {
        // Seconds into the current swing cycle, unlike the normalized value above.
        get { return swipeState.time % swipeState.length ; }
    }

    public CageDir CageDirection
    {
        // Gives 0 (Left) for a phase below 0.5 and 1 (Right) from 0.5. For example, 0.3 × 2 floors
        // to 0.
        get { return (CageDir)Mathf.Floor(CageNormalizedTime * 2.0f); }
    }

    public void PlayHand()
    {
        StopIdle();
        SetLookTarget(LookAt.Null);
        // The catch reach plays at 0.7 speed, and idle returns after 2.5 s.
        violett.GetComponent<Animation>()["PlanszaPoczatek-LapanieWrozki"].speed = 0.7f;
        violett.GetComponent<Animation>().CrossFade("PlanszaPoczatek-LapanieWrozki", 0.5f);

        StartIdle(2.5f);
    }

    public void PlayNothing()
    {
        SetLookTarget(LookAt.Null);
        StartIdle(0, 0);
    }

    public void PlayListen()
    {
        StartCoroutine("ListenLoop");
    }

    /// <summary>
    /// Stops idle, holds Idle1 and turns to the fairy. Idle stays stopped until something restarts
    /// it.
    /// </summary>
    IEnumerator ListenLoop()
    {
        StopIdle();

        yield return new WaitForSeconds(0.1f);
        violett.GetComponent<Animation>().CrossFade("PlanszaPoczatek-Idle1", 0.8f);
        yield return new WaitForSeconds(0.5f);
        SetLookTarget(LookAt.Fairy);
    }

    public void CantDoIt(string s, int p)
    {
        // Calls are ignored while a previous run is still playing.
        if (cantDoItIsPlaying == false)
            StartCoroutine("CantDoItLoop", p);
    }

    bool cantDoItIsPlaying;

    IEnumerator CantDoItLoop(int id)
    {
        cantDoItIsPlaying = true;

        StopIdle();

        violett.GetComponent<Animation>().CrossFade("PlanszaPoczatek-Idle1", 0.5f);

        yield return new WaitForSeconds(0.4f);

        // Ids 0–4 choose what to glance at. Any other id skips the glance, and id 9 also skips the
        // 0.9 s wait.
        if (id == 0)
            SetLookTarget(LookAt.Spinacz);
        if (id == 1)
            SetLookTarget(LookAt.Pstryczek);
        if (id == 2)
            SetLookTarget(LookAt.Guzik);
        if (id == 3)
            SetLookTarget(LookAt.Oszczynka);

        if (id == 4)
            SetLookTarget(LookAt.Fairy);

        if (id != 9)
            yield return new  WaitForSeconds(0.9f);

        SetLookTarget(LookAt.Null);
        yield return new WaitForSeconds(0.1f);
        // Plays "NieWiem" for 2.2 s, then idle resumes from Idle2 and the guard is cleared.
        violett.GetComponent<Animation>().CrossFade("NieWiem", 0.3f);
        yield return new WaitForSeconds(2.2f);
        StartIdle(0, 1);
        cantDoItIsPlaying = false;
    }

    public void LookAtPajeczyca(string s, int p)
    {
        // When p is 1, Idle1 is held while looking at Pajeczyca, until a call with any other p
        // restores idle.
        if (p == 1)
        {
            StopIdle();

            violett.GetComponent<Animation>().CrossFade("PlanszaPoczatek-Idle1", 0.5f);

            SetLookTarget(LookAt.Pajeczyca);
        }
        else
        {
            SetLookTarget(LookAt.Null);
            StartIdle(0, 1);
        }
    }
}
