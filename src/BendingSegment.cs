/*
 * Settings for one bone chain that bends towards a look target; the internal fields are working
 * state that NPCHeadController fills in Start and updates every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class BendingSegment
{
	public Transform firstTransform;

	public Transform lastTransform;

	public float bendingMultiplier = 0.6f;

	public float thresholdAngleDifference;

	public float maxAngleDifference = 30f;

	public float maxBendingAngle = 80f;

	public float responsiveness = 5f;

	internal float angleH;

	internal float angleV;

	internal Vector3 dirUp;

	internal Vector3 referenceLookDir;

	internal Vector3 referenceUpDir;

	internal int chainLength;

	internal Quaternion[] origRotations;
}
