/*
 * Platform that toggles between Podniesiony and Opuszczony using one clip. Lowering plays the clip
 * forward at speed 1. Raising plays it backwards at speed -1. ResetAnim plays the reset clip,
 * re-enables the collider and marks the platform Podniesiony.
 */
using UnityEngine;

public class BawialniaPodest : BawialniaBasic
{
    public enum State
    { 
        Podniesiony,
        Opuszczony
    }

    public State state;
    public AnimationClip clip;

    public override void Activate()
    {
        switch (state)
        {
            case State.Podniesiony:
                state = State.Opuszczony;
                GetComponent<Animation>()[clip.name].speed = 1;
                GetComponent<Animation>().Play(clip.name);
                break;

            case State.Opuszczony:
                state = State.Podniesiony;
                // Starting at the clip's length lets the -1 speed run back down to 0.
                GetComponent<Animation>()[clip.name].time = GetComponent<Animation>()[clip.name].length;
                GetComponent<Animation>()[clip.name].speed = -1;
                GetComponent<Animation>().Play(clip.name);
                break;
        }
    }

    public override void ResetAnim()
    {
        base.ResetAnim();
        GetComponent<Collider>().enabled = true;
        state = State.Podniesiony;
    }
}
