/*
 * Forwards a PlayEvent call to every handler on OnEvent; without handlers the call does nothing.
 */
using UnityEngine;

public class AvatarAnimationEvent : MonoBehaviour
{
    public AvatarAnimationEvent()
    {
    }

    public event AvatarAnimationEventHandler OnEvent;

    public void PlayEvent()
    {
        if (this.OnEvent != null)
        {
            this.OnEvent();
        }
    }

    public delegate void AvatarAnimationEventHandler();
}
