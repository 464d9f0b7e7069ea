/*
 * The timing FloatInterpolator and VectorInterpolator share: a value moves over a period of scaled
 * frame time from the first Update. Update reaches the time since the start from Time.time, so a
 * second call in one frame changes nothing, and returns true while it moves, including the frame it
 * reaches the end, and false once it has arrived. Param is the blend for the time reached.
 */
using UnityEngine;

public abstract class BaseInterpolator
{
	private float period;
	protected float time;
	/// <summary>
	/// Time.time when it started (its first Update) or restarted; -1 until then.
	/// </summary>
	protected float startTime = -1f;

	protected float Param
	{
		get
		{
			// A zero period counts as already arrived.
			return period > 0f ? time / period : 1f;
		}
	}

	public bool Update()
	{
		if (startTime < 0f)
		{
			startTime = Time.time;
		}
		// Arrived on an earlier frame once the previous frame's time was past the period.
		if (Time.time - Time.deltaTime - startTime >= period)
		{
			return false;
		}
		time = Mathf.Min(Time.time - startTime, period);
		return true;
	}

	public void SetPeriod(float period)
	{
		this.period = period;
	}
}
