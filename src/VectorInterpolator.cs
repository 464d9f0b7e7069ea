/*
 * Moves a Vector3 from StartValue to EndValue over a period of scaled frame time, set with
 * SetPeriod. It runs from its first Update. Update reaches the time since the start from Time.time,
 * so a second call in one frame changes nothing, and returns true while it moves, including the
 * frame it reaches EndValue, and false once it has arrived. Value is the linear blend for the time
 * reached.
 */
using UnityEngine;

public class VectorInterpolator
{
	private float period;
	private float time;
	/// <summary>
	/// Time.time when it started (its first Update); -1 until then.
	/// </summary>
	private float startTime = -1f;

	public VectorInterpolator()
	{
	}

	public Vector3 StartValue { get; set; }

	public Vector3 EndValue { get; set; }

	public Vector3 Value
	{
		get
		{
			// A zero period counts as already arrived.
			float l_Param = period > 0f ? time / period : 1f;
			return Vector3.Lerp(StartValue, EndValue, l_Param);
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
