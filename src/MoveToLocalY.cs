/*
 * Keyframe that eases a transform's local position y (Animate.LocalPositionY).
 */
using UnityEngine;

/// <summary>
/// Reads and writes only Target's local y through ReadValue and Apply; x and z keep their values.
/// </summary>
public class MoveToLocalY : EaseKeyFrame
{
    public Transform Target;

    public MoveToLocalY(int id, Transform target, float endValue, float dur, Ease easeFunc) : base(id, endValue, dur, easeFunc)
    {
        Target = target;
    }

    protected override float ReadValue()
    {
        return Target.localPosition.y;
    }

    protected override void Apply(float value)
    {
        // localPosition returns a struct copy, so y is set on the copy and the whole vector is
        // assigned back.
        Vector3 position = Target.localPosition;
        position.y = value;
        Target.localPosition = position;
    }
}
