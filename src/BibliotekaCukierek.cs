/*
 * Flies a candy along one of several curve paths. FlyStart shows the candy at startPosition and
 * picks the path by id; Fly hooks that path onto the mover at zero speed, and after the Show clip
 * ends Update eases speedMult up with SmoothStep. On reaching the end the candy hides and game
 * variable 1249 is set to 0.
 */
using UnityEngine;

public class BibliotekaCukierek:AdventureNPC
{
	public Transform startPosition;
	public CurvePathMover pathMover;
	public CurvePaths[] path;
	public GameObject candy;
	private int candy_id = 0;
	
	
	float lerpTime = 0f;
	bool isFlying;
	
	public override int OnBeforeEnter(bool play) 
	{ 	
		candy.SetActive(false); 
		return -1; 
	}	
	
	public void FlyStart(string s, int id)
	{
		candy.SetActive(true);
		candy.GetComponent<Animation>()["Show"].clip.SampleAnimation(candy, 0f);
		transform.position = startPosition.position;
		candy_id = id;
		Fly();
	}
	
	public override void Update()
	{
		if(lerpTime < 1F && isFlying)
		{
			// At 0.7 per second lerpTime reaches 1 after about 1.43 s, when speedMult settles at
			// 0.0016.
			lerpTime += Time.deltaTime * 0.7f;
			pathMover.speedMult = Mathf.SmoothStep(0,0.0016f,lerpTime);
		}
		base.Update();
	}
	
	
	void Fly()
	{
		pathMover.speedMult = 0f;
		lerpTime = 0;
		
		// The first waypoint is moved onto the start point so the path begins where the candy is.
		path[candy_id].waypoints[0].transform.position = startPosition.position;
		pathMover.curvePaths.Add(path[candy_id]);
		pathMover.Reached += MolReached;
		candy.GetComponent<Animation>().Play("Show");
		candy.GetComponent<Animation>().Sample();
		pathMover.MakeMove();
		
		transform.rotation = pathMover.looker.GetStartRotation(pathMover);
		Invoke("InvokeFly", candy.GetComponent<Animation>()["Show"].clip.length); 
	}
	
	void InvokeFly()
	{
		candy.GetComponent<Animation>().Play("Idle");
		
		isFlying = true;
	}
	
	void MolReached()
	{
		pathMover.Reached -= MolReached;
		candy.GetComponent<Animation>().Play("Hide");
		Invoke("Hiden", candy.GetComponent<Animation>()["Hide"].length);
	}
	
	void Hiden()
	{
		isFlying = false;
		AdventureManager.Instance.SetVariable(1249, 0);
	}
}
