/*
 * Destroys the ball that reaches this waypoint, after the base operations run.
 */
using UnityEngine;

public class WulkanResetFall : WayPointOperations
{
    public CurvePaths startPath; 
    public override void ExecuteOperations(CurvePathMover mover)
    {
        base.ExecuteOperations(mover);
        Destroy(mover.gameObject);
    }
}
