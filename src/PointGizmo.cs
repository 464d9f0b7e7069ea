/*
 * Marker component storing a gizmo colour and size, default yellow and 0.1.
 */
using UnityEngine;

public class PointGizmo : MonoBehaviour {
	
	public Color color = Color.yellow;
	
	public float size = 0.1f;
}
