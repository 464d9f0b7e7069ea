/*
 * Adds a stored play direction to AnimationHandler, so PlayClip(string) plays in whichever
 * direction was last set or inverted.
 */
using UnityEngine;

public class AnimationDirection : AnimationHandler
{
    protected float m_fCurrentDirection = DIRECTION_FORWARD;

    public float GetCurrentDirection()
    {
        return m_fCurrentDirection;
    }

    public void SetCurrentDirection(float fDirection)
    {
        m_fCurrentDirection = fDirection;
    }

    public bool IsForward()
    {
        return m_fCurrentDirection == DIRECTION_FORWARD;
    }

    public bool IsBackward()
    {
        return m_fCurrentDirection == DIRECTION_BACKWARD;
    }

    public void InvertDirection()
    {
        // Only the exact forward and backward values flip; any other value set through
        // SetCurrentDirection stays unchanged.
        if (IsForward())
        {
            m_fCurrentDirection = DIRECTION_BACKWARD;
        }
        else if (IsBackward())
        {
            m_fCurrentDirection = DIRECTION_FORWARD;
        }
    }

    public override void PlayClip(string ClipName)
    {
        base.PlayClip(ClipName, m_fCurrentDirection);
    }
}
