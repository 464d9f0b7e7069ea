/*
 * A walk node inside the bottle. On arrival it replaces the fly's nodes with additionalFlyPaths,
 * narrows the fly's X scale to 0.8, draws a new target and starts flying, and sets variable 30155
 * to 0.
 */
using UnityEngine;

public class CzajnikNodeWButelce : CzajnikWalkNode
{

	////////////////////////////


	//ELEMENTY GRY DO WYPELNIENIA

	//////////////////

	public CzajnikFlyNode[] additionalFlyPaths;

	public CzajnikZaparzacz zaparzacz;



	///////////////////

	//FUNKCJE GRY

	////////////////////////


	public override void Execute(CzajnikMucha fly)
	{


		// Clearing before GetNewFly means landIndex is drawn from the new list only.
		fly.nodes.Clear();
		fly.transform.localScale = new Vector3(0.8f, fly.transform.localScale.y, fly.transform.localScale.z);

		foreach(CzajnikFlyNode f in additionalFlyPaths)
			fly.nodes.Add(f);

		fly.GetNewFly();
		fly.state = CzajnikMucha.MuchaState.fly;

		AdventureManager.Instance.SetVariable(30155, 0);

		Invoke("LetBlockerOff", 0.5f);
	}



	void LetBlockerOff()
	{
	}



}
