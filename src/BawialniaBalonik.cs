/*
 * Balloon link of the machine. Activate plays its sound, then branches on machine.sruba.rotated.
 * If rotated, it plays clip at 4x speed, activates the shelf and parents the mover to the shelf's
 * slot. ActionTracking then waits until the shelf clip passes half its length before adding path
 * to the mover's curvePaths. Otherwise clip2 plays and the whole machine resets after 2 s.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class BawialniaBalonik : BawialniaBasic
{
    public AnimationClip clip;
    public AnimationClip clip2;

    public CurvePathMover mover;

    public CurvePaths path;

    public override void Activate()
    {
        GetComponent<SoundPlayer>().Play();

        if (machine.sruba.rotated)
        {
            GetComponent<Animation>().Play(clip.name);
            GetComponent<Animation>()[clip.name].speed = 4;
            machine.polka.Activate();
            // As a child of the slot, the mover is carried along by the shelf's animation until
            // path is added.
            mover.transform.parent = machine.polka.slot.transform;
            StartCoroutine("ActionTracking");
        }
        else
        {
            GetComponent<Animation>().Play(clip2.name);
            GetComponent<Animation>()[clip2.name].speed = 4;

            Invoke("WaitReset", 2.0f);
        }
    }

    void WaitReset()
    {
        machine.ResetAnim();
    }

    public override void ResetAnim()
    {
        base.ResetAnim();
    }

    IEnumerator ActionTracking()
    {
        while (machine.polka.GetComponent<Animation>()[machine.polka.clip.name].time < machine.polka.GetComponent<Animation>()[machine.polka.clip.name].length * 0.5f)
        {
            yield return 0;
        }
        mover.curvePaths.Add(path);
        StopCoroutine("ActionTracking");
        yield return 0;
    }
}
