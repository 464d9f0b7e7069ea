/*
 * Plays weighted random idle animations over a looping base idle, grouped into named
 * NPCIdleSettings schemes. Awake prepares the clips and normalizes the weights, and Start can
 * launch the scheme chosen in the inspector. SetIdleSettings switches schemes by stopping the
 * current loop and starting StartIdleCoroutine. The coroutines coordinate through _idleState:
 * StartIdleCoroutine waits for NoIdle, StopNPCIdle sets NoIdle after fading back to the base idle,
 * and TransitionToNoIdle asks a running loop to stop once its current animation ends.
 */
using System.Collections;
using UnityEngine;

public class NPCIdleController : MonoBehaviour, IIdleBehaviour
{
	public NPCIdleSettings[] _idleSettings;

	public int currentIdle;

	private NPCIdleState _idleState;

	public Animation anim;

	private string startSchameName;

	public bool autoStart = true;

	public static bool DebugNPCIdleController = false;

	public NPCIdleSettings[] idleSettings
	{
		get
		{
			return _idleSettings;
		}
	}

	public NPCIdleSettings CurrentIdleSettings
	{
		get
		{
			if (currentIdle >= 0 && currentIdle < _idleSettings.Length)
			{
				return _idleSettings[currentIdle];
			}
			return null;
		}
	}

	public NPCIdleState idleState
	{
		get
		{
			return _idleState;
		}
	}

	private void Awake()
	{
		if (anim == null)
		{
			anim = GetComponent<Animation>();
			if (anim == null)
			{
				Debug.LogWarning(string.Format("No animation component for NPCIdleBehaviour {0}", base.gameObject.name), base.gameObject);
			}
		}
		if (IsAvailable)
		{
			if (currentIdle < 0 || currentIdle > _idleSettings.Length - 1)
			{
				currentIdle = 0;
			}
			_idleState = NPCIdleState.NoIdle;
		}
		else
		{
			_idleState = NPCIdleState.Disabled;
		}
		// The inspector index is turned into a scheme name and currentIdle is set to -1, so Start
		// selects the scheme by name through SetIdleSettings.
		if (IsAvailable)
		{
			InitIdleAnimations();
			startSchameName = null;
			if (currentIdle >= 0 && currentIdle < idleSettings.Length)
			{
				startSchameName = idleSettings[currentIdle].name;
				currentIdle = -1;
			}
		}
	}

	private void Start()
	{
		if (autoStart && IsAvailable)
		{
			StartIdle(startSchameName);
		}
	}

	public bool IsAvailable
	{
		get
		{
			// Without an Animation component or any scheme, the controller stays Disabled and
			// never starts.
			return anim != null && _idleSettings.Length > 0;
		}
	}

	protected void InitIdleAnimations()
	{
		for (int i = 0; i < _idleSettings.Length; i++)
		{
			NormalizeIdle(i);
			AnimationState animationState = anim[_idleSettings[i].baseIdle];
			if (animationState != null)
			{
				// The base idle sits on layer -1 and loops, beneath the idle animations blended
				// over it.
				animationState.layer = -1;
				animationState.wrapMode = WrapMode.Loop;
			}
		}
	}

	/// <summary>
	/// Turns weights into fractions and running totals: weights 1 and 3 give normalized values 0.25
	/// and 0.75 with totals 0.25 and 1. A zero sum is divided by 1, so every value stays zero.
	/// </summary>
	protected void NormalizeIdle(int idleIdx)
	{
		float weightSum = 0f;
		for (int i = 0; i < _idleSettings[idleIdx].idleAnimations.Length; i++)
		{
			weightSum += _idleSettings[idleIdx].idleAnimations[i].weight;
			AnimationState animationState = anim[_idleSettings[idleIdx].idleAnimations[i].animationName];
			if (animationState != null)
			{
				animationState.wrapMode = _idleSettings[idleIdx].idleAnimations[i].wrapMode;
				animationState.layer = _idleSettings[idleIdx].idleAnimations[i].layer;
			}
		}
		if (Mathf.Approximately(weightSum, 0f))
		{
			weightSum = 1f;
		}
		float runningTotal = 0f;
		for (int j = 0; j < _idleSettings[idleIdx].idleAnimations.Length; j++)
		{
			_idleSettings[idleIdx].idleAnimations[j].NormalizedWeight = _idleSettings[idleIdx].idleAnimations[j].weight / weightSum;
			runningTotal += _idleSettings[idleIdx].idleAnimations[j].NormalizedWeight;
			_idleSettings[idleIdx].idleAnimations[j].TotalWeight = runningTotal;
		}
	}

	public int GetIdleSettingsIdx(string name)
	{
		for (int i = 0; i < _idleSettings.Length; i++)
		{
			if (_idleSettings[i].name.Equals(name))
			{
				return i;
			}
		}
		// Returns -1 when no scheme has that name; names are compared exactly.
		return -1;
	}

	public bool SetIdleSettings(string schemeName, bool force = false)
	{
		if (DebugNPCIdleController)
		{
			Debug.Log(string.Format("---------------> SetIdleState \"{0}\", currentIdle {1}", schemeName, currentIdle), this);
		}
		if (_idleSettings.Length <= 0)
		{
			_idleState = NPCIdleState.Disabled;
			return false;
		}
		// An empty name keeps currentIdle and an unknown name gives -1; either way, a negative
		// index falls back to scheme 0.
		if (!string.IsNullOrEmpty(schemeName))
		{
			currentIdle = GetIdleSettingsIdx(schemeName);
		}
		if (currentIdle < 0)
		{
			currentIdle = 0;
		}
		StopIdle();
		StopCoroutine("StartIdleCoroutine");
		// StopNPCIdle stops any running StartIdleCoroutine when it begins, so the new loop has to
		// start after it; the loop then waits until NoIdle is set.
		StartCoroutine("StopNPCIdle");
		if (DebugNPCIdleController)
		{
			Debug.Log("Current idle " + CurrentIdleSettings.name, this);
		}
		StartCoroutine("StartIdleCoroutine");
		return true;
	}

	public IEnumerator StartIdleCoroutine()
	{
		if (DebugNPCIdleController)
		{
			Debug.Log("---------------> StartIdleCoroutine");
		}
		if (_idleState == NPCIdleState.Disabled || _idleSettings.Length == 0)
		{
			yield break;
		}
		// Waits for StopNPCIdle to finish fading to the base idle.
		while (_idleState != NPCIdleState.NoIdle)
		{
			yield return null;
		}
		if (currentIdle < 0)
		{
			currentIdle = 0;
		}
		NPCIdleSettings curIdle = CurrentIdleSettings;
		anim.CrossFade(curIdle.baseIdle, curIdle.baseIdleFadeLength, PlayMode.StopAll);
		_idleState = NPCIdleState.NoIdle;
		float firstIdle = curIdle.FirstIdleTime;
		if (firstIdle > 0f)
		{
			yield return new WaitForSeconds(firstIdle);
			if (idleState == NPCIdleState.TransitionToNoIdle)
			{
				StartCoroutine("StopNPCIdle");
				yield break;
			}
		}
		// A scheme without idle animations keeps to its base idle.
		if (curIdle.idleAnimations.Length == 0)
		{
			yield break;
		}
		// Each pass picks the next weighted idle and plays it for its configured Length, or for
		// the clip length when that is 0 or less. It then fades the idle out and may pause on the
		// base idle.
		while (true)
		{
			_idleState = NPCIdleState.Idle;
			curIdle.SetNextIdleAnimation();
			anim.Rewind(curIdle.CurrentIdle.animationName);
			anim.Blend(curIdle.CurrentIdle.animationName, 1f, curIdle.CurrentIdle.fadeInLength);
			if (DebugNPCIdleController)
			{
				Debug.Log(string.Format("Playing idle {0} for {1}", curIdle.CurrentIdle.animationName, base.gameObject.name));
			}
			float len = curIdle.CurrentIdle.Length;
			if (len <= 0f)
			{
				len = anim[curIdle.CurrentIdle.animationName].length;
			}
			yield return new WaitForSeconds(len);
			anim.Blend(curIdle.CurrentIdle.animationName, 0f, curIdle.CurrentIdle.fadeOutLength);
			float pauseTime = curIdle.CurrentIdle.PauseTime;
			// A stop request made during the animation or the pause is acted on only at these
			// checks, so the current animation completes before StopNPCIdle runs.
			if (idleState == NPCIdleState.TransitionToNoIdle)
			{
				StartCoroutine("StopNPCIdle");
				break;
			}
			if (pauseTime > 0f)
			{
				anim.CrossFade(curIdle.baseIdle, curIdle.baseIdleFadeLength, PlayMode.StopAll);
				yield return new WaitForSeconds(pauseTime);
			}
			if (idleState == NPCIdleState.TransitionToNoIdle)
			{
				StartCoroutine("StopNPCIdle");
				break;
			}
		}
	}

	public void StopIdle()
	{
		if (DebugNPCIdleController)
		{
			Debug.Log("---------------> StopIdle", this);
		}
		// An idle marked needFinish is not cut off: the state becomes TransitionToNoIdle and the
		// loop stops itself after the animation.
		if (idleState == NPCIdleState.Idle || idleState == NPCIdleState.TransitionToNoIdle)
		{
			if (CurrentIdleSettings != null && CurrentIdleSettings.CurrentIdle != null && CurrentIdleSettings.CurrentIdle.needFinish)
			{
				if (DebugNPCIdleController)
				{
					Debug.Log(string.Format("Idle for {0} postponed", base.gameObject.name), this);
				}
				_idleState = NPCIdleState.TransitionToNoIdle;
				return;
			}
		}
		// Coroutines cannot start on an inactive GameObject, so the stop is skipped there.
		if (_idleState != NPCIdleState.Disabled && base.gameObject.activeInHierarchy)
		{
			StartCoroutine("StopNPCIdle");
		}
	}

	private IEnumerator StopNPCIdle()
	{
		// Ends the idle loop, fades to the base idle and sets NoIdle only after the fade time,
		// which releases a waiting StartIdleCoroutine.
		StopCoroutine("StartIdleCoroutine");
		if (CurrentIdleSettings != null)
		{
			if (DebugNPCIdleController)
			{
				Debug.Log(string.Format("Crossfading to base idle {0} for {1}", CurrentIdleSettings.baseIdle, base.gameObject.name), this);
			}
			anim.CrossFade(CurrentIdleSettings.baseIdle, CurrentIdleSettings.baseIdleFadeLength);
			yield return new WaitForSeconds(CurrentIdleSettings.baseIdleFadeLength);
		}
		else if (DebugNPCIdleController)
		{
			Debug.Log("Crossfading not needed, npc not in idle", this);
		}
		_idleState = NPCIdleState.NoIdle;
	}

	public void StartIdle(string schemeName = null)
	{
		// An unknown non-empty scheme name is only logged and leaves the current idle running.
		if (!string.IsNullOrEmpty(schemeName) && GetIdleSettingsIdx(schemeName) < 0)
		{
			Debug.LogWarning(string.Format("Scheme {0} not found", schemeName));
		}
		else
		{
			SetIdleSettings(schemeName, false);
		}
	}
}
