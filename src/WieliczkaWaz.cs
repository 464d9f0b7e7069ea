/*
 * Drives one of the two water snakes through four scripted moves: surfacing, diving, swimming
 * across and courting. Each move runs as a coroutine. The snake stores its progress in game
 * variable 2641 (male, isHe) or 2642 (female): 1 surfaced, 0 dived, 2 swimming, 3 after courtship.
 * A request that arrives while isOnTransition is set goes into nextState, and Update replays it
 * once the move finishes; a later request overwrites an earlier one. Courtship is synchronised
 * with otherWaz by polling its IsOnTransition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WieliczkaWaz : AdventureNPC
{
  private enum AnimState
  {
    None = -1,
    Hiding,
    Showing,
    Swiming,
    Loving
  }

  public ParticleSystem plusk_1;
  public WieliczkaBubbles[] bubbles;
  public Animation walkAnimation;
  private AnimationState wyplywaState;
  public bool isHe;
  public Transform[] swimPosition;
  public Transform talkPosition;
  public Transform lovePosition;
  private Transform parent;
  public Animation loveFallAnimation;

  /// <summary>
  /// Holds at most one pending request. None means nothing is waiting.
  /// </summary>
  private AnimState nextState = AnimState.None;
  private bool isOnTransition = false;
  private int prevSwimPosition = -1;

  public GameObject crystal;
  public WieliczkaWaz otherWaz;

    /// <summary>
    /// Caches the parent transform, which SetOnPosition moves, and the "wyplywa" surfacing state,
    /// and starts with the splash emission off.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    var em = plusk_1.emission;
    em.enabled = false;
    parent = transform.parent.transform;
    wyplywaState = GetComponent<Animation>()["wyplywa"];
  }

  public override int OnBeforeEnter( bool play = true)
  {
    // If the male was saved as surfaced, he is placed at the end of the surfacing pose without
    // replaying it.
    if (isHe && AdventureManager.Instance.GetVariable(2641) == 1)
    {
      ShowUp_Init();
    }

    return base.OnBeforeEnter(play);
  }

  private void ShowUp_Init( )
  {
    SetOnPosition(talkPosition);
    isOnTransition = false;
    wyplywaState.clip.SampleAnimation(gameObject, wyplywaState.clip.length);
    idleBehaviour.StartIdle("Normal");
    SetColliderEnabled(true, true);
  }

  private void Plusk_1(bool state)
  {
    var em = plusk_1.emission;
    em.enabled = state;

    if (state)
      plusk_1.Play();
  }

  public bool IsOnTransition
  {
    get
    {
      return isOnTransition;
    }
  }

  public override void Update()
  {
    // Replays the pending request only once the current move clears isOnTransition. Each handler
    // resets nextState.
    if (nextState != AnimState.None && !isOnTransition)
    {
      switch (nextState)
      {
        case AnimState.Hiding:
          HideUp(string.Empty, 0);
          break;
        case AnimState.Showing:
          ShowUp(string.Empty, 0);
          break;
        case AnimState.Swiming:
          SwimUp(string.Empty, 0);
          break;
        case AnimState.Loving:
          LoveUp(string.Empty, 0);
          break;
      }
    }

    base.Update();
  }

  /// <summary>
  /// Moves, rotates and scales the parent rather than this object, so the snake's own animations
  /// play relative to the marker copied here.
  /// </summary>
  private void SetOnPosition(Transform tran)
  {
    parent.position = tran.position;
    parent.rotation = tran.rotation;
    parent.localScale = tran.localScale;
  }

  public void ShowUp(string s = "", int p = 0)
  {
    if (isOnTransition)
      nextState = AnimState.Showing;
    else
    {
      // Skips the request when this snake's variable already says surfaced.
      if (isHe)
      {
        if (AdventureManager.Instance.GetVariable(2641) == 1)
          return;
      }
      else
      {
        if (AdventureManager.Instance.GetVariable(2642) == 1)
          return;
      }

      nextState = AnimState.None;
      StopAllCoroutines();
      StartCoroutine("ShowUpCourtine", (float)p);
    }
  }

  private IEnumerator ShowUpCourtine(float delay)
  {
    SetOnPosition(talkPosition);
    isOnTransition = true;
    GetComponent<Animation>().Stop();
    // Samples frame 0 to reset the pose, then starts one second into the clip, and queues idle2 to
    // follow.
    wyplywaState.clip.SampleAnimation(gameObject, 0.0f);
    GetComponent<Animation>().Play(wyplywaState.name);
    wyplywaState.speed = 1.0f;
    wyplywaState.time = 1.0f;
    GetComponent<Animation>().Sample();
    GetComponent<Animation>().CrossFadeQueued("idle2", 0.4f);

    for (int i = 0; i < bubbles.Length; i++)
    {
      bubbles[i].StartSpawn();
    }

    // Bubbles rise for 1.5 s, then the splash runs for 0.66 s. After another 1.2 s the move ends,
    // about 3.4 s in all.
    yield return new WaitForSeconds(1.5f);
    SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "5/plusk");
    for (int i = 0; i < bubbles.Length; i++)
    {
      bubbles[i].StopSpawn();
    }
    Plusk_1(true);
    yield return new WaitForSeconds(0.66f);
    Plusk_1(false);
    yield return new WaitForSeconds(1.2f);

    ShowUpEnded();
  }

  private void ShowUpEnded()
  {
    isOnTransition = false;
    idleBehaviour.StartIdle("Normal");

    // Only the male becomes clickable once surfaced.
    if (isHe)
    {
      SetColliderEnabled(true, true);
      AdventureManager.Instance.SetVariable(2641, 1);
    }
    else
      AdventureManager.Instance.SetVariable(2642, 1);
  }

  public void HideUp(string s = "", int p = 0)
  {
    if (isOnTransition)
      nextState = AnimState.Hiding;
    else
    {
      if (isHe)
      {
        if (AdventureManager.Instance.GetVariable(2641) == 2)
          return;
      }
      else
      {
        if (AdventureManager.Instance.GetVariable(2642) == 2)
          return;
      }

      nextState = AnimState.None;
      StopAllCoroutines();
      StartCoroutine("HideUpCourtine", (float)p);
    }
  }

  private IEnumerator HideUpCourtine(float delay)
  {
    SetOnPosition(talkPosition);
    idleBehaviour.StopIdle();
    isOnTransition = true;
    // Plays the surfacing clip backwards from its end to dive. The 4.4 s wait covers the reversed
    // clip.
    GetComponent<Animation>().CrossFade(wyplywaState.name, 0.3f);
    wyplywaState.speed = -1.0f;
    wyplywaState.normalizedTime = 1.0f;
    GetComponent<Animation>().Sample();

    yield return new WaitForSeconds(4.4f);
    HideUpEnded();
  }

  private void HideUpEnded()
  {
    isOnTransition = false;

    if (isHe)
    {
      SetColliderEnabled(false, true);
      AdventureManager.Instance.SetVariable(2641, 0);
    }
    else
      AdventureManager.Instance.SetVariable(2642, 0);

    // Diving always continues into the swim loop.
    GetComponent<Animation>().Stop();
    SwimUp(string.Empty, 0);
  }

  public void SwimUp(string s = "", int p = 0)
  {
    if (isOnTransition)
      nextState = AnimState.Swiming;
    else
    {
      nextState = AnimState.None;
      StopAllCoroutines();
      StartCoroutine("SwimUpCourtine", (float)p);
    }
  }

  private IEnumerator SwimUpCourtine(float delay)
  {
    idleBehaviour.StopIdle();
    GetComponent<Animation>().Stop();

    if (isHe)
    {
      SetColliderEnabled(false, true);
      AdventureManager.Instance.SetVariable(2641, 2);
    }
    else
    {
      AdventureManager.Instance.SetVariable(2642, 2);
    }

    // Clearing the flag here lets a new request start at once during the random wait below.
    isOnTransition = false;

    yield return new WaitForSeconds(Random.Range(0.0f, 2.0f));
    while (true)
    {
      // Each pass shows the "przeplywa" animation at a random swim marker. isOnTransition is set
      // only during the 5 s pass, so queued requests take over in the 5–10 s gaps between passes.
      isOnTransition = true;
      int rndPos = Random.Range(0, swimPosition.Length);
      if (rndPos == prevSwimPosition)
      {
        rndPos += 1;
        if (rndPos > swimPosition.Length)
          rndPos = 0;
      }

      SetOnPosition(swimPosition[rndPos]);

      GetComponent<Animation>().Stop();
      GetComponent<Animation>().Play("przeplywa");
      yield return new WaitForSeconds(5.0f);
      isOnTransition = false;
      yield return new WaitForSeconds(Random.Range(5.0f, 10.0f));
    }
  }

  public void LoveUp(string s = "", int p = 0)
  {
    if (isOnTransition)
      nextState = AnimState.Loving;
    else
    {
      nextState = AnimState.None;
      StopAllCoroutines();
      // The int argument is not forwarded here; a fixed 0 is always used.
      StartCoroutine("LoveUpCourtine", 0.0f);
    }
  }

  private IEnumerator LoveUpCourtine(float delay)
  {
    if (isHe)
    {
      SetColliderEnabled(false, true);
    }

    // Both snakes gather at lovePosition. Each waits until the other has finished its current
    // move, and the female waits a further 1.5 s so they surface one after the other.
    SetOnPosition(lovePosition);
    GetComponent<Animation>().Stop();
    wyplywaState.clip.SampleAnimation(gameObject, 0.0f);

    //czekamy na to drugie
    while (otherWaz.IsOnTransition)
      yield return null;

    if (!isHe)
      yield return new WaitForSeconds(1.5f);

    GetComponent<Animation>().Play(wyplywaState.name);
    wyplywaState.speed = 1.0f;
    wyplywaState.time = 1.0f;
    GetComponent<Animation>().Sample();
    GetComponent<Animation>().CrossFadeQueued("idle2", 0.6f);

    for (int i = 0; i < bubbles.Length; i++)
    {
      bubbles[i].StartSpawn();
    }

    yield return new WaitForSeconds(1.5f);
    SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "5/plusk");
    for (int i = 0; i < bubbles.Length; i++)
    {
      bubbles[i].StopSpawn();
    }
    Plusk_1(true);
    yield return new WaitForSeconds(0.66f);
    Plusk_1(false);

    // The male holds 1.5 s longer after the splash, then plays "bierzeklejnot" backwards. During
    // that, the crystal object is shown for about 1.9 s.
    if (isHe)
      yield return new WaitForSeconds(1.5f);

    yield return new WaitForSeconds(1.9f);

    if (isHe)
    {
      AnimationState animState = GetComponent<Animation>()["bierzeklejnot"];
      animState.speed = -1.0f;
      animState.normalizedTime = 1.0f;
      GetComponent<Animation>().CrossFade(animState.name, 0.3f);
      GetComponent<Animation>().Sample();
      yield return new WaitForSeconds(0.2f);
      crystal.SetActive(true);
      yield return new WaitForSeconds(1.925f);

      crystal.SetActive(false);
      yield return new WaitForSeconds(1.8f);

      GetComponent<Animation>().CrossFade("idle2", 0.4f);
      yield return new WaitForSeconds(0.3f);

      GetComponent<Animation>().CrossFadeQueued("zaloty", 0.6f);
      GetComponent<Animation>().CrossFadeQueued("idle2", 0.4f);
      yield return new WaitForSeconds(1.0f);

      yield return new WaitForSeconds(4.2f);
    }
    else
    {
      AnimationState animState = GetComponent<Animation>()["bierzeklejnot"];
      GetComponent<Animation>().CrossFade(animState.name, 0.3f);

      yield return new WaitForSeconds(3.925f);

      GetComponent<Animation>().CrossFade("idle2", 0.4f);
      yield return new WaitForSeconds(1.2f);

      GetComponent<Animation>().CrossFadeQueued("wstydzi", 0.6f);
      GetComponent<Animation>().CrossFadeQueued("idle2", 0.4f);

      yield return new WaitForSeconds(4.2f);
    }

    GetComponent<Animation>().CrossFadeQueued("walk", 0.3f);
    // The parent's "do_zalotow" animation carries the snake over 3 s while it plays walk.
    parent.GetComponent<Animation>().Play("do_zalotow");

    yield return new WaitForSeconds(3.0f);

    GetComponent<Animation>().CrossFade("idle2", 0.3f);

    if (!isHe)
      yield return new WaitForSeconds(0.7f);

    // Both dive using the reversed surfacing clip. Only the male then sets 30342 to 2 and starts
    // loveFallAnimation.
    GetComponent<Animation>().CrossFade(wyplywaState.name, 0.3f);
    wyplywaState.speed = -1.0f;
    wyplywaState.normalizedTime = 1.0f;
    GetComponent<Animation>().Sample();

    yield return new WaitForSeconds(3.9f);
    GetComponent<Animation>().Stop();

    if (isHe)
    {
      AdventureManager.Instance.SetVariable(30342, 2);
      loveFallAnimation.gameObject.SetActive(true);
      loveFallAnimation.Play("Wynurzenie");
      loveFallAnimation.Sample();
      loveFallAnimation.CrossFadeQueued("Idle", 0.3f);
    }


    yield return new WaitForSeconds(4.0f);
    LoveUpEnded();
    

  }

  private void LoveUpEnded()
  {
    if (isHe)
    {
      AdventureManager.Instance.SetVariable(2641, 3);
      AdventureManager.Instance.SetVariable(30342, 3);
    }
    else
    {
      AdventureManager.Instance.SetVariable(2642, 3);
    }

    GetComponent<Animation>().Stop();
    // Deactivating the parent removes the snake from the scene once its variable reaches 3.
    parent.gameObject.SetActive(false);
  }

  
}
