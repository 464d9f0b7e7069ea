/*
 * Moves a Vector3 from StartValue to EndValue over a period of scaled frame time, set with
 * SetPeriod, with the timing of BaseInterpolator. Value is the linear blend for the time reached.
 */
using UnityEngine;

public class VectorInterpolator : BaseInterpolator
{
	public Vector3 StartValue { get; set; }

	public Vector3 EndValue { get; set; }

	public Vector3 Value
	{
		get { return Vector3.Lerp(StartValue, EndValue, Param); }
	}
}
