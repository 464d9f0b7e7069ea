/*
 * Defines two pivot choices and a component storing the chosen pivot and a transparency sort mode;
 * its lifecycle methods do nothing.
 */
using UnityEngine;

public enum RenderPivotType
{
	BottomCenter,
	Center
}

public class RenderPivot : MonoBehaviour 
{
	public RenderPivotType		pivotType		= RenderPivotType.BottomCenter; 
	public TransparencySortMode sortMode;

	
	// Use this for initialization
	void Start () {
	
	}
	
	void Awake()
	{
	}
	
	
}
