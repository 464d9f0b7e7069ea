/*
 * Animates one swan mesh. Awake hooks the clip-finished callbacks and starts a random clip; while
 * randomizing is on, each finished swim or idle clip picks another random one. The attack clip
 * replays itself when it ends, so it loops until some other clip is played from outside.
 * PlayOdplywanieClip turns randomizing off, so once the final swim clip ends no new clip is
 * chosen.
 */
using UnityEngine;


using System;

public class SwanMeshAnimations : AnimationHandler
{
    public SwanMeshAnimations()
        : base()
    {
    }


    private const string CLIP_IDLE1 = "Idle1";
    private const string CLIP_IDLE2 = "Idle2";
    private const string CLIP_IDLE4 = "Idle4";
    private const string CLIP_PLYWANIE = "Plywanie";
    private const string CLIP_ATTACK = "Wkurzenie";

    /// <summary>
    /// While false, finished swim and idle clips no longer start a new random clip.
    /// </summary>
    bool randomize;

    public override void Awake()
    {
        base.Awake();

        // The same callback serves all swim and idle clips; only the attack clip gets its own.
        BuildOnFinishedEvent(CLIP_IDLE1, "OnFinishedClip", 1.0f);
        BuildOnFinishedEvent(CLIP_IDLE2, "OnFinishedClip", 1.0f);
        BuildOnFinishedEvent(CLIP_IDLE4, "OnFinishedClip", 1.0f);
        BuildOnFinishedEvent(CLIP_PLYWANIE, "OnFinishedClip", 1.0f);
        BuildOnFinishedEvent(CLIP_ATTACK, "OnFinishedAttackClip", 1.0f);

        randomize = true;
        PlayRandomClip();
    }

    public void PlayRandomClip()
    {
        // Random.value lies in [0,1], so num is 0 to 89. The swim clip takes 60 of those values
        // and each idle takes 10. For example, a value of 0.5 gives 500000 % 90 = 50, which picks
        // the swim clip.
        int num = ((int)(UnityEngine.Random.value * 1000000f)) % 90;

        if (num >= 0 && num < 60)
            CrossFadeToClip2(CLIP_PLYWANIE);
        else if (num >= 60 && num < 70)
            CrossFadeToClip2(CLIP_IDLE1);
        else if (num >= 70 && num < 80)
            CrossFadeToClip2(CLIP_IDLE2);
        else if (num >= 80 && num < 90)
            CrossFadeToClip2(CLIP_IDLE4);
        else if (num >= 90 && num < 100)
            CrossFadeToClip2(CLIP_IDLE4);
    }

    public void PlayPlywanieClip()
    {
        CrossFadeToClip2(CLIP_PLYWANIE);
    }

    public void PlayIdle1Clip()
    {
        CrossFadeToClip2(CLIP_IDLE1);
    }

    public void PlayIdle2Clip()
    {
        CrossFadeToClip2(CLIP_IDLE2);
    }

    public void PlayIdle3Clip()
    {
    }

    public void PlayIdle4Clip()
    {
        CrossFadeToClip2(CLIP_IDLE4);
    }

    public void PlayAttackClip()
    {
        PlayClip(CLIP_ATTACK);
    }

    public void PlayOdplywanieClip()
    {
        // Must be cleared before the crossfade, so the finish of this swim clip starts nothing
        // new.
        randomize = false;

        CrossFadeToClip2(CLIP_PLYWANIE);
    }

    public void OnFinishedClip()
    {
        if (randomize == true)
            PlayRandomClip();
    }

    /// <summary>
    /// Replays the attack clip each time it ends. Swans.OnAttackClipFinished ends the loop by
    /// switching each mesh back to random clips.
    /// </summary>
    public void OnFinishedAttackClip()
    {
        PlayAttackClip();
    }
}
