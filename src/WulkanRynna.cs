/*
 * Holds only a Left or Right placement value for each object.
 */
using UnityEngine;

public class WulkanRynna : MonoBehaviour
{
	public enum placement
	{
		Left,
		Right
	}

	public WulkanRynna.placement placed;
}
