/*
 * Plays its clip when activated; slot is where a ball gets parented.
 */
using UnityEngine;
using UnityEngine.UI;
public class BawialniaPolka : BawialniaBasic
{
	public AnimationClip clip;
	public Transform slot;
	
	public override void Activate ()
	{
		GetComponent<Animation>().Play(clip.name);
	}
}
