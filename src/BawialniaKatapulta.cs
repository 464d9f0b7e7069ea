/*
 * Catapult whose lower part has its own Animation. Activate plays the sound and both shoot clips.
 * ResetAnim plays both reset clips and seats the mover back in socket with zero local position and
 * rotation.
 */
using UnityEngine;

public class BawialniaKatapulta : BawialniaBasic
{
    public AnimationClip clipShootUpper;
    public AnimationClip clipShootLower;

    public GameObject lowerPart;
    public AnimationClip lowerPartReset;

    public CurvePathMover mover;

    public Transform socket;

    public override void ResetAnim()
    {
        base.ResetAnim();
        lowerPart.GetComponent<Animation>().Play(lowerPartReset.name);
        mover.transform.parent = socket.transform;
        mover.transform.localPosition = Vector3.zero;
        mover.transform.localRotation = Quaternion.identity;
    }

    public override void Activate()
    {
        GetComponent<SoundPlayer>().Play();
        GetComponent<Animation>().Play(clipShootUpper.name);
        lowerPart.GetComponent<Animation>().Play(clipShootLower.name);
    }
}
