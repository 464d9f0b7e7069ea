/*
 * The first tap while krata is enabled clears exit.forceNoNo, then unsubscribes so this happens
 * only once.
 */
using UnityEngine;

public class WieliczkaGate : MonoBehaviour 
{
	public BroadcastCollider coll;
	public MeshCollider krata;
	public AdventureItem exit;
	
	
	// Use this for initialization
	void Start ()
	{
		coll.InputBegan += OnInputBegun;
	}
	
	void OnInputBegun()
	{
		if(krata.enabled)
		{
			exit.forceNoNo = false;
			coll.InputBegan -= OnInputBegun;
		}
	}
}
