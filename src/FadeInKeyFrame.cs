/*
 * Keyframe that eases a material's colour alpha (Animate.ColorA) to an end value, fading the
 * material in or out.
 */
using UnityEngine;

public class FadeInKeyFrame : IAnimateKeyFrame
{
    public int Id;
    public Material Target;
    public float EndValue;
    public float Duration;

    private EaseFloat ease;
    private float startValue;
    private float elapsed;

    public FadeInKeyFrame(int id, Material target, float endValue, float dur, Ease easeFunc)
    {
        Id = id;
        Target = target;
        EndValue = endValue;
        Duration = dur;
        ease = Animate.FloatDelegates[(int)easeFunc];
    }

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
        startValue = Target.color.a;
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

    private void Apply(float value)
    {
        Color color = Target.color;
        color.a = value;
        Target.color = color;
    }
}
