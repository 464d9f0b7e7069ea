/// <summary>
/// Player input commands; None is -1, so real commands start at 0.
/// </summary>
public enum ViolettInputCommand
{
	None = -1,
	TogglePlantGrowth,
	ToggleShield,
	WalkUp,
	WalkDown,
	BeginCharge,
	Fire
}
