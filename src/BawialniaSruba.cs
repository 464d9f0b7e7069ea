/*
 * Plays the rotate clip when activated and records this in rotated, which ResetAnim clears.
 */
using UnityEngine;
using UnityEngine.UI;
public class BawialniaSruba : BawialniaBasic
{
	public AnimationClip clipRotate;
	public bool rotated;
	
	public override void Activate ()
	{
		GetComponent<Animation>().Play(clipRotate.name);
		rotated=true;
	}	
	
	public override void ResetAnim ()
	{
		base.ResetAnim ();
		rotated=false;
	}
}
