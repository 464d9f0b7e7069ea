/*
 * Adventure item that draws an editor sphere of radius distance and exposes its saved state value
 * as an int.
 */
using UnityEngine;

public class WulkanTarget : AdventureItem
{
	public float distance;

	public Color color = Color.red;

	private void OnDrawGizmos()
	{
		Gizmos.color = this.color;
		Gizmos.DrawSphere(base.transform.position, this.distance);
	}

	public int AdventureVarible
	{
		get
		{
			return base.Data.State.value;
		}
		set
		{
			base.Data.State.value = value;
		}
	}
}
