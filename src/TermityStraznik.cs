/*
 * Turns the NPC between fixed orientations while playing a walk animation whose speed follows the
 * turn rate. OnBeforeEnter picks the normal or reversed rotation from variable 3014 and caches the
 * Walk state. Rotate takes its target from dir and starts a lerp in Update. When the lerp
 * finishes, it sets variable 30369 to 0, and for dir 4 it crossfades to Idle1.
 */
using UnityEngine;

public class TermityStraznik : AdventureNPC
{	
	public Transform normalRot;
	public Transform reverseRot;
	
	public Transform talk_prawo;
	public Transform talk_lewo;
	public Transform talk_normal;
	
	public float walkSpeedMult = 0.012f;
	
	Quaternion lastRotation;
	
	/// <summary>
	/// Cached in OnBeforeEnter, so Rotate needs that to have run.
	/// </summary>
	AnimationState walkState;
	
	bool rotating;
	float lerpTime;
	Quaternion startRotation;
	Quaternion targetRotation;
	float lerpSpeed = 1;
	
	bool toIdle;
	
	public override int OnBeforeEnter(bool play)
	{
		if(AdventureManager.Instance.GetVariable(3014) == 1)
			SetReverseRotation();
		else
			SetNormalRotation();
				
		walkState = GetComponent<Animation>()["Walk"];
		
		return -1;
	}	
	
	public void SetNormalRotation()
	{
		transform.rotation = normalRot.rotation;	
	}
	
	public void SetReverseRotation()
	{
		transform.rotation = reverseRot.rotation;	
	}
	
	public override void Update()
	{
		base.Update();
		
		if(rotating)
		{
			lerpTime += Time.deltaTime * lerpSpeed;
			
			transform.rotation = Quaternion.Lerp(startRotation, targetRotation, lerpTime);

			// The degrees turned per second drive the animation. For example, 60 degrees per
			// second times 0.012 gives a walk speed of 0.72.
			float angularVelocity = Quaternion.Angle(lastRotation, transform.rotation) / Time.deltaTime;
			lastRotation = transform.rotation;
			
			walkState.speed = angularVelocity * walkSpeedMult;
			
			// lerpTime reaches 1 after 1/lerpSpeed seconds: about 0.83 s at 1.2 and about 0.42 s
			// at 2.4.
			if(lerpTime >= 1)
			{
				AdventureManager.Instance.SetVariable(30369,0);
				
				if(toIdle)
					GetComponent<Animation>().CrossFade("Idle1", 0.3f, PlayMode.StopAll);
					
				rotating = false;
			}
		}	
	}	
	
	public void Rotate(string s, int dir)
	{
		startRotation = transform.rotation;
		
		toIdle = false;
		
		// dir 0 and 1 turn to the body orientations at 1.2, and 2 to 4 turn to the talk
		// orientations at 2.4. Any other dir keeps the previous target and speed.
		if(dir == 0)
		{
			targetRotation = reverseRot.rotation;
			lerpSpeed = 1.2f;
		}
		
		if(dir == 1)
		{
			targetRotation = normalRot.rotation;
			lerpSpeed = 1.2f;
		}
			
			
		if(dir == 2)
		{
			targetRotation = talk_prawo.rotation;
			lerpSpeed = 2.4f;
		}
			
		if(dir == 3)
		{
			targetRotation = talk_lewo.rotation;
			lerpSpeed = 2.4f;
		}
			
		if(dir == 4)
		{
			targetRotation = talk_normal.rotation;
			lerpSpeed = 2.4f;
			
			toIdle = true;
		}
			
		
		// Resetting lastRotation makes the first frame measure its turn from the starting
		// rotation.
		lastRotation = startRotation;
		lerpTime = 0;
		
		rotating = true;
			
		GetComponent<Animation>().CrossFade(walkState.name);
		
	}
}
