/*
 * Lighter that plays its sound, the opening clip and the flame clip when activated. Half a second
 * later it spawns a fuse object from lontPrefab at the first waypoint of path. It queues path on
 * that fuse's mover and activates lont1 with its sound.
 */
using UnityEngine;
using UnityEngine.UI;
public class BawialniaZapalniczka : BawialniaBasic
{
	public AnimationClip clipOpenLighter;
	public GameObject fire;
	public AnimationClip clipFireBorn;
	public CurvePaths path;
	public UnityEngine.Object lontPrefab;
	
	
	public override void Activate ()
	{
		GetComponent<SoundPlayer>().Play();
		GetComponent<Animation>().Play(clipOpenLighter.name);
		fire.GetComponent<Animation>().Play(clipFireBorn.name);
		Invoke("SetMoverEnable",0.5f);
	}
	void SetMoverEnable()
	{
		// The prefab must carry a CurvePathMover for the next lines to work.
		GameObject go=Instantiate(lontPrefab,path.waypoints[0].transform.position,Quaternion.identity) as GameObject;
		CurvePathMover mover=go.GetComponent<CurvePathMover>();
		(machine.lont1).GetComponent<SoundPlayer>().Play();
		// The mover is idle, so its next MakeMove takes this path and starts at index 0.
		mover.curvePaths.Add(path);
		machine.lont1.Activate();
	}
}
