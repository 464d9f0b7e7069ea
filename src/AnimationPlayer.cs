/*
 * Plays one AnimationState at a time by advancing its time by hand each frame from unscaled real
 * time, so playback continues while the time scale is zero. Play, Sample or the parameterless Play
 * choose the state and reset currTime. Update then measures a clamped frame delta, and
 * AnimationUpdate moves the state forward or back, wrapping looped clips and stopping the others
 * at their ends. StopAnimation disables the state and raises onAnimationEnded with the clip's
 * name.
 */
using System;
using UnityEngine;

public class AnimationPlayer : MonoBehaviour
{
    public event AnimationPlayer.OnAnimationEnded onAnimationEnded;

    private void OnEnable()
    {
        // Resetting both timestamps on enable keeps time spent disabled out of the first delta.
        this.timeNow = Time.realtimeSinceStartup;
        this.timeLastFrame = this.timeNow;
        if (this.playOnEnable)
        {
            if (this.randomStart)
            {
                this.Play(base.GetComponent<Animation>().clip.name, UnityEngine.Random.Range(0f, base.GetComponent<Animation>().clip.length), 1f, -1f);
            }
            else
            {
                this.Play(base.GetComponent<Animation>().clip.name, 0f, 1f, -1f);
            }
        }
    }

    private void Update()
    {
        this.timeNow = Time.realtimeSinceStartup;
        // The clamp caps one frame's advance at 0.3 s, so after a 2 s stall the clip moves only
        // 0.3 s.
        this.myDeltaTime = Mathf.Clamp(this.timeNow - this.timeLastFrame, 0f, 0.3f);
        this.timeLastFrame = this.timeNow;
        if (this.isPlaying)
        {
            // A value of -1 disables the countdown. Any other value is the real seconds left
            // before the clip is stopped early.
            if (this.endTime != -1f)
            {
                this.endTime -= this.myDeltaTime;
                if (this.endTime < 0f)
                {
                    this.AnimationUpdate();
                    this.StopAnimation();
                }
            }
            this.AnimationUpdate();
        }
    }

    private void AnimationUpdate()
    {
        this.currTime += this.myDeltaTime * this.currState.speed;
        this.currState.time = this.currTime;
        // Only positive speeds run forward. Zero or negative speed takes the reverse branch, so a
        // non-looping zero-speed state at time 0 stops on its first update.
        if (this.currState.speed > 0f)
        {
            if (this.currTime >= this.currState.length)
            {
                if (this.currState.wrapMode == WrapMode.Loop)
                {
                    // Subtracting the length keeps the overshoot, so a 2 s loop at 2.1 s continues
                    // at 0.1 s.
                    this.currTime -= this.currState.length;
                    this.currState.time = this.currTime;
                }
                else
                {
                    this.currState.time = this.currState.length;
                    base.GetComponent<Animation>().Sample();
                    this.StopAnimation();
                }
            }
        }
        else if (this.currTime <= 0f)
        {
            if (this.currState.wrapMode == WrapMode.Loop)
            {
                this.currTime = this.currState.length + this.currTime;
                this.currState.time = this.currTime;
            }
            else
            {
                this.currState.time = 0f;
                base.GetComponent<Animation>().Sample();
                this.StopAnimation();
            }
        }
    }

    /// <summary>
    /// finishTime sets the early-stop countdown in real seconds, or -1 for none. The final Sample
    /// applies the start pose in the same frame.
    /// </summary>
    public void Play(string name, float startTime = 0f, float speed = 1f, float finishTime = -1f)
    {
        this.currTime = startTime;
        this.endTime = finishTime;
        this.currState = base.GetComponent<Animation>()[name];
        if (this.currState == null)
        {
            Debug.LogWarning(name, this);
        }
        this.currState.time = this.currTime;
        this.currState.weight = 1f;
        this.currState.speed = speed;
        this.currState.enabled = true;
        this.isPlaying = true;
        this.timeNow = Time.realtimeSinceStartup;
        base.GetComponent<Animation>().Sample();
    }

    /// <summary>
    /// Poses the object at a fraction of the named clip, 0 for its start and 1 for its end,
    /// enabling the state only for one Sample call.
    /// </summary>
    public void Sample(string name, float normalizedTime)
    {
        this.currTime = normalizedTime;
        this.endTime = normalizedTime;
        this.currState = base.GetComponent<Animation>()[name];
        this.currState.normalizedTime = normalizedTime;
        this.currState.weight = 1f;
        this.currState.speed = 1f;
        this.currState.enabled = true;
        this.isPlaying = true;
        base.GetComponent<Animation>().Sample();
        this.currState.enabled = false;
    }

    /// <summary>
    /// Restarts the component's default clip from 0 at speed 1 without touching endTime, so a
    /// countdown left from an earlier call still applies.
    /// </summary>
    public void Play()
    {
        this.currTime = 0f;
        this.currState = base.GetComponent<Animation>()[base.GetComponent<Animation>().clip.name];
        this.currState.time = this.currTime;
        this.currState.weight = 1f;
        this.currState.speed = 1f;
        this.currState.enabled = true;
        this.isPlaying = true;
        base.GetComponent<Animation>().Sample();
    }

    public void StopAnimation()
    {
        // Before any Play or Sample there is no state, so the call does nothing and raises no
        // event.
        if (this.currState != null)
        {
            this.currState.enabled = false;
            this.isPlaying = false;
            if (this.onAnimationEnded != null)
            {
                this.onAnimationEnded(this.currState.name);
            }
        }
    }

    public float CurrentTime
    {
        get
        {
            // After a non-looping clip overshoots and stops, this reports the clip length rather
            // than the raw overshoot.
            return Mathf.Clamp(this.currTime, 0f, this.currState.length);
        }
    }

    public bool IsPlaying
    {
        get
        {
            return this.isPlaying;
        }
    }

    private float timeLastFrame, timeNow, myDeltaTime;
    private AnimationState currState;
    private bool isPlaying;
    private float currTime;
    public bool playOnEnable;
    public bool randomStart;
    public float endTime;

    public delegate void OnAnimationEnded(string clip);
}
