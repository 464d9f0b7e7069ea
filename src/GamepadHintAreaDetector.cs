/*
 * A trigger zone that offers a gamepad shortcut hint for its item. While the Player stays inside,
 * gamepad input is active and cutscenes can play, the hint is requested if no shortcut hint is
 * already shown and the requirements pass. lockDetector records whether the hint was granted.
 * While it is locked, fire3 runs the click or swipe. The hint is withdrawn on switching to mouse,
 * when cutscenes are blocked, or when the player leaves.
 */
using UnityEngine;

public class GamepadHintAreaDetector : MonoBehaviour {
	public BaseAdventureItem item;
	protected bool lockDetector=false;
	public GamepadHintMode hintMode;
	public int swipeIndex;
	public RequirementsEvaluator evaluator;

	public bool checkEveryFrame;

	public bool onClickItem;

	void Awake(){
		if (evaluator == null) {
			evaluator = GetComponent<RequirementsEvaluator>();
		}
	}

	void OnTriggerStay(Collider other){
		if (Platform.InputManagerScript.UseMouseAndKeyboard) {
			return;
		}
		// With checkEveryFrame, the requirements are checked again while the hint is shown, so the
		// hint disappears once they stop holding.
		if (checkEveryFrame && lockDetector  && evaluator!=null  &&  !evaluator.CheckRequirements () ) {
			AdventureScene.Instance.gameUI.hintManager.HideGamepadHint(item);
			lockDetector=false;
		}

		if ( lockDetector || ! other.CompareTag("Player")) {
			return;
		}
		if (item != null && AdventureScene.Instance.CanPlayCutsceneNoBreak
		    && !AdventureScene.Instance.gameUI.hintManager.HasHint(AdventureItemHintType.GamePadShortcut)) {
			if(evaluator==null || evaluator.CheckRequirements()){
				lockDetector=item.RequestHint(AdventureItemHintType.GamePadShortcut,other.transform);
			}
		}
	}

	void Update(){
		if (Platform.InputManagerScript.UseMouseAndKeyboard) {
			if(lockDetector && item != null){
				lockDetector=false;
				AdventureScene.Instance.gameUI.hintManager.HideGamepadHint (item);
			}
			return;
		}
		if (item != null && lockDetector) {
			if(AdventureScene.Instance.CanPlayCutsceneNoBreak ){
				if(InputManager.AllowGamePad && Platform.InputManagerScript.fire3){
					switch(hintMode){
					case GamepadHintMode.Click:
						ClickItem();
						break;
					case GamepadHintMode.Swipe:
						SwipeItem();
						break;
					}
				}
			}else{
				lockDetector=false;
				AdventureScene.Instance.gameUI.hintManager.HideGamepadHint(item);
			}
		}
	}

	void SwipeItem(){
		// The same index is passed as both arguments; a non-negative result means the swipe
		// played, so the hint is closed.
		int s = item.PlaySwipeSuccess (swipeIndex, swipeIndex);
		if(s >=0){
			AdventureScene.Instance.gameUI.hintManager.HideGamepadHint (item);
			lockDetector=false;
		}
	}

	void ClickItem(){
		// In this branch the hint and lockDetector are left as they are.
		if(onClickItem){
			item.OnClick(true);
		}else{
			// A negative result means there is no cutscene to play, so the hint stays up.
			int c=item.PlayCutscenesChecked (AdventureCutsceneMode.OnClick, false);
			if(c >=0){
				AdventureScene.Instance.gameUI.hintManager.HideGamepadHint (item);
				AdventureScene.Instance.PlayCutscene (c, false);
				lockDetector=false;
			}
		}
	}

	void OnTriggerExit(Collider other){
		if (!other.CompareTag ("Player")) {
			return;
		}
		if (item != null) {
			AdventureScene.Instance.gameUI.hintManager.HideGamepadHint (item);
			lockDetector = false;
		}
	}

}
