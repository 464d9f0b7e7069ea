/*
 * A tutorial popup that moves its under-collider 5 units further along z than the game UI and
 * plays its element animation. The "_noswipe" variant of the clip is used when swiping is turned
 * off.
 */
using UnityEngine;

public class HintPopup : PowerTutorial {
	public Animation elemAnim;
	public override int OnBeforeEnter (bool play)
	{
		base.OnBeforeEnter (play);
		Vector3 p = AdventureScene.Instance.gameUI.transform.position;
		p.z +=5f;
		underCollider.transform.position=p;
		// Returns -1 whatever the base call returned.
		return -1;
	}

	public override void PowerDialog ()
	{
		//none
	}
	
	public override void PowerDialogStop ()
	{
		//none
	}

	public override void PowerShow (string s, int p)
	{
		base.PowerShow (s, p);
		if (elemAnim != null) {
			if(ViolettPlayerPrefs.NoSwipe){
				elemAnim.Play(elemAnim.clip.name +"_noswipe");
			}else{
				elemAnim.Play();
			}
		}
	}
}
