/*
 * Turns this object to look at the nearest of its target transforms. LateUpdate picks the target
 * after the frame's movement. Update recomputes the look rotation only after the target has moved
 * more than refreshDistance since the last aim, and slerps toward that rotation every frame. The
 * sequence methods add or remove items by fixed item ids, and the Add methods skip items already
 * listed.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Linq;

public class CzajnikOko : AdventureItem
{

	////////////////////////////


	//ELEMENTY GRY DO WYPELNIENIA

	//////////////////

	public List<Transform> targets;

	public Vector3 up;
	/// <summary>
	/// Added to the target's Z before aiming.
	/// </summary>
	public float focus;



	//////////////////

	//Nowe zmienne

	/////////////////

	public float refreshDistance = 0.1f;

	Transform target;
	/// <summary>
	/// Target position at the last aim.
	/// </summary>
	Vector3 targetL;

	Quaternion targetRotation;


	///////////////////


	//////////////////////////////

	public override void OnInitialize()
	{

		base.OnInitialize();

		// Targets must hold at least one entry when this initializes.
		target = targets[0];

	}





	public override void Update()
	{

		base.Update();



		// Example: with refreshDistance 0.1 and a target moving 0.05 per frame, the aim is
		// recomputed every third frame.
		if(target != null &&  Vector3.Distance(targetL, target.transform.position) > refreshDistance) {
			targetRotation = Quaternion.LookRotation(new Vector3(target.position.x,
				target.position.y, target.position.z + focus) - transform.position, up);
			targetL = target.position;
		}

		// The slerp runs every frame, so the eye keeps easing toward the last aim even when no new
		// one is computed.
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 10);


	}

	///////////////////

	//FUNKCJE GRY

	////////////////////////

	void LateUpdate()
	{
		
		// Only a target closer than 1000 units can replace the current one.
		float d = 1000;

		// With an empty list, target keeps its previous value.
		foreach(Transform t in targets) {

			if(Vector3.Distance(transform.position, t.position) < d){
				d = Vector2.Distance(new Vector2(transform.position.x, transform.position.y), new Vector2(t.position.x, t.position.y));	
				target = t;
			}

		}

	}






	////////////////////////////////////////




	#region - SEKWENCJE Z ZARZĄDZANIA GRY - 




	////////////////////////////////////////


	public void AddTargetViolett(string dumy, int i)
	{

		// The Contains check leaves a single entry for item 0 however often this is called.
		AdventureItem v = AdventureScene.Instance.GetAdventureItem<AdventureItem>(0);

		if(!targets.Contains(v.transform))
			targets.Add(v.transform);

	}

	public void RemoveTargetViolett(string dumy, int i)
	{
		AdventureItem v = AdventureScene.Instance.GetAdventureItem<AdventureItem>(0);
		targets.Remove(v.transform);
	}


	public void AddTargetMucha(string dumy, int i)
	{
		
		AdventureItem v = AdventureScene.Instance.GetAdventureItem<AdventureItem>(403);

		if(!targets.Contains(v.transform))
			targets.Add(v.transform);

	}

	public void RemoveTargetMucha(string dumy, int i)
	{
		AdventureItem v = AdventureScene.Instance.GetAdventureItem<AdventureItem>(403);
		targets.Remove(v.transform);
	}

	public void AddTargetSemafor(string dumy, int i)
	{
		
		AdventureItem v = AdventureScene.Instance.GetAdventureItem<AdventureItem>(1416);

		if(!targets.Contains(v.transform))
			targets.Add(v.transform);

	}
	public void RemoveTargetSemafor(string dumy, int i)
	{
		AdventureItem v = AdventureScene.Instance.GetAdventureItem<AdventureItem>(1416);
		targets.Remove(v.transform);
	}

	#endregion

}
