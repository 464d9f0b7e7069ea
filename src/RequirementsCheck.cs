/// <summary>
/// Combines requirements with logical AND and stops at the first one that fails. A null array, or
/// no requirements at all, evaluates to true.
/// </summary>
public class RequirementsCheck : IRequirement
{
    public RequirementsCheck(params IRequirement[] requirements)
    {
        this.requirements = requirements;
    }

    public bool Evaluate()
    {
        if (requirements == null) {
            return true;
        }

        for (int i = 0; i < requirements.Length; i++) {
            if (!requirements[i].Evaluate()) {
                return false;
            }
        }
        return true;
    }

    protected IRequirement[] requirements;
}
