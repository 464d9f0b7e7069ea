/*
 * Base for waypoint actions: both ExecuteOperations overloads only raise the ExecuteOperation
 * event, the mover is ignored, and subclasses override them to add behaviour.
 */
using UnityEngine;

public class WayPointOperations:MonoBehaviour 
{
	
	public virtual void Start()
	{
		
	}
	
	public delegate void OnExecuteOperation();
	public event OnExecuteOperation ExecuteOperation;
	
	public virtual void Update()
	{
		
	}

	public virtual void ExecuteOperations()
	{
		if(ExecuteOperation != null) ExecuteOperation();
	}

	public virtual void ExecuteOperations(CurvePathMover mover)
	{
		if(ExecuteOperation != null) ExecuteOperation();
	}
}
