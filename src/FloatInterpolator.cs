/*
 * Moves a float from StartValue to EndValue over a period of scaled frame time. It runs from the
 * moment it is made; Restart runs it again from StartValue. Update, called once a frame, advances
 * it by Time.deltaTime and returns true while it moves, including the frame it reaches EndValue,
 * and false once it has arrived. Value is the linear blend for the time reached.
 */
using UnityEngine;

public class FloatInterpolator
{
	private float period;
	private float time;

	public FloatInterpolator(float startValue, float endValue, float period)
	{
		StartValue = startValue;
		EndValue = endValue;
		this.period = period;
	}

	public float StartValue { get; set; }

	public float EndValue { get; set; }

	public float Value
	{
		get
		{
			// A zero period counts as already arrived.
			float l_Param = period > 0f ? time / period : 1f;
			return Mathf.Lerp(StartValue, EndValue, l_Param);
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

	public void Restart()
	{
		time = 0f;
	}

	public void SetPeriod(float period)
	{
		this.period = period;
	}
}
