/// <summary>
/// Values rise from Low 0 to High 2, the reverse of declaration order.
/// </summary>
public enum WaterQuality
{
	High = 2,
	Medium = 1,
	Low = 0
}
