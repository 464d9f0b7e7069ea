/// <summary>
/// Holds 23 as achievement count and a pattern formatting 5 into ACHIEVEMENT_5.
/// </summary>
public static class PlatformConstants
{
	public const int ACHIEVEMENT_COUNT = 23;

	public const string ACHIEVEMENT_TEMPLATE = "ACHIEVEMENT_{0}";
}
