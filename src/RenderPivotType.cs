/// <summary>
/// Six pivot modes: Default, VirtualZ and DistanceZ, each with a Static counterpart.
/// </summary>
public enum RenderPivotType
{
	Default = 0,
	DefaultStatic = 1,
	VirtualZ = 2,
	VirtualZStatic = 3,
	DistanceZ = 4,
	DistanceZStatic = 5
}
