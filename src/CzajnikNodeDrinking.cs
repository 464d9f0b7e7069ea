/*
 * A walk node where the fly drinks. Arrival starts a coroutine that shrinks splash for half a
 * second. Only if splash ends up below 0.1 does the fly get a new route. Variables 402 and 30151
 * decide the route: one branch confines the fly to a single path under the bottle parent and sets
 * the brewer's dropBlock; the other removes additionalFlyPath and takes off again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CzajnikNodeDrinking : CzajnikWalkNode
{

	////////////////////////////


	//ELEMENTY GRY DO WYPELNIENIA

	//////////////////

	public CzajnikFlyNode additionalFlyPath;
	public CzajnikFlyNode additionalFlyPath_B;

	public Transform bootleParent;



	public Transform splash;


	public CzajnikZaparzacz zaparzacz;

	public float speed = 2;


	///////////////////

	//FUNKCJE GRY

	////////////////////////


	public override void Execute(CzajnikMucha fly)
	{

		// Stopping first keeps only one DrinkStep running if the fly arrives again.
		StopCoroutine("DrinkStep");
		StartCoroutine("DrinkStep", fly);

	}



	IEnumerator DrinkStep(CzajnikMucha fly)
	{

		float k = 0.5f;

		while(k > 0) {

			// The lerp factor grows as the splash shrinks: with speed 2 it is 2 times the frame
			// time at scale 1 and 2.8 times at scale 0.2.
			splash.transform.localScale = Vector3.Lerp(splash.transform.localScale, Vector3.zero, (1 + speed - splash.transform.localScale.x) * Time.deltaTime);

			k -= Time.deltaTime;

			yield return 0;
		}


		// If the splash is still 0.1 or larger, no new flight is chosen and the fly keeps its
		// current state.
		if(splash.transform.localScale.x < 0.1f) {
			splash.GetComponent<Renderer>().enabled = false;

			FlyDecision(fly);
		}


		yield return 0;
	}


	void FlyDecision(CzajnikMucha fly)
	{

		if(AdventureManager.Instance.GetVariable(402) == 4 & AdventureManager.Instance.GetVariable(30151) == 1) {

			fly.nodes.Clear();
			fly.nodes.Add(additionalFlyPath_B);

			fly.GetNewFly();

			fly.state = CzajnikMucha.MuchaState.fly;

			fly.transform.parent = bootleParent;
			fly.transform.localScale = new Vector3(0.01f, fly.transform.localScale.y, fly.transform.localScale.z);
			fly.transform.localEulerAngles = new Vector3(0, 90, 90);

			AdventureManager.Instance.SetVariable(30150, 1);
			AdventureManager.Instance.SetVariable(30155, 1);


			zaparzacz.dropBlock = true;

		} else {

			fly.enabled = false;

			// Once the drinking path is removed, GetNewFly can no longer draw it.
			fly.nodes.Remove(additionalFlyPath);
			fly.GetNewFly();

			fly.enabled = true;

			fly.state = CzajnikMucha.MuchaState.fly;
		}

		// Both branches clear variable 30152, which CzajnikNodeZButelki checks before it adds the
		// eating path.
		AdventureManager.Instance.SetVariable(30152, 0);

	}


}
