/*
 * The last hint popup, which closes on a release over its under-collider or on gamepad submit or
 * cancel. Closing resets the time scale to 1 and tells the scene the hint has ended when the scene
 * is a FinalScene.
 */
using UnityEngine;

public class HintPopupFinal : HintPopup {

	public GameObject[] gamepadObjects;
	public GameObject[] mouseObjects;

	protected override void Awake ()
	{
		base.Awake ();
		Platform.InputManagerScript.InputChanged += InputManagerScript_InputChanged;
	}

	public override void PowerShow (string s, int p)
	{
		base.PowerShow (s, p);
		ChangeControlButtons ();
	}

	/// <summary>
	/// This runs on show and on every input-mode change, and here it only logs whether the gamepad
	/// is in use.
	/// </summary>
	void ChangeControlButtons(){
		Debug.Log ("CHANGE CONTROL: " + Platform.InputManagerScript.UseGamePad);
	}

	void InputManagerScript_InputChanged (InputMode mode){
		ChangeControlButtons ();
	}

	protected override void OnUnderClicked (InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if(inputPhase==InputPhase.InputEnded){
			PowerHide();
		}
	}

	public override void Update ()
	{
		base.Update ();
		if (InputManager.AllowGamePad) {
			if(Platform.InputManagerScript.submit || Platform.InputManagerScript.cancel){
				PowerHide();
			}
		}
	}

	public override void PowerHide ()
	{
		// The time scale is reset to 1 before the base hide runs.
		Time.timeScale = 1;
		base.PowerHide ();
		// This is null when the active scene is not a FinalScene, and then nothing is notified.
		FinalScene fs = AdventureScene.Instance as FinalScene;
		if (fs != null) {
			fs.OnHintEnded ();
		}
	}
}
