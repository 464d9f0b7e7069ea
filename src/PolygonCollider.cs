/*
 * Holds an array of Transforms used as the points of a polygon.
 */
using UnityEngine;

public class PolygonCollider : MonoBehaviour
{
    public Transform[] points;
}
