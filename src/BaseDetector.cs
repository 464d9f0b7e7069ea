/*
 * Fires a trigger zone when the player stands inside it facing, or steering the stick, along the
 * zone's own horizontal forward. OnTriggerStay runs the checks each physics step in this order:
 * facing angle, optional gamepad direction, requirements, hero control, then the subclass hook
 * OnDetected. A true result from OnDetected locks the zone until a collider enters or exits or the
 * component is re-enabled.
 */
using UnityEngine;
public enum DetectorMode
{
	PositionOnly,
	WalkDir,
	Both
}
public class BaseDetector : MonoBehaviour
{
	/// <summary>
	/// Cached once in Awake, so rotating the zone later does not change the direction it tests
	/// against.
	/// </summary>
	protected Vector3 forward2D;
	protected bool lockDetector;
	public bool showDebug;
	public RequirementsEvaluator evaluator;
	public DetectorMode mode;
	/// <summary>
	/// Threshold on the dot product of two unit vectors; 0.8 accepts directions within about 37
	/// degrees of forward2D.
	/// </summary>
	public float angleRange = 0.8f;
	public bool BlockNPCOnCutscene = true;
	private void Awake()
	{
		forward2D = base.transform.forward;
		forward2D.y = 0f;
		forward2D.Normalize();
		lockDetector = false;
		if (evaluator == null)
		{
			evaluator = GetComponent<RequirementsEvaluator>();
		}
	}
	protected virtual void OnTriggerEnter(Collider other)
	{
		lockDetector = false;
	}
	protected virtual void OnTriggerExit(Collider other)
	{
		lockDetector = false;
	}
	private void OnEnable()
	{
		lockDetector = false;
	}
	protected virtual void OnTriggerStay(Collider other)
	{
		if (lockDetector || !other.CompareTag("Player"))
		{
			return;
		}
		BaseAdventureItem itemByTag = AdventureScene.Instance.GetItemByTag(other.tag);
		Vector3 forward = itemByTag.transform.forward;
		forward.y = 0f;
		forward.Normalize();
		float direction = Vector3.Dot(forward2D, forward);
		// The mode test covers all three values, so this reduces to the hero's facing passing
		// angleRange.
		bool detected = direction > angleRange && (mode == DetectorMode.PositionOnly || mode == DetectorMode.Both || mode == DetectorMode.WalkDir);
		if (mode == DetectorMode.WalkDir && showDebug)
		{
			Debug.Log("Collider with: " + other.name + ", dir : " + direction, other);
		}
		string msg = string.Empty;
		bool fromGamePad = false;
		float x = Platform.InputManagerScript.movement.x;
		float y = Platform.InputManagerScript.movement.y;
		if (!InputManager.AllowGamePad)
		{
			x = 0f;
			y = 0f;
		}
		// With the stick moved, PositionOnly judges the stick instead of the facing, Both needs
		// facing and stick to pass, and WalkDir ignores the stick.
		if (!Mathf.Approximately(x, 0f) || !Mathf.Approximately(y, 0f))
		{
			if (mode != DetectorMode.WalkDir)
			{
				// Stick y maps to world z, so the stick is compared in world axes.
				Vector3 stickDir = new Vector3(x, 0f, y).normalized;
				direction = Vector3.Dot(stickDir, forward2D);
				bool facingPassed = detected;
				detected = direction > angleRange;
				if (mode == DetectorMode.Both)
				{
					detected = detected && facingPassed;
				}
				fromGamePad = detected;
				if (showDebug)
				{
					Debug.Log("Collider with: " + other.name + ", dir : " + direction + ", gamepad " + stickDir + ", forward " + forward2D + " , ok " + detected, other);
					msg = "Collider with: " + other.name + ", dir : " + direction + ", gamepad " + stickDir + ", forward " + forward2D;
				}
			}
		}
		else if (mode == DetectorMode.Both)
		{
			// With the stick idle, Both can never fire.
			detected = false;
		}
		if (detected && evaluator != null)
		{
			detected = evaluator.CheckRequirements();
		}
		if (detected && AdventureScene.Instance.CurrentHero.NPCController.allowGamePadCtrl && OnDetected(fromGamePad, direction))
		{
			Debug.LogWarning(msg);
			if (BlockNPCOnCutscene)
			{
				AdventureScene.Instance.CurrentHero.NPCController.AllowGamePadFromDetector = false;
			}
			// Reached only when OnDetected returns true; the base hook always returns false, so a
			// plain BaseDetector never locks.
			lockDetector = true;
		}
	}
	protected virtual bool OnDetected(bool fromGamePad, float direction)
	{
		return false;
	}
}
