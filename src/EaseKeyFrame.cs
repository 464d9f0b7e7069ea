/*
 * Base of the keyframes AnimateHelpers builds: eases one float of a target from its value at Start
 * to an end value over a duration, through the Animate.FloatDelegates function of an Ease. Each
 * subclass says which value it reads and how it applies it.
 */
using UnityEngine;

public abstract class EaseKeyFrame : IAnimateKeyFrame
{
    public int Id;
    public float EndValue;
    public float Duration;

    private EaseFloat ease;
    private float startValue;
    private float elapsed;

    protected EaseKeyFrame(int id, float endValue, float dur, Ease easeFunc)
    {
        Id = id;
        EndValue = endValue;
        Duration = dur;
        ease = Animate.FloatDelegates[(int)easeFunc];
    }

    protected abstract float ReadValue();

    protected abstract void Apply(float value);

    /// <summary>
    /// Eases from the value at Start to EndValue; the Update that reaches Duration sets EndValue
    /// exactly and reports finished, so a zero or negative duration ends on the first.
    /// </summary>
    public bool Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < Duration)
        {
            Apply(ease(elapsed, startValue, EndValue - startValue, Duration));
            return true;
        }
        else
        {
            Apply(EndValue);
            return false;
        }
    }

    /// <summary>
    /// The start value is read here, not in the constructor, so a keyframe made ahead of time
    /// starts from where its target is when it is played.
    /// </summary>
    public void Start()
    {
        elapsed = 0;
        startValue = ReadValue();
    }

    /// <summary>
    /// A keyframe stopped before its end leaves the target where it is.
    /// </summary>
    public void Stop()
    {

    }

    public int GetId()
    {
        return Id;
    }
}
