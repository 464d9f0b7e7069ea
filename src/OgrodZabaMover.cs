/*
 * Moves the frog along its curve. Begin switches to the swimming animation, and 1.35 s later
 * JumpToWater anchors the path at the frog and hands it to the mover. ReachedNode plays splashes,
 * sounds and animation changes at waypoint indices 2, 4, 7, 9, 10 and 11. At the path's end,
 * BackToNormal sets variable 2008 to 12 and unsubscribes. Replace instead places the frog straight
 * at the last waypoint with the final orientation.
 */
using UnityEngine;

public class OgrodZabaMover : AdventureNPC {
	
	public CurvePaths curve;			//ścieżka żaby
	public CurvePathMover mover;		//komponent odwołujący się do ścieżki 
	public ParticleSystem blowParticle;	//particle rozbryzgu

	void Start () {
	}
	public void Replace(string a, int val){									//ustawienie żaby na końcu ścieżki
		mover.transform.parent.transform.localScale=new Vector3(40,40,40);
		// Uses the last waypoint and the last orientation entry, so both collections must be
		// non-empty.
		mover.transform.position = curve.waypoints [curve.waypoints.Count - 1].transform.position;
		mover.transform.rotation=curve.orientation[curve.orientation.Length-1].transform.rotation;
	}
	
	public void Begin(string a,int val) {
		mover.transform.GetComponent<Animation>().CrossFade("Swiming", 0.2f);
		Invoke("JumpToWater", 1.35f);
	}
	
	private void JumpToWater() {
		curve.waypoints[0].transform.position = mover.transform.position;			//początek ścieżki w pozycji żaby
		
		mover.Reached += ReachedNode;
		mover.curvePaths.Add(curve);
	}
	
	public void ReachedNode() {
		// Indices not listed do nothing; the end-of-path check below runs after every case.
		switch(mover.index) {
		case 2:
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "5/plusk");
			blowParticle.Emit(30);
			break;
		case 4:
			mover.transform.GetComponent<Animation>().CrossFade("Swimingx2", 0.2f);
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "10/zaba-polyka");
			break;
		case 7:
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "5/plusk");
			blowParticle.Emit(30);
			break;
		case 9:
			mover.transform.GetComponent<Animation>().CrossFade("WyskokZWody", 0.2f);
			mover.transform.parent.transform.localScale=new Vector3(40,40,40);
			break;
		case 10:
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "5/plusk");
			blowParticle.Emit(30);
			break;
		case 11:
			mover.transform.GetComponent<Animation>().CrossFade("Idle1", 0.2f);					
			break;
		}
		if(mover.curvePath == null) {																		//koniec ścieżki
            BackToNormal();
		}
	}
	
	public void BackToNormal() {
		AdventureManager.Instance.SetVariable(2008, 12);
		mover.Reached -= ReachedNode;
	}
}
