/*
 * Plays a random legacy Animation clip after a pause of 1.5 to 4 s, never the same clip twice in a
 * row; each AnimationFinished call restarts the wait.
 */
using System;
using System.Collections;
using UnityEngine;

public class SlimakiKraby : AdventureNPC
{
	public override void OnInitialize()
	{
		base.OnInitialize();
		base.StopCoroutine("RandomAnimation");
		base.StartCoroutine("RandomAnimation");
		// Also forced off after Read, so loading cannot switch it back on.
		this.allowGamePadHint = false;
	}

	public override void Read(GameBinaryReader reader)
	{
		base.Read(reader);
		this.allowGamePadHint = false;
	}

	public void AnimationFinished()
	{
		base.StopCoroutine("RandomAnimation");
		base.StartCoroutine("RandomAnimation");
	}

	private IEnumerator RandomAnimation()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(1.5f, 4f));
		int r = UnityEngine.Random.Range(0, this.clips.Length);
		// Repeat avoidance: with 3 clips and lx 2, a roll of 2 moves to 3 and wraps to 0. With a
		// single clip the index stays 0.
		if (r == this.lx)
		{
			r++;
			if (r == this.clips.Length)
			{
				r = 0;
			}
		}
		base.GetComponent<Animation>().Stop();
		base.GetComponent<Animation>().Play(this.clips[r].name);
		this.lx = r;
		this.playlock = false;
		yield break;
	}

	public AnimationClip[] clips;

	private bool playlock;

	private int lx = -1;
}
