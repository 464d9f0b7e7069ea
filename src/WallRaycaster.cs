/*
 * Finds where a character should walk when its move direction meets a wall. It casts a ray on the
 * wall layer, finds the hit polygon segment from the triangle index, and, unless the direction is
 * nearly perpendicular to the segment, follows the outline in the direction of travel. Points are
 * added to path until wallRayDistanceLimit is used up, and walkPosition is the last path point.
 * The last* fields keep the latest cast's results, and Update repeats the cast along forward while
 * WantUpdate is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class WallRaycaster : MonoBehaviour
{
	protected Transform tr;

	public Vector3 lastHit;

	public GameObject HitPointGO;

	/// <summary>
	/// Same value as the mask passed to Physics.Raycast: only bit 31 is set, so only layer 31 is
	/// hit.
	/// </summary>
	public const int wallLayerMask = int.MinValue;

	public bool WantUpdate;

	public WallContainer lastWallContainer;

	public float lastDot;

	public Vector3 lastNormal;

	public Vector3 lastHitPoint;

	public float rayDistance = 1f;

	public float wallRayDistanceLimit = 1f;

	public int lastTriangleIndex = -1;

	public int lastPoint = -1;

	public int lastPolygon = -1;

	public List<Vector3> path = new List<Vector3>();

	private void Awake()
	{
		tr = base.transform;
	}

	/// <summary>
	/// Returns true when a registered wall is hit and a slide or early exit picked a point. Returns
	/// false when nothing is hit, when the collider has no container, or when the hit lies beyond
	/// wallRayDistanceLimit.
	/// </summary>
	public bool Raycast(out Vector3 walkPosition, Vector3 padDir)
	{
		bool slid = false;
		walkPosition = Vector3.zero;
		RaycastHit hitInfo;
		if (Physics.Raycast(tr.position, padDir, out hitInfo, rayDistance, 1 << GlobalLayers.Wall))
		{
			WallContainer wallContainer = WallManager.Instance.GetWallContainer(hitInfo.collider);
			lastWallContainer = wallContainer;
			if (wallContainer == null)
			{
				return false;
			}
			lastHit = hitInfo.point;
			Debug.DrawLine(tr.position, lastHit, Color.blue);
			int point;
			// The triangle index gives the polygon and the segment's start point; the segment runs
			// to the next point, wrapping to point 0 on closed outlines.
			int hitPolygon = GetHitPolygon(wallContainer, hitInfo.triangleIndex, out point);
			lastTriangleIndex = hitInfo.triangleIndex;
			lastPolygon = hitPolygon;
			lastPoint = point;
			Polygon polygon = wallContainer.worldPolygons[hitPolygon];
			path.Clear();
			Vector3 a = polygon.points[point];
			Vector3 b = Vector3.zero;
			if (point >= polygon.points.Count - 1)
			{
				if (polygon.isClosed)
				{
					b = polygon.points[0];
				}
				else
				{
					path.Clear();
					path.Add(lastHitPoint);
					walkPosition = lastHitPoint;
					return true;
				}
			}
			else
			{
				b = polygon.points[point + 1];
			}
			Vector3 segmentDir = (b - a).normalized;
			lastNormal = segmentDir;
			// The sign of the dot product between the segment direction and padDir picks the slide
			// direction (slideDir = +1 forward along the points, -1 backward). A magnitude below 0.1
			// means nearly head-on, so the character just walks to the closest point on the
			// segment.
			float dot = Vector3.Dot(segmentDir, padDir);
			lastDot = dot;
			int slideDir = ((dot > 0f) ? 1 : (-1));
			path.Add(tr.position);
			Vector3 position = tr.position;
			lastHitPoint = GetClosestPointOnLineSegment(a, b, hitInfo.point);
			if (Mathf.Abs(dot) < 0.1f)
			{
				path.Clear();
				path.Add(lastHitPoint);
				walkPosition = lastHitPoint;
				return true;
			}
			// The slide budget is the limit minus the distance to the hit; a limit of 1 with a hit
			// 0.3 away leaves 0.7 to spend along the wall.
			float distance = Vector3.Distance(tr.position, hitInfo.point);
			float budget = wallRayDistanceLimit - distance;
			Vector3 from = lastHitPoint;
			Vector3 to = Vector3.zero;
			int corner = point;
			// corner is the first corner reached: the segment's end point when sliding forward, or
			// its start point when sliding back; -1 marks running off the end of an open outline.
			if (dot > 0f)
			{
				corner = (point + 1) % polygon.points.Count;
				if (corner == 0 && !lastWallContainer.polygons[lastPolygon].isClosed)
				{
					corner = -1;
				}
			}
			else if (corner == 0 && !lastWallContainer.polygons[lastPolygon].isClosed)
			{
				corner = -1;
			}
			if (budget > 0f)
			{
				if (corner == -1)
				{
					// Off the open end, the target is the end point pushed half of rayDistance
					// further, away from the hit.
					walkPosition = polygon.points[point] + (polygon.points[point] - lastHitPoint).normalized * rayDistance * 0.5f;
					return true;
				}
				slid = true;
				path.Add(from);
				to = polygon.points[corner];
				distance = Vector3.Distance(from, to);
				// If the budget runs out before the corner, the point is interpolated; 0.7 left
				// with a corner 1.4 away stops halfway.
				if (distance >= budget)
				{
					Vector3 end = Vector3.Lerp(lastHitPoint, to, budget / distance);
					// A dot below 0.1 means that, seen from the character, the new point lies
					// sideways or behind relative to the hit, so the slide stops at the last
					// accepted point.
					if (Vector3.Dot((tr.position - end).normalized, (tr.position - lastHitPoint).normalized) < 0.1f)
					{
						walkPosition = path[path.Count - 1];
						return true;
					}
					path.Add(end);
				}
				else
				{
					if (Vector3.Dot((tr.position - to).normalized, (tr.position - lastHitPoint).normalized) < 0.1f)
					{
						walkPosition = path[path.Count - 1];
						return true;
					}
					path.Add(to);
					from = to;
				}
				budget -= distance;
			}
			else
			{
				// When the hit is farther than the limit, the character walks only limit divided
				// by distance of the way toward it.
				path.Add(Vector3.Lerp(tr.position, hitInfo.point, wallRayDistanceLimit / distance));
			}
			// Moves corner to corner in direction slideDir until the budget is spent; at an open end
			// the last point is pushed half of rayDistance outward.
			while (budget > 0f)
			{
				int nextIndex = GetNextIndex(corner + slideDir, polygon.points.Count);
				if (nextIndex == -1)
				{
					int nextIndex2 = GetNextIndex(corner - slideDir, polygon.points.Count);
					path[path.Count - 1] += (path[path.Count - 1] - polygon.points[nextIndex2]).normalized * rayDistance * 0.5f;
					break;
				}
				to = polygon.points[nextIndex];
				distance = Vector3.Distance(from, to);
				if (distance > budget)
				{
					Vector3 end2 = Vector3.Lerp(from, to, budget / distance);
					if (Vector3.Dot((tr.position - end2).normalized, (tr.position - lastHitPoint).normalized) < 0.1f)
					{
						walkPosition = path[path.Count - 1];
						return true;
					}
					path.Add(end2);
				}
				else
				{
					if (Vector3.Dot((tr.position - to).normalized, (tr.position - lastHitPoint).normalized) < 0.1f)
					{
						walkPosition = path[path.Count - 1];
						return true;
					}
					path.Add(to);
					from = to;
					corner = nextIndex;
				}
				budget -= distance;
			}
		}
		else
		{
			lastPoint = -1;
		}
		if (path.Count > 0)
		{
			walkPosition = path[path.Count - 1];
		}
		return slid;
	}

	/// <summary>
	/// Projects P onto AB and clamps t to 0..1; with A=(0,0,0), B=(2,0,0) and P=(1,1,0), t is 0.5
	/// and the result is (1,0,0).
	/// </summary>
	public static Vector3 GetClosestPointOnLineSegment(Vector3 A, Vector3 B, Vector3 P)
	{
		Vector3 ap = P - A;
		Vector3 ab = B - A;
		float sqrMagnitude = ab.sqrMagnitude;
		float num = Vector3.Dot(ap, ab);
		float t = num / sqrMagnitude;
		if (t < 0f)
		{
			return A;
		}
		if (t > 1f)
		{
			return B;
		}
		return A + ab * t;
	}

	/// <summary>
	/// Wraps index into 0..count-1 for closed outlines and returns -1 for open ones.
	/// </summary>
	private int GetNextIndex(int index, int count)
	{
		if (index < 0)
		{
			if (!lastWallContainer.polygons[lastPolygon].isClosed)
			{
				index = -1;
			}
			else
			{
				index = count - 1;
			}
		}
		else if (index >= count)
		{
			if (!lastWallContainer.polygons[lastPolygon].isClosed)
			{
				index = -1;
			}
			else
			{
				index = 0;
			}
		}
		return index;
	}

	/// <summary>
	/// Treats each group of four triangles as one segment, then subtracts each polygon's point
	/// count until the number fits; from the first open polygon on, the count subtracted is one
	/// less. With two closed 5-point polygons, triIndex 26 gives 6, which passes the first polygon
	/// and leaves point 1 in polygon 1.
	/// </summary>
	private int GetHitPolygon(WallContainer wallContainer, int triIndex, out int point)
	{
		point = Mathf.FloorToInt(triIndex / 4);
		int num = 0;
		int result = 0;
		for (int i = 0; i < wallContainer.polygons.Count; i++)
		{
			if (!wallContainer.polygons[i].isClosed)
			{
				num = 1;
			}
			if (point + num >= wallContainer.polygons[i].points.Count)
			{
				point -= wallContainer.polygons[i].points.Count;
				point += num;
			}
			else
			{
				result = i;
				break;
			}
		}
		return result;
	}

	public void Raycast()
	{
		Vector3 walkPosition = Vector3.zero;
		Raycast(out walkPosition, base.transform.forward);
	}

	private void Update()
	{
		if (Application.isPlaying && WantUpdate)
		{
			Raycast();
		}
	}
}
