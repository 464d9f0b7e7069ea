/*
 * Starts or stops the AudioSource on the ball passing this waypoint, as playSound says; the ball
 * must carry an AudioSource.
 */
using UnityEngine;

public class WulkanMoverSoundOperations : WayPointOperations
{
    public bool playSound = false;

    public override void ExecuteOperations(CurvePathMover mover)
    {

        base.ExecuteOperations(mover);
        if (playSound)
        {
            mover.GetComponent<AudioSource>().Play();
        }
        else
        {
            mover.GetComponent<AudioSource>().Stop();
        }
    }
}
