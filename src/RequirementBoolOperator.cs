/// <summary>
/// Two operators, And and Or, for combining boolean requirement checks.
/// </summary>
public enum RequirementBoolOperator
{
	And = 0,
	Or = 1
}
