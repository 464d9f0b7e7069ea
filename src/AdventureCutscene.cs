/*
 * Cutscene ids that scripts name through a constant instead of a bare number, taken from the
 * location's own id table. The clock tree's: the reaction to a press on the clock wheel while its
 * hands are fixed, and the two cutscenes that switch off a cone's collider once the cone has been
 * knocked out (left, then right).
 */
public static class AdventureCutscene
{
	public const int CUT_FIKSACJA_GODZ = ZegarCutscenes.RunToClockWheel;
	public const int CUT_OPEN_1 = ZegarCutscenes.SzyszkaLewaDisableCollider;
	public const int CUT_OPEN_2 = ZegarCutscenes.SzyszkaPrawaDisableCollider;
}
