/*
 * Signal item with green and red lights and eye markers. GreenLightOn switches from red to green.
 * EyesCheck shows the coal and water eyes from 3 to 6 seconds after the call. Each eye shows only
 * while its variable (30243, 30244) is still 0; CoalOperations and WaterOperations set those to 1,
 * and the matching eye then stays hidden.
 */
using UnityEngine;
using UnityEngine.UI;
public class BawialniaSemafor : AdventureItem
{
	public GameObject greenLight;
	public GameObject redLight;
	public GameObject eyeWater;
	public GameObject eyeCoal;
	public GameObject eyePasanger;
	
	public void GreenLightOn(string i, int a)
	{
		greenLight.SetActive(true);	
		redLight.SetActive(false);	
	}
	
	public void EyesCheck(string i, int a)
	{
		// Both timers start together, so the eyes are visible for three seconds.
		Invoke("StartCoalWaterEyes",3);
		Invoke("StopCoalWaterEyes",6);
	}
	void StartCoalWaterEyes()
	{
		if(AdventureManager.Instance.GetVariable(30243)==0)
		eyeCoal.GetComponent<Renderer>().enabled=true;
		if(AdventureManager.Instance.GetVariable(30244)==0)
		eyeWater.GetComponent<Renderer>().enabled=true;
	}
	/// <summary>
	/// Hides both eyes whatever the variables say.
	/// </summary>
	void StopCoalWaterEyes()
	{
		eyeCoal.GetComponent<Renderer>().enabled=false;
		eyeWater.GetComponent<Renderer>().enabled=false;
	}
}
