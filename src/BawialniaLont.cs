/*
 * Fuse part. Activate runs Start again to fetch machine before playing the burn clip. ResetAnim
 * also moves mover, when assigned, back to slot's position.
 */
using UnityEngine;

public class BawialniaLont : BawialniaBasic
{
    public AnimationClip clipBurnIt;

    public CurvePathMover mover;

    public Transform slot;

    public override void Activate()
    {
        Start();
        GetComponent<Animation>().Play(clipBurnIt.name);
    }

    public override void ResetAnim()
    {
        base.ResetAnim();

        if (mover != null)
        {
            mover.transform.position = slot.transform.position;
        }
    }
}
