/*
 * Adds an end-of-clip event to the door's opening clip and poses the door at its first frame.
 * OpenDoor replays the clip from the start, and when it ends the event reports the open door to
 * the parent Clock.
 */
using UnityEngine;

public class DoorAnimations : MonoBehaviour
{
    private const string CLIP_OPEN = "OtwieranieDzwi";

	private Clock m_Parent;

	public void Init( Clock _Parent )
    {
		m_Parent = _Parent;

        Animation CuckooDoor = GetComponent<Animation>();

		AnimationClip Open = CuckooDoor.GetClip( CLIP_OPEN );

        AnimationEvent ClipFinished;
        ClipFinished = new AnimationEvent();
        ClipFinished.functionName = "OnDoorOpen";
        ClipFinished.time = Open.length;

		Open.wrapMode = WrapMode.ClampForever;
		Open.AddEvent( ClipFinished );

		CuckooDoor[CLIP_OPEN].clip.SampleAnimation( this.gameObject, 0.0f );
    }

    public void OpenDoor()
    {
        Animation CuckooDoor = GetComponent<Animation>();
        CuckooDoor.Rewind();
        CuckooDoor.Play( CLIP_OPEN );
    }

    private void OnDoorOpen()
    {
		m_Parent.OnCuckooDoorOpen();
    }
}
