/*
 * Keyframe that eases a material's colour alpha (Animate.ColorA), fading the material in or out.
 */
using UnityEngine;

public class FadeInKeyFrame : EaseKeyFrame
{
    public Material Target;

    public FadeInKeyFrame(int id, Material target, float endValue, float dur, Ease easeFunc) : base(id, endValue, dur, easeFunc)
    {
        Target = target;
    }

    protected override float ReadValue()
    {
        return Target.color.a;
    }

    protected override void Apply(float value)
    {
        Color color = Target.color;
        color.a = value;
        Target.color = color;
    }
}
