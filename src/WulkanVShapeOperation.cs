/*
 * Routes the ball by the value stored under item's id: 20 runs leftOperation, 21 runs
 * rightOperation, and any other value adds nothing after the base operations.
 */
using UnityEngine;

public class WulkanVShapeOperation : WayPointOperations
{
    public WayPointOperations leftOperation;
    public WayPointOperations rightOperation;
    public WulkanRynna rynna;
    public AdventureItem item;
    public override void ExecuteOperations(CurvePathMover mover)
    {
        base.ExecuteOperations(mover);
        int variable = AdventureManager.Instance.GetVariable(item.ItemId);
        if (variable == AdventureItemState.Left)
        {
            leftOperation.ExecuteOperations(mover);
            return;
        }
        if (variable == AdventureItemState.Right)
        {
            rightOperation.ExecuteOperations(mover);
            return;
        }
    }
}
