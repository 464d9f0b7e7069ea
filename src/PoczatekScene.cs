/*
 * Scene subclass holding references; its entry hook does no setup and returns -1.
 */
using UnityEngine;

public class PoczatekScene : AdventureScene
{
	public PoczatekManager manager;

	public ViolettCage violett;

	public FairyCage fairy;

	public override int OnBeforeEnter(bool play)
	{
		return -1;
	}
}
