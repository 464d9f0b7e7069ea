/*
 * Draws a coloured sphere or cube gizmo at the object's position in the editor. size is the
 * sphere's radius or the cube's edge length.
 */
using UnityEngine;

public class GizmoNode : MonoBehaviour
{
	public enum symb
	{
		Sphere = 0,
		Cube = 1,
	}

	public symb symbol = symb.Sphere;
	public Color color = Color.red;
	public float size = 1.0f;

	void OnDrawGizmos()
	{
		Gizmos.color = color;

		switch (symbol)
		{
		case symb.Cube:
			Gizmos.DrawCube(transform.position, new Vector3(size, size, size));
			break;

		case symb.Sphere:
			Gizmos.DrawSphere(transform.position, size);
			break;
		}
	}
}
