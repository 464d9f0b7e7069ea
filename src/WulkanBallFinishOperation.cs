/*
 * When a ball reaches the end, plays cutscene 21 the first time, flagged by variable 30291, and
 * cutscene 27 on later arrivals, then destroys the ball.
 */
using UnityEngine;

public class WulkanBallFinishOperation : WayPointOperations
{
    public override void ExecuteOperations(CurvePathMover mover)
    {
        base.ExecuteOperations();
        if (AdventureManager.Instance.GetVariable(30291) == 0)
        {
            CutsceneManager.Instance.PlayCutsceneChecked(21, true);
            AdventureManager.Instance.SetVariable(30291, 1);
        }
        else
        {
            CutsceneManager.Instance.PlayCutsceneChecked(27, true);
        }
        Destroy(mover.gameObject);
    }
}
