/*
 * Runs a 3x3 sliding-piece puzzle. StartInvoke builds the grid pola[x,y] from the three row arrays
 * and places the pieces, in list order when variable 30245 marks a past win and at random
 * otherwise. A piece asks MoveToPole to step into an empty neighbour; the piece and direction are
 * stored and cutscene 28 plays, and AcceptMove later applies the stored move, starts the piece's
 * glide and rechecks the win, which needs Dodatni pieces across row 0 and Ujemny pieces across row
 * 2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BawialniaMiniGiera : AdventureItem
{
	public enum MoveDirection
	{
		UP,
		DOWN,
		LEFT,
		RIGHT
	}
	
	public List<MiniLadunek> ladunki;
	public GameObject greenLight;
	public GameObject redLight;
	public ParticleSystem powerOnParticle;
	public AdventureNPC npc;
	public Transform[] polaY0;
	public Transform[] polaY1;
	public Transform[] polaY2;
	
	
	public override void OnInitialize()
	{
		base.OnInitialize();
		// Grid setup runs 0.01 s later in StartInvoke; until then pola is null and GetPolePosition
		// returns Vector3.zero.
		Invoke("StartInvoke", 0.01F);
	}
	
	void StartInvoke()
	{
		bool WonBefore = AdventureManager.Instance.GetVariable(30245) == 1;
		if(WonBefore)
		{
			greenLight.SetActive(true);
			redLight.SetActive(false);
		}
	
		pola = new MiniPole[3,3];
		for(int i = 0; i < 3; i++)
		{
			for(int j = 0; j < 3; j++)
			{
				pola[j,i] = new MiniPole();
				switch(i)
				{
				case 0:
					pola[j,i].transform = polaY0[j];
					break;
				case 1:
					pola[j,i].transform = polaY1[j];
					break;
				case 2:
					pola[j,i].transform = polaY2[j];
					break;
				}
	
				// The pieces list is consumed as cells fill, so it is empty afterwards; with fewer
				// than nine pieces, or a null entry, the remaining cells keep a null slot and
				// count as empty.
				if(ladunki.Count > 0)
				{
					//winning layout
					if(WonBefore)
					{
						// Cells fill x-first along each row, so after a win the first three list
						// entries land on (0,0), (1,0) and (2,0), and the next three on row 1.
						pola[j,i].slot = ladunki[0];
						if(ladunki[0] != null){	ladunki[0].transform.position = pola[j,i].transform.position; ladunki[0].x = j; ladunki[0].y = i;}
						ladunki.RemoveAt(0);
					}
					//random playing layout
					else
					{
						int los = UnityEngine.Random.Range(0, ladunki.Count);
						if(ladunki[los] != null){ ladunki[los].transform.position = pola[j,i].transform.position; ladunki[los].x = j; ladunki[los].y = i;}
						pola[j,i].slot = ladunki[los];
						ladunki.RemoveAt(los);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// True only when the neighbour in the given direction lies inside the grid and holds no piece;
	/// a move off the edge returns false.
	/// </summary>
	private bool IsPoleAvailable(MiniLadunek lad, MoveDirection dir)
	{
		switch(dir)
		{
		case MoveDirection.DOWN:
			if(PoleExist(lad.x, lad.y+1)) 	return 	pola[lad.x,lad.y+1].slot == null;
			break;
		case MoveDirection.UP:
			if(PoleExist(lad.x, lad.y-1))	return 	pola[lad.x,lad.y-1].slot == null;
			break;
		case MoveDirection.LEFT:
			if( PoleExist(lad.x-1, lad.y)) 	return 	pola[lad.x-1,lad.y].slot == null;
			break;
		case MoveDirection.RIGHT:
			if( PoleExist(lad.x+1, lad.y)) 	return 	pola[lad.x+1,lad.y].slot == null;
			break;
		}
		return false;
	}
	
	private bool PoleExist(int x, int y)
	{
		return x > -1 && y > -1 && x < 3 && y < 3;
	}
	
	public Vector3 GetPolePosition(int x, int y)
	{
		if(pola != null)return pola[x,y].transform.position;
		return Vector3.zero;
	}

	/// <summary>
	/// The pending move written by MoveToPole and read by AcceptMove; only the latest request is
	/// kept.
	/// </summary>
	MiniLadunek lad;
	MoveDirection dir;
	
	
	/// <summary>
	/// Refused while any cutscene plays or when the target cell is taken; on success the move is
	/// only remembered here and applied by AcceptMove.
	/// </summary>
	public bool MoveToPole(MiniLadunek lad, MoveDirection dir)
	{
		if(CutsceneManager.Instance.IsPlaying) return false;
		if(!IsPoleAvailable(lad, dir)) return false;
		
		this.lad = lad;
		this.dir = dir;
		CutsceneManager.Instance.PlayCutsceneChecked(28, true);
		
		return true;
	}
	

	private MiniPole[,] pola;
	public void AcceptMove(string s, int i)
	{
		// The string and int arguments are unused; the stored piece leaves its old cell before
		// taking the neighbour, and its x or y is shifted to match.
		pola[lad.x, lad.y].slot = null;
		switch(dir)
		{
		case MoveDirection.DOWN:
			pola[lad.x,lad.y+1].slot = lad;
			lad.y+=1;
			lad.UpdateMe();
			break;
		case MoveDirection.UP:
			pola[lad.x,lad.y-1].slot = lad;
			lad.y-=1;
			lad.UpdateMe();
			break;
		case MoveDirection.LEFT:
			pola[lad.x-1,lad.y].slot = lad;
			lad.x-=1;
			lad.UpdateMe();
			break;
		case MoveDirection.RIGHT:
			pola[lad.x+1,lad.y].slot = lad;
			lad.x+=1;
			lad.UpdateMe();
			break;
		}
		
		if(CheckIfWon())
		{
			// The win effects play only on the move that completes the layout; any non-winning
			// move clears the flag and turns the green light off 0.6 s later.
			if(AdventureManager.Instance.GetVariable(30245) == 0)
			{
				AdventureManager.Instance.SetVariable(30245, 1);
				Invoke("WonInvoke", 0.6f);
			}
		}
		else
		{
			AdventureManager.Instance.SetVariable(30245, 0);
			Invoke("PlayingInvoke", 0.6f);
		}
	}
	
	void WonInvoke()
	{
		greenLight.SetActive(true);
		ParticleSystem.EmissionModule em = powerOnParticle.emission;
		em.enabled = true;
		Invoke("DisableParticle", 0.2f);
	}
	
	void PlayingInvoke()
	{
		greenLight.SetActive(false);
	}
	
	void DisableParticle()
	{
		ParticleSystem.EmissionModule em = powerOnParticle.emission;
		em.enabled = false;
	}

	
	/// <summary>
	/// The middle row (y = 1) is not checked, and a null slot fails the test.
	/// </summary>
	private bool CheckIfWon()
	{
		//sprawdzamy czy w dolnym rzedzie sa oblozone pola
		for(int i = 0; i < 3; i++)
		{
			if(pola[i, 0].slot == null || (int)pola[i,0].slot.ladunek != (int)MiniLadunek.Ladunek.Dodatni)
			{
				return false;
			}
		}
		
		//sprawdzamy czy w gornym rzedzie sa oblozone pola
		for(int i = 0; i < 3; i++)
		{
			if(pola[i, 2].slot == null || pola[i,2].slot.ladunek != MiniLadunek.Ladunek.Ujemny)
			{
				return false;
			}
		}
	
		return true;
		
	}	
}
