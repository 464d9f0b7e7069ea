/// <summary>
/// Where the cuckoo is or what it does; the default value is `AT_CLOCK`.
/// </summary>
public enum CuckooState
{
    AT_CLOCK = 0,
    AT_BRANCH = 1,
    AT_NEST = 2,
    AT_FOOTBRIDGE = 3,
    FLIES = 4,
    AT_VIOLETT = 5
}
