/*
 * Chain of waypoints joined by cubic Hermite segments. Segment index runs from waypoints[index] to
 * waypoints[index+1], with tangents taken from the h1 handle of the start waypoint and the h2
 * handle of the end waypoint, scaled by 7. OnDrawGizmos draws the curve in the editor and moves
 * the orientation markers onto it, creating any missing ones as children.
 */
using UnityEngine;
using System.Collections.Generic;
public class CurvePaths : MonoBehaviour {
    public List<WayPoint> waypoints;
    public CurveOrientation[] orientation;
    public bool newScript=true;
    public float gizmoSize = 0.2f;
    public Color lineColor = Color.red;
    public Vector3 PositionOnCurve(float proc,int index)
    {
        // With newScript off, the handles' local positions are used directly as tangents. The
        // default uses each handle's world offset from its waypoint.
        if (!newScript)
            return PointOnCurveHermite(waypoints[index].transform.position, waypoints[index + 1].transform.position, waypoints[index].h1.transform.localPosition * 7, -waypoints[index + 1].h2.transform.localPosition * 7, proc);
        else return PositionOnCurveForParent(proc,index);

    }
    public Vector3 PositionOnCurveForParent(float proc, int index)
    {
        Vector3 size1 = waypoints[index].h1.transform.position-waypoints[index].transform.position;
        Vector3 size2 = waypoints[index+1].h2.transform.position-waypoints[index+1].transform.position;
        // The end handle's offset is negated to point along travel; a handle 0.1 units behind the
        // end waypoint gives a tangent 0.7 units forward.
        return PointOnCurveHermite(waypoints[index].transform.position, waypoints[index + 1].transform.position, size1 * 7, -size2 * 7, proc);

    }
    static Vector3 PointOnCurveHermite(Vector3 p1, Vector3 p2, Vector3 t1, Vector3 t2, float t)
    {
        Vector3 result;
        // Hermite basis: t=0 yields p1 and t=1 yields p2, with t1 and t2 as the end tangents. At
        // t=0.5, h00=h01=0.5, h10=0.125 and h11=-0.125.
        float h00 = 2 * t * t * t - 3 * t * t + 1;
        float h01 = -2 * t * t * t + 3 * t * t;
        float h10 = t * t * t - 2 * t * t + t;
        float h11 = t * t * t - t * t;
        result.x = h00 * p1.x + h01 * p2.x + h10 * t1.x + h11 * t2.x;
        result.y = h00 * p1.y + h01 * p2.y + h10 * t1.y + h11 * t2.y;
        result.z = h00 * p1.z + h01 * p2.z + h10 * t1.z + h11 * t2.z;
        return result;
    }
    void OnDrawGizmos()
    {
        for (int i = 0; i < waypoints.Count - 1; i++)
        {
            Gizmos.color = lineColor;
            // Each segment is drawn as about 100 short lines.
            for (float j = 0; j < 1; j += 0.01f)
            {
                Vector3 deb = PositionOnCurve(j, i);
                Vector3 end = PositionOnCurve(j + 0.01f, i);
                Gizmos.DrawLine(deb, end);
            }
        }
        for(int i=0;i<orientation.Length;i++)
        {
            // A null slot gets a new child object carrying a marker, created during gizmo drawing.
            if(orientation[i]==null)
            {
                GameObject go=new GameObject("orientator "+i);
                go.transform.parent=transform;
                orientation[i]=go.AddComponent<CurveOrientation>();
            }
            // The marker's procent is split into segment (integer part) and place in it
            // (fraction); 2.3 puts the marker 0.3 into segment 2.
            orientation[i].transform.position=PositionOnCurve(orientation[i].procent-(int)orientation[i].procent,(int)orientation[i].procent);
        }
    }
}
