/*
 * Stove part with three states. Activate acts only in DoPolowy: it plays the sound and full-open
 * clip and becomes Otwarte. TouchNext then waits until the Animation stops playing before
 * activating zapadka. In any other state, and also when sruba is rotated, the machine resets after
 * 2 s. ResetAnim returns an Otwarte stove to DoPolowy rather than Zamkniete.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class BawialniaKuchenka : BawialniaBasic
{
    public AnimationClip clipOpenHalf;
    public AnimationClip clipOpenFull;
    public State state;

    public BawialniaZapadka zapadka;

    public enum State
    {
        Zamkniete,
        DoPolowy,
        Otwarte
    }

    public override void Activate()
    {
        if (state == State.DoPolowy)
        {
            GetComponent<SoundPlayer>().Play();
            GetComponent<Animation>().Play(clipOpenFull.name);
            state = State.Otwarte;
            StartCoroutine("TouchNext");
            if (machine.sruba.rotated)
            {
                Invoke("WaitReset", 2.0f);
            }
        }
        else
        {
            Invoke("WaitReset", 2.0f);
        }
    }

    void WaitReset()
    {
        machine.ResetAnim();
    }

    IEnumerator TouchNext()
    {
        // isPlaying covers every clip on this Animation, not only clipOpenFull.
        while (GetComponent<Animation>().isPlaying)
        {
            yield return 0;
        }

        zapadka.Activate();

        StopCoroutine("TouchNext");
        yield return 0;
    }

    public override void ResetAnim()
    {
        if (state == State.Otwarte)
        {
            base.ResetAnim();
            state = State.DoPolowy;
        }
    }
}
