/*
 * A ladder whose rungs appear as progress grows, with progress kept in game variable 30387; on
 * entering, the first progress rungs are shown. AddSzczebel adds as many rungs as 30397 holds, and
 * ViolettLookAtSzczebel aims the camera and head at the next rung slot.
 */
using System;
using System.Collections;
using UnityEngine;

public class StalagnatDrabina_0 : StalagnatDrabina
{
	public int Progress
	{
		get
		{
			return this.progress;
		}
	}

	public override int OnBeforeEnter(bool play)
	{
		this.progress = AdventureManager.Instance.GetVariable(30387);
		this.SetLadderProgress(this.progress);
		return -1;
	}

	private void SetLadderProgress(int progress)
	{
		this.progress = progress;
		for (int i = 0; i < this.szczebel.Length; i++)
		{
			if (i < progress)
			{
				this.szczebel[i].SetActive(true);
			}
			else
			{
				this.szczebel[i].SetActive(false);
			}
		}
	}

	private IEnumerator AddSzczeble(int count)
	{
		// Example: progress 2 and count 2 shows rungs 2 and 3, 0.5 s apart, and then progress
		// becomes 4. progress is raised only after the loop, so the loop bounds stay fixed while
		// it runs.
		for (int i = this.progress; i < this.progress + count; i++)
		{
			yield return new WaitForSeconds(0.5f);
			Debug.Log("WAIT " + i);
			this.szczebel[i].SetActive(true);
			this.szczebel[i].GetComponent<Animation>().Play("szczebel_hole_show");
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "17/metal szczebel drabina");
		}
		this.progress += count;
		Debug.Log("KONIEC");
		AdventureManager.Instance.SetVariable(30400, 0);
		AdventureManager.Instance.SetVariable(30397, 0);
		AdventureManager.Instance.SetVariable(30387, this.progress);
		yield break;
	}

	public void AddSzczebel(string s, int p)
	{
		int variable = AdventureManager.Instance.GetVariable(30397);
		base.StartCoroutine("AddSzczeble", variable);
	}

	public void ViolettLookAtSzczebel(string s, int p)
	{
		int szczebelIndex = this.progress + AdventureManager.Instance.GetVariable(30397);
		// The clamp keeps the index within 0 to 4, so szczebelPos needs five entries; p equal to 1
		// turns only the head.
		szczebelIndex = Mathf.Clamp(szczebelIndex, 0, 4);
		if (p != 1)
		{
			this.advCamera.LookAt(this.szczebelPos[szczebelIndex], 0f, 0.5f, true);
		}
		this.lookAt.SetTarget(this.szczebelPos[szczebelIndex], false);
	}

	public GameObject[] szczebel;

	private int progress;

	public AdventureCamera advCamera;

	public NPCHeadController lookAt;

	public Transform[] szczebelPos;
}
