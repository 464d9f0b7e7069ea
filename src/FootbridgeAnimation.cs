/*
 * Tells the parent ZegarScene when the Kladka clip starts and ends. Init must run before the clip
 * plays: it adds an event at time 0 and another at the clip's length, and makes the clip hold its
 * last frame. Each handler only forwards to the parent, and each further Init call adds another
 * pair of events.
 */
using UnityEngine;

public class FootbridgeAnimation : MonoBehaviour
{
    public const string CLIP_RELEASE = "Kladka";

    private ZegarScene m_Parent;

    public void Init(ZegarScene _Parent)
    {
        m_Parent = _Parent;

        Animation animation = GetComponent<Animation>();

        AnimationClip clip = animation.GetClip(CLIP_RELEASE);

        AnimationEvent evt = new AnimationEvent();
        evt.functionName = "OnFootbridgeReleaseFinished";
        evt.time = clip.length;

        clip.wrapMode = WrapMode.ClampForever;

        clip.AddEvent(evt);

        evt = new AnimationEvent();
        evt.functionName = "OnFootbridgeReleaseStarted";
        evt.time = 0;

        clip.wrapMode = WrapMode.ClampForever;

        clip.AddEvent(evt);
    }

    void OnFootbridgeReleaseFinished()
    {
        m_Parent.OnFootbridgeReleaseFinished();
    }

    void OnFootbridgeReleaseStarted()
    {
        m_Parent.OnFootbridgeReleaseStarted();
    }
}
