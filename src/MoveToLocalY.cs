/*
 * Keyframe that eases a transform's local position y (Animate.LocalPositionY) to an end value.
 */
using UnityEngine;

public class MoveToLocalY : IAnimateKeyFrame
{
    public int Id;
    public Transform Target;
    public float EndValue;
    public float Duration;

    private EaseFloat ease;
    private float startValue;
    private float elapsed;

    public MoveToLocalY(int id, Transform target, float endValue, float dur, Ease easeFunc)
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
        startValue = Target.localPosition.y;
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
        Vector3 position = Target.localPosition;
        position.y = value;
        Target.localPosition = position;
    }
}
