/*
 * Routes the ball by the direction of crossPath. The first of A, B and F whose direction matches
 * and whose path is set is appended to the ball's paths, checked in that order. With no match, the
 * ball is destroyed one second later.
 */
using UnityEngine;

public class WulkanYShapeOperation : WayPointOperations
{
    public WulkanPosagRotator.Direction directionForA;
    public CurvePaths pathA;
    
    public WulkanPosagRotator.Direction directionForB;
    public CurvePaths pathB;

    public WulkanPosagRotator.Direction directionForF;
    public CurvePaths pathF;

    public WulkanPosagRotator crossPath;
    /// <summary>
    /// Kept so that ResetFall, run later by Invoke, knows which ball to destroy.
    /// </summary>
    CurvePathMover mover;

    public CurvePaths startPath;

    public override void ExecuteOperations(CurvePathMover m)
    {
        base.ExecuteOperations(m);
        mover = m;
        if (crossPath.direction == directionForA && pathA != null)
        {
            mover.curvePaths.Add(pathA);
        }
        else
        {
            if (crossPath.direction == directionForB && pathB != null)
            {
                mover.curvePaths.Add(pathB);
            }
            else
            {
                if (crossPath.direction == directionForF && pathF != null)
                {
                    mover.curvePaths.Add(pathF);
                }
                else
                {
                    // Invoked by name, so renaming ResetFall breaks this call without a compile
                    // error.
                    Invoke("ResetFall", 1);
                }
            }
        }
    }

    void ResetFall()
    {
        if (mover.gameObject != null)
            Destroy(mover.gameObject);
    }
}
