/*
 * Plays a list of cutscene clips on another object's Animation in one of several modes, and raises
 * sequenceFinished when done. In CrossQueue mode, PlaySequence queues every clip at once with
 * cross-fades; in the other modes it starts the first clip through PlaySequenceAnimationClip.
 * Update then counts animationTimeLeft down with scaled game time and either starts the next clip
 * or finishes. A clip's optional start, length, speed, wrap, blend and transition values are
 * applied only when its flags mark them present.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationSequencer : MonoBehaviour
{
    public AnimationSequencer()
    {
    }

    public void PlaySequence(List<BaseAnimationCutsceneClip> clips, SequencePlayMode playMode, GameObject animateObject)
    {
        this.clips = clips;
        this.animateObject = animateObject;
        this.playMode = playMode;
        // An empty list does nothing at all: isPlaying keeps its previous value and
        // sequenceFinished is not raised.
        if (clips.Count > 0)
        {
            this.isPlaying = true;
            this.seqIdx = 0;
            if (playMode == SequencePlayMode.CrossQueue)
            {
                this.animationTimeLeft = 0f;
                this.seqIdx = clips.Count - 1;
                // The total time is the sum of clip lengths minus each overlap. Clips of 2 s and 3
                // s with a 0.5 s transition give 4.5 s.
                for (int i = 0; i < clips.Count; i++)
                {
                    float transitionTime = AnimationSequencer.DefaultTransitionTime;
                    if (clips[i].HasTransitionTime)
                    {
                        transitionTime = clips[i].transitionTime;
                    }
                    this.animationTimeLeft += animateObject.GetComponent<Animation>()[clips[i].clipName].length;
                    if (i == 0)
                    {
                        animateObject.GetComponent<Animation>().CrossFade(clips[i].clipName, transitionTime);
                    }
                    else
                    {
                        this.animationTimeLeft -= transitionTime;
                        animateObject.GetComponent<Animation>().CrossFadeQueued(clips[i].clipName, transitionTime);
                    }
                }
            }
            else
            {
                this.PlaySequenceAnimationClip(clips[this.seqIdx], 0f);
            }
        }
    }

    private void Update()
    {
        if (this.isPlaying && this.animationTimeLeft > 0f)
        {
            this.animationTimeLeft -= Time.deltaTime;
            // The overshoot is carried into the next clip before speed scaling, so reaching -0.03
            // s starts the next clip 0.03 s in.
            if (this.animationTimeLeft < 0f)
            {
                if (this.playMode == SequencePlayMode.CrossQueue)
                {
                    this.SequenceFinished();
                }
                else
                {
                    this.seqIdx++;
                    if (this.seqIdx <= this.clips.Count - 1)
                    {
                        this.PlaySequenceAnimationClip(this.clips[this.seqIdx], Mathf.Abs(this.animationTimeLeft));
                    }
                    else
                    {
                        this.SequenceFinished();
                    }
                }
            }
        }
    }

    private void PlaySequenceAnimationClip(BaseAnimationCutsceneClip clip, float delta)
    {
        // With no Animation, or no state of that name, the sequence ends, but only when a finish
        // handler is attached.
        if (this.animateObject.GetComponent<Animation>() == null || this.animateObject.GetComponent<Animation>()[clip.clipName] == null)
        {
            if (this.sequenceFinished != null)
            {
                this.SequenceFinished();
            }
            return;
        }
        AnimationState animationState = this.animateObject.GetComponent<Animation>()[clip.clipName];
        // Speed is reset to 1 so a clip without its own speed does not inherit one from an earlier
        // use of the state.
        animationState.speed = 1f;
        this.animationTimeLeft = -1f;
        float blendWeight = 1f;
        float transitionTime = AnimationSequencer.DefaultTransitionTime;
        if (clip.HasTransitionTime)
        {
            transitionTime = clip.transitionTime;
        }
        if (clip.HasBlendWeight)
        {
            blendWeight = clip.blendWeight;
        }
        if (clip.HasWrapMode)
        {
            animationState.wrapMode = clip.wrapMode;
        }
        if (clip.HasBlendMode)
        {
            animationState.blendMode = clip.blendMode;
        }
        if (this.playMode == SequencePlayMode.Play)
        {
            this.animateObject.GetComponent<Animation>().Play(clip.clipName);
        }
        if (this.playMode == SequencePlayMode.Blend)
        {
            this.animateObject.GetComponent<Animation>().Blend(clip.clipName, blendWeight, transitionTime);
        }
        if (this.playMode == SequencePlayMode.Cross)
        {
            this.animateObject.GetComponent<Animation>().CrossFade(clip.clipName, transitionTime);
        }
        if (clip.HasSpeed)
        {
            animationState.speed = clip.speed;
        }
        // The carried overshoot is converted to clip time, so 0.1 s at speed 2 becomes 0.2 s.
        delta = Mathf.Abs(delta * animationState.speed);
        if (clip.HasStart)
        {
            animationState.time = clip.start;
        }
        if (clip.HasNormalizedStart)
        {
            animationState.normalizedTime = clip.start;
        }
        animationState.time += delta;
        if (clip.HasLength)
        {
            // A fixed length overrides the clip's natural end. A normalized length is a fraction,
            // so 0.5 of a 4 s clip gives 2 s.
            this.animationTimeLeft = clip.length;
        }
        if (clip.HasNormalizedLength)
        {
            this.animationTimeLeft = clip.length * animationState.length;
        }
        // Without a start value the clip begins at its start when going forward, or at its end
        // when speed is negative, offset by the overshoot.
        if (!clip.HasStart && !clip.HasNormalizedStart)
        {
            if (animationState.speed < 0f)
            {
                animationState.time = animationState.length - delta;
            }
            else
            {
                animationState.time = delta;
            }
        }
        // With no length given, the time left is what remains of the clip at this speed. A 4 s
        // clip at time 1 with speed 2 needs 1.5 s.
        if (this.animationTimeLeft <= 0f)
        {
            if (animationState.speed > 0f)
            {
                this.animationTimeLeft = (animationState.length - animationState.time) * Mathf.Abs(1f / animationState.speed);
            }
            else
            {
                this.animationTimeLeft = animationState.time * Mathf.Abs(1f / animationState.speed);
            }
        }
        this.animationTimeLeft -= delta;
        // Sampling applies the new pose at once instead of waiting for the next animation update.
        this.animateObject.GetComponent<Animation>().Sample();
    }

    public void SequenceFinished()
    {
        this.isPlaying = false;
        if (this.sequenceFinished != null)
        {
            this.sequenceFinished();
        }
    }

    /// <summary>
    /// Only halts this component's timing. Clips already started on the Animation are not stopped,
    /// and sequenceFinished is not raised.
    /// </summary>
    public void Stop()
    {
        this.isPlaying = false;
    }

    /// <summary>
    /// This is static, so changing it affects every sequencer clip that has no transition time of
    /// its own.
    /// </summary>
    public static float DefaultTransitionTime = 0.5f;
    public ClipSequenceFinishedHandler sequenceFinished;
    private List<BaseAnimationCutsceneClip> clips;
    private GameObject animateObject;
    private int seqIdx;
    private bool isPlaying;
    private SequencePlayMode playMode;
    private float animationTimeLeft;
}
