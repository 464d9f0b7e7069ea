/*
 * One drop's life: it grows in, falls on request, and its animation events spawn the tank's next
 * drop, play the catch, fill the tank and destroy this drop.
 */
using UnityEngine;

public class WieliczkaKropla : MonoBehaviour 
{

	public Animation dropAnimation;
	public OnAnimationEvent dropEvent;
	
	private WieliczkaOrganyTanks tank;
	
	private bool isFalling;
	private bool isReady;
	private bool fallWhenReady;
	
	public void Initialize(WieliczkaOrganyTanks tank)
	{
		this.tank = tank;
		dropEvent.onAnimationEvent += DropEvent;
		ShowUp();
	}
	
	private void ShowUp()
	{
		isReady = false;	
		isFalling = false;
		
		transform.localScale = Vector3.zero;
		
		GetComponent<Animation>().Play();
	}
	
	public void Ready()
	{
		isReady = true;
		
		if(fallWhenReady)
		{
			FallDown();
		}
	}
	
	/// <summary>
	/// A request that comes before Ready is deferred until Ready; requests while the drop is
	/// falling are ignored.
	/// </summary>
	public void StartFallDown()
	{
		if(isFalling)
		{
			return;
		}
		
		if(!isReady)
		{
			fallWhenReady = true;
		}
		else
		{
			FallDown();
		}
	}
	
	private void FallDown()
	{
		dropAnimation.Play();
		isFalling = true;
	}
	
	private void DropEvent(int intValue)
	{
		if(intValue == 1)
		{
			// The successor is created before this drop lands, so the tank always has a drop
			// ready.
			tank.InstantiateKropla();
			StartCatch();
		}
		else if(intValue == 2)
		{
			FillUp();
		}
	}
	
	public void StartCatch()
	{		
		tank.PlayCatchAnimation();
	}
	
	public void FillUp()
	{
		tank.FillUp();
		SelfDestroy();
	}
	
	
	private void SelfDestroy()
	{
		Destroy(gameObject);
	}
}
