/// <summary>
/// Axis selector with X = 0, Y = 1 and Z = 2; default(WallAxis) is X.
/// </summary>
public enum WallAxis
{
	X,
	Y,
	Z
}
