/*
 * Rope part whose Activate plays the fall-off clip; resets use the base reset clip.
 */
using UnityEngine;

public class BawialniaLina : BawialniaBasic
{
    public AnimationClip clipFallOff;

    public override void Activate()
    {
        GetComponent<Animation>().Play(clipFallOff.name);
    }
}
