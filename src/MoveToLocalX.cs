/*
 * Keyframe that eases a transform's local position x (Animate.LocalPositionX).
 */
using UnityEngine;

/// <summary>
/// Reads and writes only Target's local x through ReadValue and Apply; y and z keep their values.
/// </summary>
public class MoveToLocalX : EaseKeyFrame
{
    public Transform Target;

    public MoveToLocalX(int id, Transform target, float endValue, float dur, Ease easeFunc) : base(id, endValue, dur, easeFunc)
    {
        Target = target;
    }

    protected override float ReadValue()
    {
        return Target.localPosition.x;
    }

    protected override void Apply(float value)
    {
        // localPosition returns a struct copy, so x is set on the copy and the whole vector is
        // assigned back.
        Vector3 position = Target.localPosition;
        position.x = value;
        Target.localPosition = position;
    }
}
