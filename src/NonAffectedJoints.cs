/*
 * A joint whose aim towards its first child is partly restored after the bones bend.
 */
using System;
using UnityEngine;

[Serializable]
public class NonAffectedJoints
{
	public Transform joint;

	public float effect;
}
