/// <summary>
/// DropKlapa_N has value N + 2, so DropKlapa_3 is 5; None is 0.
/// </summary>
public enum WieliczkaBugAction
{
	None,
	FillRandomFreeSlot,
	DropCrystal,
	DropKlapa_1,
	DropKlapa_2,
	DropKlapa_3,
	DropKlapa_4
}
