/// <summary>
/// Picks one of two cones, `LEFT` at zero or `RIGHT` at one.
/// </summary>
public enum ConeId
{
    LEFT = 0,
    RIGHT = 1
}
