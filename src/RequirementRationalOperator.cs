/// <summary>
/// Six comparison operators, Equal through LessOrEqual, numbered 0 to 5.
/// </summary>
public enum RequirementRationalOperator
{
	Equal = 0,
	NotEqual = 1,
	Greater = 2,
	Less = 3,
	GreaterOrEqual = 4,
	LessOrEqual = 5
}
