/*
 * Keyframe that eases a transform's local scale x (Animate.LocalScaleX) and scales y and z in
 * proportion, so the shape it had at Start is kept; NPScaleToLocalX changes x alone.
 */
using UnityEngine;

public class ScaleToLocalX : EaseKeyFrame
{
    public Transform Target;

    private Vector3 startScale;

    public ScaleToLocalX(int id, Transform target, float endValue, float dur, Ease easeFunc) : base(id, endValue, dur, easeFunc)
    {
        Target = target;
    }

    protected override float ReadValue()
    {
        startScale = Target.localScale;
        return startScale.x;
    }

    protected override void Apply(float value)
    {
        Target.localScale = startScale * (value / startScale.x);
    }
}
