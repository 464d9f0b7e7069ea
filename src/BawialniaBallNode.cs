/*
 * In the editor, draws a sphere gizmo of the given size and color at this object's position. It
 * does nothing at runtime.
 */
using UnityEngine;

public class BawialniaBallNode : MonoBehaviour
{
    public float size;
    public Color color = Color.red;

    private void OnDrawGizmos()
    {
        Gizmos.color = color;
        Gizmos.DrawSphere(transform.position, size);
    }
}
