/*
 * Relays an integer id to onAnimationEvent subscribers; PowerTutorial listens for ids 0 and 1.
 */
using UnityEngine;

public class OnAnimationEvent : MonoBehaviour
{
    public event OnEvent onAnimationEvent;

    public void PlayEvent(int eventId)
    {
        if (onAnimationEvent != null)
        {
            onAnimationEvent(eventId);
        }
    }
}
