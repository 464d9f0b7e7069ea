/*
 * Book part; state records whether the book was moved. ResetAnim plays the reset clip only when
 * the state is Przesunieta, and it leaves the state unchanged.
 */
using UnityEngine;

public class BawialniaKsiega : BawialniaBasic
{
    public AnimationClip clipSucces;
    public AnimationClip clipFailed;
    public AnimationClip clipFalldown;
    public State state;

    public enum State
    {
        Nieruszona,
        Przesunieta
    }

    public override void ResetAnim()
    {
        if (state == State.Przesunieta)
        {
            base.ResetAnim();
        }
    }
}
