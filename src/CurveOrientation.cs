/*
 * Marker whose procent is a position on a curve: the whole part is the segment index, the fraction
 * is the place within that segment.
 */
using UnityEngine;
[ExecuteInEditMode]
public class CurveOrientation : MonoBehaviour {
    public float procent;
}
