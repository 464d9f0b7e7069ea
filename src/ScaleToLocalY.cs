/*
 * Keyframe that eases a transform's local scale y (Animate.LocalScaleY) and scales x and z in
 * proportion, so the shape it had at Start is kept; NPScaleToLocalY changes y alone.
 */
using UnityEngine;

public class ScaleToLocalY : EaseKeyFrame
{
    public Transform Target;

    private Vector3 startScale;

    public ScaleToLocalY(int id, Transform target, float endValue, float dur, Ease easeFunc) : base(id, endValue, dur, easeFunc)
    {
        Target = target;
    }

    protected override float ReadValue()
    {
        startScale = Target.localScale;
        return startScale.y;
    }

    protected override void Apply(float value)
    {
        Target.localScale = startScale * (value / startScale.y);
    }
}
