/*
 * Component with no fields and an Awake that does nothing.
 */
using UnityEngine;

public class ResolutionOverride : MonoBehaviour 
{
	void Awake()
	{
	}

}
