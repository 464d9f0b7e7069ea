/*
 * Tests a list of conditions on adventure variables and joins them into one bool. Each
 * RequirementOperation names a variable, a comparison and a value. Start resolves every variable
 * once through AdventureManager. CheckRequirements then compares each current value and folds the
 * results left to right using the bools operators. Unresolved conditions pass, so an evaluator
 * checked before Start treats all of its conditions as met.
 */
using System;
using UnityEngine;

[Serializable]
public class RequirementOperation
{
    public string itemName;
    public RequirementRationalOperator operation;
    public int val;
    public AdventureVariable var;

    [NonSerialized]
    public int editorIndex;

    /// <summary>
    /// -1 means no id; Init fills it from the variable found by name.
    /// </summary>
    public int itemID = -1;

    public void Init(AdventureManager adventureManager, RequirementsEvaluator evalScript)
    {
        // The name lookup wins; the id is used only when the name is empty or not found.
        if (!string.IsNullOrEmpty(itemName))
        {
            var = adventureManager.GetAdventureVariable(itemName);
            if (var != null)
            {
                itemID = var.id;
            }
        }

        if (var == null && itemID >= 0)
        {
            var = adventureManager.GetAdventureVariable(itemID);
        }

        if (var == null)
        {
            Debug.LogWarning(string.Format("No variable found for name \"{0}\", id {1}, object {2}", itemName, itemID, evalScript.name), evalScript);
        }
    }
}

public class RequirementsEvaluator : MonoBehaviour
{
    public RequirementOperation[] operations;
    public RequirementBoolOperator[] bools;

    protected AdventureManager adventureManager;

    void Start()
    {
        adventureManager = AdventureManager.Instance;
        for (int i = 0; i < operations.Length; i++)
        {
            operations[i].Init(adventureManager, this);
        }
    }

    protected bool Eval(RequirementOperation op)
    {
        // A null operation or an unresolved variable counts as met; an operator outside the six
        // comparisons counts as failed.
        if (op == null || op.var == null)
            return true;

        int value = op.var.value;
        switch (op.operation)
        {
            case RequirementRationalOperator.Equal:
                return value == op.val;
            case RequirementRationalOperator.NotEqual:
                return value != op.val;
            case RequirementRationalOperator.Greater:
                return value > op.val;
            case RequirementRationalOperator.GreaterOrEqual:
                return value >= op.val;
            case RequirementRationalOperator.Less:
                return value < op.val;
            case RequirementRationalOperator.LessOrEqual:
                return value <= op.val;
            default:
                return false;
        }
    }

    bool OpEval(bool b1, bool b2, RequirementBoolOperator op)
    {
        switch (op)
        {
            case RequirementBoolOperator.And:
                return b1 && b2;
            case RequirementBoolOperator.Or:
                return b1 || b2;
            default:
                return false;
        }
    }

    /// <summary>
    /// Evaluated left to right with no precedence: operations A, B, C with bools [Or, And] give (A
    /// || B) &amp;&amp; C. bools[i - 1] joins operation i to the result so far, so bools needs at
    /// least one entry fewer than operations. An empty list passes.
    /// </summary>
    public bool CheckRequirements()
    {
        if (operations.Length == 0)
            return true;

        bool result = Eval(operations[0]);
        for (int i = 1; i < operations.Length; i++)
        {
            bool next = Eval(operations[i]);
            result = OpEval(result, next, bools[i - 1]);
        }
        return result;
    }

    void Update()
    {
        // Pressing 7 logs this evaluator's name and its current result.
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            Debug.Log(string.Format("REQ: {0}, val {1}", name, CheckRequirements()), this);
        }
    }
}
