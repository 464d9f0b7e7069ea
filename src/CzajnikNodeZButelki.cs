/*
 * A walk node leaving the bottle. It swaps in additionalFlyPaths, adds the eating path only while
 * variable 30152 is 1, detaches the fly and sets variable 30150 to 2.
 */
using UnityEngine;

public class CzajnikNodeZButelki : CzajnikWalkNode
{

	////////////////////////////


	//ELEMENTY GRY DO WYPELNIENIA

	//////////////////

	public CzajnikFlyNode[] additionalFlyPaths;
	public CzajnikFlyNode additionalFlyPathEat;



	///////////////////

	//FUNKCJE GRY

	////////////////////////


	public override void Execute(CzajnikMucha fly)
	{


		fly.nodes.Clear();

		foreach(CzajnikFlyNode f in additionalFlyPaths)
			fly.nodes.Add(f);

		if(AdventureManager.Instance.GetVariable(30152) == 1)
			fly.nodes.Add(additionalFlyPathEat);

		// This is drawn after the list is rebuilt, so landIndex refers to the new nodes.
		fly.GetNewFly();
		fly.state = CzajnikMucha.MuchaState.fly;

		fly.transform.parent = null;

		AdventureManager.Instance.SetVariable(30150, 2);

	}
}
