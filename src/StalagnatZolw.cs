/*
 * Plays the NPC's "Odbieranie" animation, then after a delay sends it along a curve path. Walk
 * speed and walk-animation speed ease in together. At waypoint 3 it sets a game variable and
 * deactivates its own GameObject.
 */
using UnityEngine;

public class StalagnatZolw : AdventureNPC
{	
	float speed;
	float lerpTime;
	
	public CurvePathMover curveMover;
	public CurvePaths path;
	
	public float speedLimit = 0.02f;
	public float speedAcc = 0.5f;
	
	AnimationState walk;
	
	bool isMoving;
	
	public override void OnInitialize()
	{
		base.OnInitialize();	
		
		walk = GetComponent<Animation>()["Walk"];
	}
	
	public override void Update()
	{
		base.Update();
		
		// lerpTime rises by speedAcc per second, so with the default 0.5 the ease lasts two
		// seconds. SmoothStep takes the mover from 0 to speedLimit and the animation from 0.05 to
		// full speed.
		if(isMoving && lerpTime < 1)
		{	
			lerpTime += Time.deltaTime * speedAcc;
			
			speed = Mathf.SmoothStep(0, speedLimit, lerpTime);
			walk.speed = Mathf.SmoothStep(0.05f, 1, lerpTime);
			
			curveMover.speedMult = speed;
		}
	}
	
	public void WalkAway(string s, int p)
	{
		GetComponent<Animation>().Play("Odbieranie");
		
		// The walk starts 10.56 seconds after the animation begins.
		Invoke("StartWalk", 10.56f);
	}
	
	public void StartWalk()
	{
		GetComponent<Animation>().CrossFade("Walk", 1.4f);
		
		walk.speed = 0.04f;
		
		// The path starts at the NPC's current position, so the walk begins without a jump.
		path.waypoints[0].transform.position = transform.position;
	
		path.waypoints[3].operations.ExecuteOperation += WalkEnded;

		curveMover.curvePaths.Add(path);
		
		lerpTime = 0;
		speed = 0;
		isMoving = true;
		
		curveMover.speedMult = 0;
	}
	
	public void WalkEnded()
	{	
		// The handler removes itself, so a later walk does not call it twice.
		path.waypoints[3].operations.ExecuteOperation -= WalkEnded;
		
		AdventureManager.Instance.SetVariable(30392, 0);
		
		gameObject.SetActive(false);
	}
}
