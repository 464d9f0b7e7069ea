/*
 * The shadow is drawn only while violett's LayerVariableValue is 64; its black alpha is 1.6 minus
 * distance to target, clamped to 0.5–1, so 0.8 units gives 0.8.
 */
using UnityEngine;

public class BibliotekaCien:MonoBehaviour
{
	public Transform target;
	public Renderer render;
	public AdventureNPC violett;
	
	
	void LateUpdate () 
	{
		if(violett.LayerVariableValue != 64)
		{
			render.enabled = false;
		}
		else
		{
			render.enabled = true;
		}
		
		float dist = Vector3.Distance(target.transform.position, transform.position);
		dist = 1.6f - dist;
		dist = Mathf.Clamp(dist, 0.5f, 1f);
		render.material.color = new Color(0f, 0f, 0f, dist);
	}
}
