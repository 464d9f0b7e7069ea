/*
 * Marks one point of a spider path and draws the whole path plus its facing ray when selected.
 */
using UnityEngine;

public class PajakNode : MonoBehaviour
{

	[HideInInspector]
	public PajakPath path;
	/// <summary>
	/// Set by PajakPath.AddNode and RecalculateNodes, and kept equal to the node's place in the
	/// list by RecalculateNodes.
	/// </summary>
	[HideInInspector]
	public int idx;
	[HideInInspector]
	public GasienicaNPC.AttackType attackType;
	public Vector3 targetRotation;

	void OnDrawGizmosSelected()
	{
		path.OnDrawGizmosSelected();
		Gizmos.color = Color.white;
		// The white ray is 0.25 units long and points along targetRotation applied to forward.
		Gizmos.DrawRay(transform.position, Quaternion.Euler(targetRotation) * Vector3.forward * 0.25f);
	}
}
