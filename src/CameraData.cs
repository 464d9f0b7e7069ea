/*
 * Serializable inspector data that pairs a camera with per-layer masks and distances, which are
 * unlimited by default.
 */
using System;
using UnityEngine;


[Serializable]
public class LayerData
{
	public LayerMask layerMask;
	public float distance = Mathf.Infinity;
}

[Serializable]
public class CameraData
{
	public Camera camera;
	public LayerData[] layerData;
}
