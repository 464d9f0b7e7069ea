/*
 * Keyframe that eases a transform's local scale x (Animate.LocalScaleX) alone, leaving y and z as
 * they are.
 */
using UnityEngine;

public class NPScaleToLocalX : EaseKeyFrame
{
    public Transform Target;

    public NPScaleToLocalX(int id, Transform target, float endValue, float dur, Ease easeFunc) : base(id, endValue, dur, easeFunc)
    {
        Target = target;
    }

    protected override float ReadValue()
    {
        return Target.localScale.x;
    }

    protected override void Apply(float value)
    {
        Vector3 scale = Target.localScale;
        scale.x = value;
        Target.localScale = scale;
    }
}
