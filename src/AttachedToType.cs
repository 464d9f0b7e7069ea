/// <summary>
/// Kinds of object something can be attached to, numbered 0 to 4.
/// </summary>
public enum AttachedToType
{
    Elevator = 0,
    SmallBoat = 1,
    GrasshopperBoat = 2,
    ForceJumpBridge = 3,
    SmallboatJumpAirBridge = 4
}
