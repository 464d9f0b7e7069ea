/*
 * Appends a fixed path to the ball's path list at this waypoint; does nothing when none is set.
 */
using UnityEngine;

public class WulkanIShapeOperation : WayPointOperations
{
    public CurvePaths path;

    public override void ExecuteOperations(CurvePathMover mover)
    {
        base.ExecuteOperations();
        if(path != null)
            mover.curvePaths.Add(path);
    }
}
