/*
 * Keyframe that eases a transform's local scale y (Animate.LocalScaleY) alone, leaving x and z as
 * they are.
 */
using UnityEngine;

public class NPScaleToLocalY : EaseKeyFrame
{
    public Transform Target;

    public NPScaleToLocalY(int id, Transform target, float endValue, float dur, Ease easeFunc) : base(id, endValue, dur, easeFunc)
    {
        Target = target;
    }

    protected override float ReadValue()
    {
        return Target.localScale.y;
    }

    protected override void Apply(float value)
    {
        Vector3 scale = Target.localScale;
        scale.y = value;
        Target.localScale = scale;
    }
}
