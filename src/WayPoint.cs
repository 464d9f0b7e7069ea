/*
 * WPHolder marks a curve handle with a green gizmo sphere; WayPoint owns two such handles, draws
 * magenta lines to them in the editor, and passes execution on to its attached operation
 * components.
 */
using UnityEngine;

public class WPHolder:MonoBehaviour 
{
	public float radius = 0.03F;
	void OnDrawGizmos()
	{
		Color saveColor = Gizmos.color;
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(transform.position, radius);
		Gizmos.color = saveColor;
	}
}

[ExecuteInEditMode]
public class WayPoint:MonoBehaviour 
{
	public GameObject h1;
	public GameObject h2;
	public float speed = 1f;
	public WayPointOperations operations;
	public WayPointOperations[] operationsArray;
	const float GIZMO_RADIUS = 0.1f;
	
	void OnDrawGizmos()
	{
		Color saveColor = Gizmos.color;
		Gizmos.color = Color.magenta;
		Gizmos.DrawLine(transform.position, h1.transform.position);
		Gizmos.DrawLine(transform.position, h2.transform.position);
		Gizmos.color = saveColor;
	}
	
	
	/// <summary>
	/// Runs when the component is added or reset in the editor; parenting before setting
	/// localPosition puts the handles 0.1 units behind and ahead of the waypoint on its local z
	/// axis.
	/// </summary>
	public virtual void Reset()
	{
		h1 =  new GameObject("Holder1");
 		h1.transform.parent = transform;
 		h1.transform.localPosition = Vector3.back * GIZMO_RADIUS;
 		
    	h2 = new GameObject("Holder2");
 		h2.transform.parent = transform;
 		h2.transform.localPosition = Vector3.forward * GIZMO_RADIUS;
    	h1.AddComponent<WPHolder>();
    	h2.AddComponent<WPHolder>();
    	
	}

	public void ExecuteOperations()
	{
		if(operations != null)
		{
			operations.ExecuteOperations();
		}
		// The single operations component runs first, then every array entry in index order.
		for(int i = 0; i <= operationsArray.Length - 1; i++)
		{
			operationsArray[i].ExecuteOperations();
		}
		
	}
	
	public void ExecuteOperations(CurvePathMover mover)
	{
		if(operations != null)
		{
			operations.ExecuteOperations(mover);
		}
		for(int i = 0; i <= operationsArray.Length - 1; i++)
		{
			operationsArray[i].ExecuteOperations(mover);
		}
		
	}
}
