/*
 * Ids of adventure variables that scripts name through a constant instead of a bare number. ID
 * holds the clock-tree ones that ClockWheel reads and writes: the hour and minute hand angles in
 * whole degrees, the flag (1) that fixes the hands so the wheel ignores input, and the flag (1)
 * that the cuckoo has been set free. They sit in the clock tree's range, 30254–30272, on ids that
 * no other script or evaluator uses.
 */
public static class AdventureVariables
{
	public static class ID
	{
		public const int WSKAZOWKA_GODZ = 30258;
		public const int WSKAZOWKA_MIN = 30259;
		public const int WSKAZOWKA_FIKSACJA = 30263;
		public const int GODZ_FREE = 30264;
	}
}
