/*
 * The clock-tree's cuckoo clock: it joins the wheel, the two cones, the cuckoo's door and the
 * cuckoo. Awake hands itself to the wheel, the cones and the door, so it must be in the scene
 * before the wheel's first Update. The worm knocks the left cone out; the left cone's first swing
 * then knocks the right one out. Once both hang free the wheel runs the clock and asks for the
 * hour sound. Setting seven o'clock records the cuckoo as free in AdventureVariables.ID.GODZ_FREE
 * and opens the door, and the open door lets the cuckoo out. The cone flags live only in memory:
 * after a reload the worm knocks the left cone out again.
 */
using UnityEngine;

public class Clock : MonoBehaviour
{
	public ZegarScene Scene;
	public ClockWheel Wheel;
	public DoorAnimations Door;
	public SoundPlayer HourSound;

	private bool m_LeftConeReleased = false;
	private bool m_RightConeReleased = false;

	/// <summary>
	/// Set until the first cone finishes its first forward move.
	/// </summary>
	private bool m_FirstTime = true;

	void Awake()
	{
		Wheel.SetParent(this);

		Scene.LeftCone.SetId(ConeId.LEFT);
		Scene.LeftCone.SetParent(this);
		Scene.RightCone.SetId(ConeId.RIGHT);
		Scene.RightCone.SetParent(this);

		Door.Init(this);
	}

	public void OnLeftConeReleased()
	{
		m_LeftConeReleased = true;
	}

	public bool IsLeftConeReleased()
	{
		return m_LeftConeReleased;
	}

	public bool IsRightConeReleased()
	{
		return m_RightConeReleased;
	}

	public bool AreBothConesReleased()
	{
		return m_LeftConeReleased && m_RightConeReleased;
	}

	/// <summary>
	/// A cone that has fallen out starts swinging on its move clip.
	/// </summary>
	public void OnReleaseClipFinished(ConeId id)
	{
		if (id == ConeId.LEFT)
		{
			m_LeftConeReleased = true;
			Scene.LeftCone.PlayClip(ZegarScene.LEFT_CONE_MOVE);
		}
		else
		{
			m_RightConeReleased = true;
			Scene.RightCone.PlayClip(ZegarScene.RIGHT_CONE_MOVE);
		}
	}

	public bool IsFistTime()
	{
		return m_FirstTime;
	}

	public void OnFirstTimeMoveFinished(ConeId id)
	{
		m_FirstTime = false;

		if (id == ConeId.LEFT && !m_RightConeReleased)
		{
			Scene.PlayRightConeReleaseClip();
		}
	}

	public void PlayHourSound()
	{
		HourSound.Play();
	}

	public void OnSevenOclockSet()
	{
		AdventureManager.Instance.SetVariable(AdventureVariables.ID.GODZ_FREE, 1);
		Door.OpenDoor();
	}

	public void OnCuckooDoorOpen()
	{
		Scene.Cuckoo.OnClockDoorOpen();
	}
}
