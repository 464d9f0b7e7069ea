/*
 * Loops the idle clip: the event built on Idle calls OnIdleFinished, which plays Idle again.
 */
using UnityEngine;
using UnityEngine.UI;

class WormAtBranchAnimation : AnimationHandler
{
    public const string CLIP_IDLE = "Idle";

    public override void Awake()
    {
        base.Awake();

        BuildOnFinishedEvent(CLIP_IDLE, "OnIdleFinished", 1F);
    }

    void OnIdleFinished()
    {
        PlayClip(CLIP_IDLE);
    }
}
