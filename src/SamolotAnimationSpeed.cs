/*
 * Keeps the object's default clip playing and, while updateSpeed is set, forces that clip's speed
 * to speed every frame.
 */
using UnityEngine;

public class SamolotAnimationSpeed : MonoBehaviour {

	public bool updateSpeed = false;
	public float speed = 1f;

	AnimationState animState;

	void Awake ()
	{
	  animState = GetComponent<Animation>()[GetComponent<Animation>().clip.name];
	}
	
	void Update () 
	{
		if (updateSpeed)
		{
            if(!GetComponent<Animation>().isPlaying)
                GetComponent<Animation>().Play();

			animState.speed = speed;
		}
	}
}
