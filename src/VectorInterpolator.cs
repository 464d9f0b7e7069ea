/*
 * Moves a Vector3 from StartValue to EndValue over a period of scaled frame time, set with
 * SetPeriod. It runs from the moment it is made. Update, called once a frame, advances it by
 * Time.deltaTime and returns true while it moves, including the frame it reaches EndValue, and
 * false once it has arrived. Value is the linear blend for the time reached.
 */
using UnityEngine;

public class VectorInterpolator
{
	private float period;
	private float time;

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
		if (time >= period)
		{
			return false;
		}
		time += Time.deltaTime;
		if (time > period)
		{
			time = period;
		}
		return true;
	}

	public void SetPeriod(float period)
	{
		this.period = period;
	}
}
