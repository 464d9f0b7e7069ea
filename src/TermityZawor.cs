/*
 * Runs one valve with four positions: on scene entry it snaps to its saved angle, and a tap either
 * plays a cutscene or arms a smooth turn to the next angle. Update advances the turn, then
 * FinishRotating saves the new position in a game variable and notifies main.
 */
using UnityEngine;
using System.Collections;

public class TermityZawor : AdventureItem
{
	public int _state;
	public float[] angles;
	public float speed;
	public TermityMinigraZawory main;
	
	private bool rotating;
	private float lerpTime;
	private float distance;
	
	public int myId;

	public int ValveState
	{
		get
		{
			return _state;	
		}
	}
	
	/// <summary>
	/// _state runs 0 to 3 and indexes angles, which needs at least four entries; the snap here
	/// applies the saved angle without animating.
	/// </summary>
	public override int OnBeforeEnter(bool play)
	{
		
		base.OnBeforeEnter(play);
		_state = base.State.value;
		
		Vector3 rot = transform.rotation.eulerAngles;
		rot.z = angles[_state];
		transform.rotation = Quaternion.Euler(rot);
		
        return -1;
    }

    /// <summary>
    /// Exec OnTouch events when touch started
    /// </summary>
    public override void OnTouchDown(BroadcastCollider broadcastCollider)
    {
		if(AdventureManager.Instance.GetVariable(30025) != 16 && AdventureManager.Instance.GetVariable(30025) != 64)
		{
			CutsceneManager.Instance.PlayCutscene(1);
		} 
		else if(!rotating && AdventureScene.Instance.CanPlayCutscene)
		{			
			// The valve turns only when variable 3014 is 1; otherwise one of two cutscenes plays.
			if(AdventureManager.Instance.GetVariable(3014) == 1)
			{
				StartCoroutine("StartRotating");		
			}
			else if(AdventureManager.Instance.GetVariable(3017) != 13)
			{
				CutsceneManager.Instance.PlayCutscene(31);				
			}
			else
			{
				CutsceneManager.Instance.PlayCutscene(21);
			}
		}
    }


	private IEnumerator StartRotating()
	{
		
		AdventureScene.Instance.AllowCutscene = false;
		
		main.LookAtViolett();
		
		main.controller.PlayAnimation(61);
		
		yield return new WaitForSeconds(0.4f);
		
		// The reciprocal of the arc makes the turn last arc divided by speed: 90 degrees at speed
		// 90 takes one second. From state 3 the arc wraps through 360 to angles[0].
		if(_state == 3)
		{
			distance = 1 / Mathf.Abs(angles[_state] - (angles[0] + 360));
		}
		else
		{
			distance = 1 / Mathf.Abs(angles[_state] - angles[_state + 1]);
		}
		lerpTime = 0f;
		SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "15/przekrec-kurki");
		// Set last, so Update never steps with a stale distance.
		rotating = true;
	}
	
	private void FinishRotating()
	{		
		if(_state == 3)
		{
			_state = 0;
		}
		else
		{
			_state = _state + 1;
		}
		
		rotating = false;
		AdventureScene.Instance.AllowCutscene = true;
		
		AdventureManager.Instance.SetVariable(3002 + myId, _state);
		
		main.ValveChanged();
	}

	public override void Update()
	{
		base.Update();
		if(rotating)
		{
			lerpTime += Time.deltaTime * distance * speed;
			
			Vector3 rot = transform.rotation.eulerAngles;
			
			// From state 3 the start is shifted by -360 so the turn goes forward to angles[0]:
			// angles of 270 and 0 become -90 to 0.
			if(_state == 3)
				rot.z = Mathf.SmoothStep(angles[_state] - 360f, angles[0], lerpTime);
			else
				rot.z = Mathf.SmoothStep(angles[_state], angles[_state + 1], lerpTime);
			
			transform.rotation = Quaternion.Euler(rot);	
			
			if(lerpTime >= 1f)
			{
				FinishRotating();
			}
		}
	}
}
