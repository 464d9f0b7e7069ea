/*
 * Base fly path node holding a local up vector; Execute does nothing unless overridden.
 */
using UnityEngine;

public class CzajnikBasicNode : MonoBehaviour {
	public Vector3 Up; // Vertical 'Up' in this node

	/// <summary>
	/// Executes the node's task.
	/// </summary>
	/// <param name="fly">Object that calls functions</param>
	public virtual void Execute(CzajnikMucha fly)
	{
	}
}
