/*
 * Scene item that holds a ladder id and returns -1 from OnBeforeEnter.
 */
using UnityEngine;
using UnityEngine.AI;

public class TermityDrabina : AdventureItem 
{	
	public int ladderId;

	public override int OnBeforeEnter(bool play)
	{	
		return -1;
	}	
	
	public void PullUp()
	{

	}
	
	public void DropDown()
	{

	}
}
