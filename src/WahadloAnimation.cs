/*
 * Loops the Wachadlo clip by adding an event at its end whose handler plays the same clip again;
 * ClampForever holds the last frame until then.
 */
using UnityEngine;
using UnityEngine.UI;

public class WahadloAnimation : AnimationHandler
{
    public const string CLIP_WAHADLO = "Wachadlo";

    public override void Awake()
    {
        base.Awake();

        Animation animation = GetComponent<Animation>();

        AnimationClip clip = animation.GetClip(CLIP_WAHADLO);

        AnimationEvent evt = new AnimationEvent();
        evt.functionName = "OnFinished";
        evt.time = clip.length;

        clip.wrapMode = WrapMode.ClampForever;

        clip.AddEvent(evt);
    }

    void OnFinished()
    {
        PlayClip(CLIP_WAHADLO);
    }
}
