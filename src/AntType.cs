/// <summary>
/// Distinguishes the two ant kinds, `WORKING_ANT` at zero and `LOCKING_ANT`.
/// </summary>
public enum AntType
{
    WORKING_ANT = 0,
    LOCKING_ANT = 1
}
