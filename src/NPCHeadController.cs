/*
 * Turns chains of bones towards a target point on top of the animated pose. It runs in LateUpdate,
 * after animation, unless externalUpdate leaves HeadUpdate to a caller. Start records, for each
 * segment, the reference look and up directions in the space of the chain's parent, along with the
 * chain length and the original local rotations. Each update eases weight towards 1 or 0 and bends
 * every segment by a smoothed, limited angle shared across its bones. It then partly turns
 * nonAffectedJoints back to where they pointed before the bend.
 */
using UnityEngine;

public class NPCHeadController : BaseNPCLookController
{
	public Transform rootNode;

	public BendingSegment[] segments;

	public NonAffectedJoints[] nonAffectedJoints;

	public float weight;

	public bool overrideAnimation;

	public bool externalUpdate;

	public Transform TargetTransform;

	public Vector3 offset;

	public Vector3 headLookVector = Vector3.forward;

	public Vector3 headUpVector = Vector3.up;

	public Vector3 target = Vector3.zero;

	private void Start()
	{
		if (rootNode == null)
		{
			rootNode = base.transform;
		}
		foreach (BendingSegment bendingSegment in segments)
		{
			Quaternion rotation = bendingSegment.firstTransform.parent.rotation;
			Quaternion rotation2 = Quaternion.Inverse(rotation);
			bendingSegment.referenceLookDir = rotation2 * rootNode.rotation * headLookVector.normalized;
			bendingSegment.referenceUpDir = rotation2 * rootNode.rotation * headUpVector.normalized;
			bendingSegment.angleH = 0f;
			bendingSegment.angleV = 0f;
			bendingSegment.dirUp = bendingSegment.referenceUpDir;
			bendingSegment.chainLength = 1;
			Transform bone = bendingSegment.lastTransform;
			// Counts bones from lastTransform up to firstTransform, both included, and stops at
			// the hierarchy root if firstTransform is not an ancestor.
			while (bone != bendingSegment.firstTransform && bone != bone.root)
			{
				bendingSegment.chainLength++;
				bone = bone.parent;
			}
			bendingSegment.origRotations = new Quaternion[bendingSegment.chainLength];
			bone = bendingSegment.lastTransform;
			for (int j = bendingSegment.chainLength - 1; j >= 0; j--)
			{
				bendingSegment.origRotations[j] = bone.localRotation;
				bone = bone.parent;
			}
		}
	}

	private void LateUpdate()
	{
		if (!externalUpdate)
		{
			HeadUpdate();
		}
	}

	public void HeadUpdate()
	{
		if (TargetTransform != null)
		{
			target = TargetTransform.position + offset;
			// Weight eases in at rate 5 and snaps to 1 once it is within 0.1; losing the target
			// eases it out, and reaching 0 also resets target.
			if (weight < 1f)
			{
				weight = Mathf.Lerp(weight, 1f, Time.deltaTime * 5f);
				if (Mathf.Abs(weight - 1f) < 0.1f)
				{
					weight = 1f;
				}
			}
		}
		else if (weight > 0f)
		{
			weight = Mathf.Lerp(weight, 0f, Time.deltaTime * 5f);
			if (Mathf.Abs(weight) < 0.1f)
			{
				weight = 0f;
				target = Vector3.zero;
			}
		}
		if (Time.deltaTime == 0f)
		{
			return;
		}
		Vector3[] array = new Vector3[nonAffectedJoints.Length];
		// Stores each joint's offset to its first child before the segments move it, for the
		// restore step at the end.
		for (int i = 0; i < nonAffectedJoints.Length; i++)
		{
			foreach (Transform transform in nonAffectedJoints[i].joint)
			{
				array[i] = transform.position - nonAffectedJoints[i].joint.position;
				break;
			}
		}
		foreach (BendingSegment bendingSegment in segments)
		{
			Transform bone = bendingSegment.lastTransform;
			// When animation does not rewrite the bones each frame, restoring the stored rotations
			// stops the rotations applied below from adding up frame after frame.
			if (overrideAnimation)
			{
				for (int k = bendingSegment.chainLength - 1; k >= 0; k--)
				{
					bone.localRotation = bendingSegment.origRotations[k];
					bone = bone.parent;
				}
			}
			Quaternion rotation = bendingSegment.firstTransform.parent.rotation;
			Quaternion rotation2 = Quaternion.Inverse(rotation);
			Vector3 normalized = (target - bendingSegment.lastTransform.position).normalized;
			Vector3 lhs = rotation2 * normalized;
			// hAngle is the horizontal angle to the target around the up direction, and vAngle is the
			// vertical angle out of the horizontal plane.
			float hAngle = AngleAroundAxis(bendingSegment.referenceLookDir, lhs, bendingSegment.referenceUpDir);
			Vector3 vector = Vector3.Cross(bendingSegment.referenceUpDir, lhs);
			Vector3 from = lhs - Vector3.Project(lhs, bendingSegment.referenceUpDir);
			float vAngle = AngleAroundAxis(from, lhs, vector);
			float hAngleThr = Mathf.Max(0f, Mathf.Abs(hAngle) - bendingSegment.thresholdAngleDifference) * Mathf.Sign(hAngle);
			float vAngleThr = Mathf.Max(0f, Mathf.Abs(vAngle) - bendingSegment.thresholdAngleDifference) * Mathf.Sign(vAngle);
			// Past the threshold the bone follows bendingMultiplier of the angle but never lags
			// the target by more than maxAngleDifference: with threshold 0, multiplier 0.6 and
			// limit 30, an angle of 50 gives max(30, 20) = 30 and 100 gives max(60, 70) = 70,
			// before clamping to maxBendingAngle.
			hAngle = Mathf.Max(Mathf.Abs(hAngleThr) * Mathf.Abs(bendingSegment.bendingMultiplier), Mathf.Abs(hAngle) - bendingSegment.maxAngleDifference) * Mathf.Sign(hAngle) * Mathf.Sign(bendingSegment.bendingMultiplier);
			vAngle = Mathf.Max(Mathf.Abs(vAngleThr) * Mathf.Abs(bendingSegment.bendingMultiplier), Mathf.Abs(vAngle) - bendingSegment.maxAngleDifference) * Mathf.Sign(vAngle) * Mathf.Sign(bendingSegment.bendingMultiplier);
			hAngle = Mathf.Clamp(hAngle, 0f - bendingSegment.maxBendingAngle, bendingSegment.maxBendingAngle);
			vAngle = Mathf.Clamp(vAngle, 0f - bendingSegment.maxBendingAngle, bendingSegment.maxBendingAngle);
			Vector3 referenceRightDir = Vector3.Cross(bendingSegment.referenceUpDir, bendingSegment.referenceLookDir);
			bendingSegment.angleH = Mathf.Lerp(bendingSegment.angleH, hAngle, Time.deltaTime * bendingSegment.responsiveness);
			bendingSegment.angleV = Mathf.Lerp(bendingSegment.angleV, vAngle, Time.deltaTime * bendingSegment.responsiveness);
			lhs = Quaternion.AngleAxis(bendingSegment.angleH, bendingSegment.referenceUpDir) * Quaternion.AngleAxis(bendingSegment.angleV, referenceRightDir) * bendingSegment.referenceLookDir;
			Vector3 normalized2 = bendingSegment.referenceUpDir;
			Vector3.OrthoNormalize(ref lhs, ref normalized2);
			Vector3 normal = lhs;
			bendingSegment.dirUp = Vector3.Slerp(bendingSegment.dirUp, normalized2, Time.deltaTime * 5f);
			Vector3.OrthoNormalize(ref normal, ref bendingSegment.dirUp);
			// World-space rotation that takes the reference pose to the new look pose, expressed
			// through the parent's rotation.
			Quaternion quaternion = rotation * Quaternion.LookRotation(normal, bendingSegment.dirUp) * Quaternion.Inverse(rotation * Quaternion.LookRotation(bendingSegment.referenceLookDir, bendingSegment.referenceUpDir));
			Quaternion identity = Quaternion.identity;
			// Each bone from lastTransform upward gets weight/chainLength of the rotation; because
			// parents carry their children, the last bone ends up turned by about the full
			// weighted amount.
			Quaternion b = Quaternion.Slerp(identity, quaternion, weight / (float)bendingSegment.chainLength);
			bone = bendingSegment.lastTransform;
			for (int l = 0; l < bendingSegment.chainLength; l++)
			{
				bone.rotation = b * bone.rotation;
				bone = bone.parent;
			}
		}
		for (int m = 0; m < nonAffectedJoints.Length; m++)
		{
			Vector3 lhs2 = Vector3.zero;
			foreach (Transform transform3 in nonAffectedJoints[m].joint)
			{
				lhs2 = transform3.position - nonAffectedJoints[m].joint.position;
				break;
			}
			// An effect of 1 keeps the bent direction, while 0 turns the joint back to its
			// pre-bend direction towards its child.
			Vector3 to = Vector3.Slerp(array[m], lhs2, nonAffectedJoints[m].effect);
			nonAffectedJoints[m].joint.rotation = Quaternion.FromToRotation(lhs2, to) * nonAffectedJoints[m].joint.rotation;
		}
	}

	/// <summary>
	/// Signed angle from dirA to dirB after both are projected onto the plane normal to axis; the
	/// sign follows the cross product, so forward to right around up gives +90.
	/// </summary>
	public static float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis)
	{
		dirA -= Vector3.Project(dirA, axis);
		dirB -= Vector3.Project(dirB, axis);
		float num = Vector3.Angle(dirA, dirB);
		return num * ((!(Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0f)) ? 1 : (-1));
	}

	public override void SetTarget(Transform tr, bool now = false)
	{
		TargetTransform = tr;
	}

	public override Transform Target
	{
		get
		{
			return TargetTransform;
		}
	}
}
