/*
 * Part whose Activate only plays its clip; resets use the base reset clip.
 */
using UnityEngine;

public class BawialniaDonica : BawialniaBasic
{
    public AnimationClip clip;

    public override void Activate()
    {
        GetComponent<Animation>().Play(clip.name);
    }
}
