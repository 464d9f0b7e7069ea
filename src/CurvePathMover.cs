/*
 * Moves this object along a CurvePaths segment by segment at the waypoints' speeds. procent is the
 * fraction of the way from waypoints[index] to waypoints[index+1]. On each arrival it runs that
 * waypoint's operations, and at the last waypoint it switches to the next path queued in
 * curvePaths. Operation classes add to that queue. With curvePath null, the next MakeMove starts
 * the first queued path. manualUpdate lets another script call MakeMove instead of Update.
 */
using UnityEngine;
using System.Collections.Generic;
public class CurvePathMover : MonoBehaviour 
{
    public delegate void ReachedEventHandler();
    public event ReachedEventHandler Reached;
	public List<CurvePaths> curvePaths;
    public CurvePaths curvePath;
    public float procent;
    public int index;
    public CurveLook looker;
    public WayPoint GetCurentWaypoint
    {
        get
        {
            return curvePath.waypoints[index];
        }
    }
	public bool manualUpdate;
	public float speedMult = 1;
	private bool startOperationsDone;
    void Update()
    {
        if (!manualUpdate)
            MakeMove();
    }
    public void MakeMove()
    {
        if (curvePath != null)
        {
			// Speed blends linearly from the segment's start waypoint to its end waypoint.
			float speed=Mathf.Lerp(curvePath.waypoints[index].speed, curvePath.waypoints [index + 1].speed, procent);

			// Dividing by the length of the next 0.01 of curve makes the step independent of
			// segment length. World speed comes out near 100 × speed × speedMult units per second.
			float pathDist=Vector3.Distance (curvePath.PositionOnCurve (procent, index), curvePath.PositionOnCurve (procent + 0.01f, index));
            if (looker != null)
                looker.MakeLookAtVector(this);
            if (index == 0 & procent == 0 & !startOperationsDone)
            {
                // Both overloads run, so an operation may override the plain one, the one taking
                // the mover, or both.
                curvePath.waypoints[0].ExecuteOperations();
                curvePath.waypoints[0].ExecuteOperations(this);
            }

            startOperationsDone = false;
			procent += speed * speedMult / pathDist * Time.deltaTime;
            if (procent < 1)
            {
				transform.position = curvePath.PositionOnCurve (procent, index);
            }
            else
            {
                // On overshoot the object snaps to the next waypoint and the leftover fraction is
                // dropped.
                procent = 0;
                index++;
                transform.position = curvePath.waypoints[index].transform.position;
                curvePath.waypoints[index].ExecuteOperations();

                curvePath.waypoints[index].ExecuteOperations(this);
                // At the last waypoint the next queued path becomes current and its first
                // waypoint's operations run at once; if none is queued, curvePath becomes null.
                if (index == curvePath.waypoints.Count - 1)
                {
                    if (curvePaths.Count > 0)
                    {
                        curvePath = curvePaths[0];
                        curvePath.waypoints[0].ExecuteOperations();
                        curvePath.waypoints[0].ExecuteOperations(this);
                        curvePaths.RemoveAt(0);
                        startOperationsDone = true;
                    }
                    else
                    {
                        curvePath = null;
                    }                  
                    index = 0;
                }
               // Reached fires on every waypoint arrival, not only at the end of a path.
               if (Reached != null)
                    Reached();
            }
        }
        else
        {
            // While idle, takes the first queued path and starts it from its beginning.
            if (curvePaths.Count > 0)
            {
                procent = 0;
                index = 0;
                curvePath = curvePaths[0];
                curvePaths.RemoveAt(0);
            }
        }
    }

}
