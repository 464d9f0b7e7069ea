/// <summary>
/// Elevator states: two resting ends, `Up` and `Down`, and two moving ones.
/// </summary>
public enum ElevatorState
{
    Up = 0,
    GoingDown = 1,
    GoingUp = 2,
    Down = 3
}
