/*
 * Stores wall outlines as polygons in local space, and on Awake makes world-space copies in
 * worldPolygons. It then registers each child collider on the wall layer with WallManager, so a
 * raycast hit can be traced back to this container. Points are fully transformed (position,
 * rotation and scale), while normals and tangents are normalized first and only rotated.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One outline: consecutive points form its segments, and isClosed adds a segment from the last
/// point back to the first.
/// </summary>
[System.Serializable]
public class Polygon
{
	public bool isClosed = true;

	public ClockDir clockDirection;

	public int index;

	public List<Vector3> points;

	public List<Vector3> walls;

	public List<Vector3> normals;

	public List<Vector3> tangents;
}

public class WallContainer : MonoBehaviour
{
	public WallAxis wallAxis = WallAxis.Y;

	public float radius = -1f;

	public float wallHeight = 1f;

	public float enlargeSize = 1f;

	public float normalWidth = 0.5f;

	public Color normalPoint = Color.cyan;

	public Color selectedPoint = Color.blue;

	public Color normalLine = Color.magenta;

	public Color selectedLine = Color.red;

	public List<Vector3> points;

	public List<Polygon> polygons;

	/// <summary>
	/// Rebuilt from polygons in Awake only, so later moves of the object do not update these world
	/// copies.
	/// </summary>
	public List<Polygon> worldPolygons;

	public bool showMesh;

	public bool showWalls;

	public bool showPolys;

	public int selected;

	public Vector3 labelDisplacement;

	public Vector3 renderDisplacement;

	protected Transform tr;

	private void Awake()
	{
		tr = base.transform;
		InitContainer();
	}

	private void InitContainer()
	{
		worldPolygons = new List<Polygon>();
		for (int i = 0; i < polygons.Count; i++)
		{
			Polygon polygon = new Polygon();
			polygon.clockDirection = polygons[i].clockDirection;
			polygon.index = polygons[i].index;
			polygon.isClosed = polygons[i].isClosed;
			ClonePointsInWorldSpace(polygons[i].points, out polygon.points);
			ClonePointsInWorldSpace(polygons[i].walls, out polygon.walls);
			CloneDirectionsInWorldSpace(polygons[i].normals, out polygon.normals);
			CloneDirectionsInWorldSpace(polygons[i].tangents, out polygon.tangents);
			worldPolygons.Add(polygon);
		}
		// GetComponentsInChildren also returns this GameObject's own colliders; only those on
		// GlobalLayers.Wall are mapped to this container.
		Collider[] componentsInChildren = GetComponentsInChildren<Collider>();
		for (int j = 0; j < componentsInChildren.Length; j++)
		{
			if (componentsInChildren[j].gameObject.layer == GlobalLayers.Wall)
			{
				WallManager.Instance.AddWallContainer(componentsInChildren[j], this);
			}
		}
	}

	/// <summary>
	/// A null list stays null rather than becoming empty, so consumers of worldPolygons must check
	/// for it.
	/// </summary>
	private void CloneDirectionsInWorldSpace(List<Vector3> directions, out List<Vector3> worldDirections)
	{
		if (directions == null)
		{
			worldDirections = null;
			return;
		}
		worldDirections = new List<Vector3>();
		for (int i = 0; i < directions.Count; i++)
		{
			worldDirections.Add(tr.TransformDirection(directions[i].normalized));
		}
	}

	private void ClonePointsInWorldSpace(List<Vector3> points, out List<Vector3> worldPoints)
	{
		if (points == null)
		{
			worldPoints = null;
			return;
		}
		worldPoints = new List<Vector3>();
		for (int i = 0; i < points.Count; i++)
		{
			worldPoints.Add(tr.TransformPoint(points[i]));
		}
	}
}
