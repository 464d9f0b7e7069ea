/// <summary>
/// Icons for item hints; `Ignore` is -1, below `None`, which is zero.
/// </summary>
public enum AdventureItemHintIcon
{
    Ignore = -1,
    None = 0,
    Arrow = 1,
    Hand = 2,
    Walk = 3,
    Talk = 4,
    Exit = 5,
    Grab = 6,
    Swim = 7,
    Fireball = 8,
    Shield = 9,
    Plant = 10,
    Busy = 11
}
