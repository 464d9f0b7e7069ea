/*
 * Controls the swan group that blocks a path: it plays the group clip and forwards matching clips
 * to three per-swan SwanMeshAnimations. Attack waits 1.5 seconds, then plays the attack on all
 * swans with a sound; when the group attack ends, every swan returns to random clips. GoAway plays
 * the swim-away clip, disables this object's AdventureItem and records progress in the Labedzie
 * and LabedzieStan variables. The state becomes AWAY only when that clip finishes, so
 * AreSwansBlockingPass stays true for the whole swim-away.
 */
using UnityEngine;


using System;
using System.Collections;
using System.Collections.Generic;

public class Swans : AnimationHandler
{
    public Swans()
        : base()
    {
    }


    public SwanMeshAnimations MeshAnimations1;
    public SwanMeshAnimations MeshAnimations2;
    public SwanMeshAnimations MeshAnimations3;
    /// <summary>
    /// Starts as BLOCKING; only OnGoAwayClipFinished changes it.
    /// </summary>
    private SwansState m_State = SwansState.BLOCKING;
    public SoundPlayer SwansAttack;

    public enum SwansState
    {
        BLOCKING = 0,
        AWAY = 1
    }

    private const string CLIP_IDLE1 = "Labadzie_poz_idle 0";
    private const string CLIP_IDLE2 = "Labadzie_poz_idle 1";
    private const string CLIP_IDLE3 = "Labadzie_poz_idle 3";
    private const string CLIP_ODPLYWANIE = "Labadzie_poz_odplywaja";
    private const string CLIP_ATTACK = "Labadzie_poz_idle 2";

    public override void Awake()
    {
        base.Awake();

        // Idle 1 also chains into random idles, even though PlayRandomIdle itself only picks idles
        // 2 and 3.
        BuildOnFinishedEvent(CLIP_IDLE1, "OnIdleFinished", 1.0f);
        BuildOnFinishedEvent(CLIP_IDLE2, "OnIdleFinished", 1.0f);
        BuildOnFinishedEvent(CLIP_IDLE3, "OnIdleFinished", 1.0f);
        BuildOnFinishedEvent(CLIP_ATTACK, "OnAttackClipFinished", 1.0f);
        BuildOnFinishedEvent(CLIP_ODPLYWANIE, "OnGoAwayClipFinished", 1.0f);
    }

    public void PlayIdle1Clip()
    {
        PlayClip(CLIP_IDLE1);
    }

    public void PlayIdle2Clip()
    {
        PlayClip(CLIP_IDLE2);
    }

    public void PlayIdle3Clip()
    {
        PlayClip(CLIP_IDLE3);
    }

    public void PlayAttackClip()
    {
        // The meshes loop their attack until OnAttackClipFinished switches them back to random
        // clips.
        MeshAnimations1.PlayAttackClip();
        MeshAnimations2.PlayAttackClip();
        MeshAnimations3.PlayAttackClip();

        CrossFadeToClip2(CLIP_ATTACK);

        SwansAttack.Play();
    }

    public void PlayOdplywanieClip()
    {
        // LabedzieStan is already 1 when the swim-away starts; OnGoAwayClipFinished writes the
        // same value again when it ends.
        AdventureManager.Instance.SetVariable("LabedzieStan", 1);
        // Requires an AdventureItem on the same GameObject.
        AdventureItem item = this.gameObject.GetComponent<AdventureItem>();
        item.SetObjectEnabled( false );
        MeshAnimations1.PlayOdplywanieClip();
        MeshAnimations2.PlayOdplywanieClip();
        MeshAnimations3.PlayOdplywanieClip();
        CrossFadeToClip2(CLIP_ODPLYWANIE);
    }

    public void Attack()
    {
        // The coroutine is started by name; the attack clip and sound follow 1.5 seconds later.
        this.StartCoroutine( "AttackDelay" );
    }

    private IEnumerator AttackDelay()
    {
        yield return new WaitForSeconds(1.5f);
        PlayAttackClip();
    }

    public void GoAway()
    {
        // The clips and variable changes come first, then Labedzie is set to 3.
        PlayOdplywanieClip();
        OnGoAwayClipStarted();
    }

    private void OnIdleFinished()
    {
        PlayRandomIdle();
    }

    public void PlayRandomIdle()
    {
        // Random.Range with int bounds excludes the upper one, so num is 0 or 1.
        int num = UnityEngine.Random.Range(0, 2);

        if (num == 0)
            PlayIdle2Clip();
        else if (num == 1)
            PlayIdle3Clip();
    }

    public void OnGoAwayClipStarted()
    {
        AdventureManager.Instance.SetVariable("Labedzie", 3);
    }

    public void OnGoAwayClipFinished()
    {
        // The only place the state leaves BLOCKING, so the pass stays blocked until the swim-away
        // clip has played out.
        m_State = SwansState.AWAY;
        AdventureManager.Instance.SetVariable("LabedzieStan", 1);
    }

    public bool AreSwansBlockingPass()
    {
        return m_State == SwansState.BLOCKING;
    }

    public void OnAttackClipFinished()
    {
        // Each mesh leaves its looping attack clip here and goes back to random swim and idle
        // clips.
        MeshAnimations1.PlayRandomClip();
        MeshAnimations2.PlayRandomClip();
        MeshAnimations3.PlayRandomClip();
        PlayRandomIdle();
    }
}
