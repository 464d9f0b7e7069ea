/// <summary>
/// Two-value state: `PECKING_AT_BRANCH`, or `OTHER` for everything else.
/// </summary>
public enum AnimatorState
{
    PECKING_AT_BRANCH = 0,
    OTHER = 1
}
