/*
 * MiniPole is one grid cell holding its position and the piece in it; MiniLadunek is a clickable
 * piece with a charge kind and grid coordinates, which asks the puzzle to move it and then glides
 * to its new cell.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniPole
{
	public Transform transform;
	public MiniLadunek slot;
}


public class MiniLadunek : MonoBehaviour 
{
	public ButtonBase button;
	public enum Ladunek
	{
		Dodatni,
		Ujemny,
		Neutralny
	}
	
	public Ladunek ladunek;
	public BawialniaMiniGiera minig;
	
	
	Vector2 firstTouch;
	Vector2 lastTouch;


	public AdventureNPC npc;
	public int x;
	public int y;
	
	void Start () 
	{
		button.OnClick += Click;
	}
	
	void Click(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase == InputPhase.InputBegan)
		{
			bool works = false;
			
			// Directions are tried in the order left, right, up, down, and the first accepted one
			// wins; if none works cutscene 29 plays.
			if(!works)
			{
				works = minig.MoveToPole(this, BawialniaMiniGiera.MoveDirection.LEFT);
			}
			if(!works)
			{
				 works = minig.MoveToPole(this, BawialniaMiniGiera.MoveDirection.RIGHT);
			}
			if(!works)
			{
				 works = minig.MoveToPole(this, BawialniaMiniGiera.MoveDirection.UP);
			}
			if(!works)
			{
				 works = minig.MoveToPole(this, BawialniaMiniGiera.MoveDirection.DOWN);
			}
			
			if(!works)
			{
				CutsceneManager.Instance.PlayCutsceneChecked(29, true);
			}
			
			button.OnFocusOff();
		}
		
		if(inputPhase == InputPhase.InputEnded)
		{
			button.OnFocusOff();
		}
	}

	
	void LookNone()
	{
		npc.LookAt(null, false);
	}
	
	
	public void UpdateMe()
	{
		Invoke("UpdateMeInvoke", 0.5F);
	}
	
	void UpdateMeInvoke()
	{
		StartCoroutine("Uppos");
	}
	
	IEnumerator Uppos()
	{
		// Each frame covers 10 * deltaTime of the remaining distance, about a sixth at 60 fps,
		// until within 0.01 units of the cell position.
		while(Vector3.Distance(this.transform.position, minig.GetPolePosition(x, y)) > 0.01f)
		{
			this.transform.position = Vector3.Lerp(this.transform.position, minig.GetPolePosition(x, y), 10f * Time.deltaTime);
			yield return 0;
		}
	}
}
