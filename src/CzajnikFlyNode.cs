/*
 * On Start a fly node falls back to its own transform and gathers every CzajnikWalkNode beneath
 * it.
 */
using UnityEngine;

public class CzajnikFlyNode : CzajnikBasicNode
{
	public Transform Node;
    public CzajnikWalkNode[] Childs;

	private void Start()
	{
		if (Node == null)
			Node = transform; // Use own transform if isn't binded

        Childs = Node.GetComponentsInChildren<CzajnikWalkNode>();
	}
}
