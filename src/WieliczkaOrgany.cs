/*
 * Restores tank levels from game variables, plays one note per mouth at its paired tank's level,
 * and flags a matching melody in variable 30059. delayTimes and stopTimes are indexed by level, so
 * they need entries 0 to 5.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WieliczkaOrgany : MonoBehaviour 
{

	public WieliczkaOrganyMouth[] mouths;
	public WieliczkaOrganyTanks[] tanks;
	public float[] delayTimes;
	public float[] stopTimes;

	private int[] loveTheme = {0, 1, 1, 2, 3, 4};
	private int[] gateTheme = {0, 1, 2, 3, 4, 5};	
	
	public void Initialize()
	{
		for(int i = 0; i < tanks.Length; i++)
		{
			int level = AdventureManager.Instance.GetVariable(30335 + i);
			tanks[i].Initialize(level, i);
			mouths[i].Initialize();
		}
	}
	
	public void PlayMusic()
	{
		StopCoroutine("MusicCourtine");
		StartCoroutine("MusicCourtine");
	}
	
	private IEnumerator MusicCourtine()
	{
		// Levels 0,1,1,2,3,4 set 1 and levels 0,1,2,3,4,5 set 2; the themes differ at index 2, so
		// at most one matches.
		bool isLove = true;
		bool isGate = true;
		
		for(int i = 0; i < mouths.Length; i++)
		{
			int level = tanks[i].Level;
			
			if(loveTheme[i] != level)
			{
				isLove = false;
			}
			
			if(gateTheme[i] != level)
			{
				isGate = false;
			}
			
			mouths[i].PlaySound(level, stopTimes[level]);
			yield return new WaitForSeconds(delayTimes[level]);
		}
		
		yield return new WaitForSeconds(0.6f);
		
		if(isLove)
		{
			AdventureManager.Instance.SetVariable(30059, 1);
		}
		if(isGate)
		{
			AdventureManager.Instance.SetVariable(30059, 2);
		}
		
		AdventureManager.Instance.SetVariable(30342, 0);
		
	}	
	
	/// <summary>
	/// Cycles a tank: fills it below 5 and clears it when full.
	/// </summary>
	private void FillUpTankCheat(int id)
	{
		if(tanks[id].Level < 5)
		{
			FillUpTank(id);
		}
		else
		{
			ClearUpTank(id);
		}
	}
	
	public void FillUpTank(int id)
	{
		tanks[id].PlayFillUpSequence();
	}
	
	public void ClearUpTank(int id)
	{
		tanks[id].Clear();
	}
}
