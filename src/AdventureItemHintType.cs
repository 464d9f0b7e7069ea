/// <summary>
/// Kinds of hint an item can show, numbered from `Input` at zero.
/// </summary>
public enum AdventureItemHintType
{
    Input = 0,
    Use = 1,
    Help = 2,
    GamePadShortcut = 3
}
