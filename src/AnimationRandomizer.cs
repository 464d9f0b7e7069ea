/*
 * Plays randomly chosen clips on this object's Animation in an endless coroutine. Between picks it
 * waits each clip's length plus an optional random gap. Start fills the clip list from the
 * component when none are assigned and launches the coroutine. StartRandomizer and StopRandomizer
 * restart or halt it by name, and noRepeat avoids picking the same clip twice in a row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Animation/Animation Randomizer")]
public class AnimationRandomizer : MonoBehaviour
{
    public AnimationRandomizer()
    {
    }

    private void Start()
    {
        this.isEnabled = true;
        // Without an Animation or any clip, the component disables itself, and StartRandomizer
        // then does nothing.
        if (base.GetComponent<Animation>() == null || base.GetComponent<Animation>().GetClipCount() == 0)
        {
            this.isEnabled = false;
            return;
        }
        if (this.animationClips.Count == 0)
        {
            this.animationClips = new List<AnimationClip>();
            foreach (object obj in base.GetComponent<Animation>())
            {
                AnimationState animationState = (AnimationState)obj;
                this.animationClips.Add(base.GetComponent<Animation>().GetClip(animationState.name));
            }
        }
        if (this.animationClips.Count > 0)
        {
            // Delays are normalized once so Random.Range always gets min ≤ max. For example, min 3
            // with max -2 becomes max 2 and min 2.
            this.maxRandomDelay = Mathf.Abs(this.maxRandomDelay);
            this.minRandomDelay = Mathf.Clamp(this.minRandomDelay, 0f, this.maxRandomDelay);
            base.StartCoroutine("RandomAnimation");
        }
        else
        {
            this.isEnabled = false;
        }
    }

    private IEnumerator RandomAnimation()
    {
        this.isPlaying = true;
        // A random start delay takes precedence over startDelay; with neither set there is no
        // wait.
        if (this.randomStartDelay)
        {
            this.waitTime = Mathf.Abs(UnityEngine.Random.Range(this.minRandomDelay, this.maxRandomDelay));
        }
        else if ((double)this.startDelay > 0.0)
        {
            this.waitTime = this.startDelay;
        }
        else
        {
            this.waitTime = 0f;
        }
        yield return new WaitForSeconds(this.waitTime);
        for (;;)
        {
            this.newIndex = UnityEngine.Random.Range(0, this.animationClips.Count);
            // A repeated pick under noRepeat is redrawn in the same frame without waiting. With a
            // single clip, repeats are accepted, so the loop cannot spin forever.
            if (this.newIndex != this.currentIndex || !this.noRepeat || this.animationClips.Count <= 1)
            {
                // Rewinding first makes a clip that is picked again start from its beginning.
                this.GetComponent<Animation>().Rewind(this.animationClips[this.newIndex].name);
                if (this.crossFadeClips)
                {
                    this.GetComponent<Animation>().CrossFade(this.animationClips[this.newIndex].name);
                }
                else
                {
                    this.GetComponent<Animation>().Play(this.animationClips[this.newIndex].name);
                }
                this.currentIndex = this.newIndex;
                if ((double)this.maxRandomDelay > 0.0)
                {
                    // The wait covers the whole clip plus the gap, so a 2 s clip with delays of 1
                    // to 3 waits between 3 and 5 s.
                    this.waitTime = Mathf.Abs(UnityEngine.Random.Range(this.minRandomDelay, this.maxRandomDelay)) + this.animationClips[this.newIndex].length;
                }
                else
                {
                    this.waitTime = this.animationClips[this.newIndex].length;
                }
                yield return new WaitForSeconds(this.waitTime);
            }
        }
    }

    public bool IsPlaying
    {
        get
        {
            return this.isPlaying;
        }
    }

    public void StartRandomizer(float startDelay = -1f)
    {
        if (this.isPlaying)
        {
            this.StopRandomizer();
        }
        if (this.isEnabled)
        {
            // Clearing both indices lets noRepeat accept any clip for the first pick after a
            // restart.
            this.newIndex = -1;
            this.currentIndex = -1;
            if ((double)startDelay > 0.0)
            {
                this.startDelay = startDelay;
            }
            base.StartCoroutine("RandomAnimation");
        }
    }

    public void StopRandomizer()
    {
        // Stopping by name works because the coroutine is always started by the same string.
        this.isPlaying = false;
        base.StopCoroutine("RandomAnimation");
    }

    public bool crossFadeClips = true;
    public List<AnimationClip> animationClips;
    public float startDelay;
    public bool randomStartDelay;
    public float minRandomDelay;
    public float maxRandomDelay;
    public bool noRepeat;
    private float waitTime;
    private bool isEnabled = true;
    private bool isPlaying = true;
    private int newIndex = -1;
    private int currentIndex = -1;
}
