/// <summary>
/// Attachment states; `None` is 4 rather than zero, so the default value is `Idle`.
/// </summary>
public enum AttachedToState
{
    Idle = 0,
    Rowing = 1,
    GoesOut = 2,
    GoesIn = 3,
    None = 4
}
