/// <summary>
/// Controller modes numbered from 1, so a default zero value matches no name.
/// </summary>
public enum ControllerState
{
    Walkmesh = 1,
    ForceJump = 2,
    Elevator = 3,
    Boat = 4,
    SmallboatJumpBridge = 5,
    GrasshopperBoatJumpBridge = 5
}
