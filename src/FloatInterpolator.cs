/*
 * Moves a float from StartValue to EndValue over a period of scaled frame time, with the timing of
 * BaseInterpolator; Restart runs it again from StartValue. Value is the linear blend for the time
 * reached.
 */
using UnityEngine;

public class FloatInterpolator : BaseInterpolator
{
	public FloatInterpolator(float startValue, float endValue, float period)
	{
		StartValue = startValue;
		EndValue = endValue;
		SetPeriod(period);
	}

	public float StartValue { get; set; }

	public float EndValue { get; set; }

	public float Value
	{
		get { return Mathf.Lerp(StartValue, EndValue, Param); }
	}

	public void Restart()
	{
		time = 0f;
		startTime = Time.time;
	}
}
