/// <summary>
/// Rotation direction; the default zero value is `Clockwise`.
/// </summary>
public enum ClockDir
{
    Clockwise = 0,
    Counterclockwise = 1
}
