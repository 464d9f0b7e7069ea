/*
 * Keeps the single gamepad focus over menu buttons. Awake registers the instance and subscribes to
 * input-mode changes. Each Update first takes the focused entry of allowedButtons as current. It
 * then moves focus with the stick or item axis, asking the current button to use the direction
 * before searching for a neighbour. Submit is passed to the current button as an accept. Switching
 * between mouse and gamepad clears the focus and hands it to the button that fits the new device.
 */
using UnityEngine;

public class GamePadManager : MonoBehaviour {

	public Camera uicam;

	private static GamePadManager _instance;
	public static GamePadManager Instance{
		get{return _instance;}
	}

	private ButtonBase current;
	public ButtonBase Current{
		get{return current;}
		set{SetCurrent(value);}
	}
	
	protected ButtonBase[] allowedButtons;
	public ButtonBase[] AllowedButtons{
		get{return allowedButtons;}
		set{allowedButtons=value;}
	}

	void Awake(){
		_instance = this;
		Enabled = true;
		Platform.InputManagerScript.InputChanged += InputManagerScript_InputChanged;
	}

	/// <summary>
	/// For the mouse, the last allowed button under the cursor is refocused. For the gamepad, the
	/// old current button is refocused if it is still allowed. Otherwise the first allowed button
	/// becomes current without a focus call.
	/// </summary>
	void InputManagerScript_InputChanged (InputMode mode)
	{
		switch(mode){
		case InputMode.MouseAndKeyboard:
			if(allowedButtons==null || allowedButtons.Length==0){
				return;
			}
			int one = -1;
			for(int i=0;i<allowedButtons.Length;i++){
				if (allowedButtons [i].mouseFocus) {
					one = i;
				}
				if(allowedButtons[i].hasFocus){
					allowedButtons[i].OnFocusOff();
				}
			}

			//focus on one frame, they need to wait for refocusing
			if(one >=0 ){
				allowedButtons[one].OnFocusOn();
			}
			break;
		case InputMode.GamePad:
			if(allowedButtons==null || allowedButtons.Length==0){
				return;
			}
			//switch off all focus
			for(int i=0;i<allowedButtons.Length;i++){
				if(allowedButtons[i].hasFocus){
					allowedButtons[i].OnFocusOff();
				}
			}

			if(current!=null  && System.Array.IndexOf(allowedButtons,current) >=0 ){
				current.OnFocusOn();
			}else{
				current=allowedButtons[0];
			}
			break;
		}
	}

	/// <summary>
	/// The first focused allowed button wins. If none has focus, a non-null current is kept even
	/// when it is not in the list.
	/// </summary>
	public void UpdateCurrentFocus(){
		if(allowedButtons==null || allowedButtons.Length==0 ){
			current=null;
			return;
		}
		for(int i=0;i<allowedButtons.Length;i++){
			if(allowedButtons[i].hasFocus){
				current=allowedButtons[i];
				return;
			}
		}
		if (current==null) {
			current=allowedButtons[0];
		}
	}

	float delay;
	void Update () {
		UpdateCurrentFocus ();
		if (current == null || !Enabled || !InputManager.AllowGamePad) {
			return;
		}
		Vector2 mov = Platform.InputManagerScript.movement;
		if(mov.x ==0 && mov.y==0 ){
			mov = Platform.InputManagerScript.items;
		}
		if (mov.x != 0 || mov.y != 0) {
			// Unscaled time keeps navigation working while the game is paused. A held direction
			// repeats every 0.4 s, and delay drops to 0 on release, so the next press acts at
			// once.
			if(Time.unscaledTime>delay){
				delay = Time.unscaledTime + 0.4f;
				if( ! current.OnGamePadDirection(mov) ){
					ButtonBase newcur = current.GetButtonInDirection(mov);
					if(newcur!=null && newcur!=current){
						current.OnFocusOff();
						current=newcur;
						current.OnFocusOn();
					}
				}
			}
		} else {
			delay = 0;
		}
		//if pressing X 
		if ( Platform.InputManagerScript.submit && !current.radioButton) {

			current.OnGamePadAccept ();
		}
	}

	public void SetCurrent(ButtonBase cur){
		if(current!=null){
			current.OnFocusOff();
		}
		current=cur;
		// The focus highlight is only shown when the gamepad is the active input.
		if(current!=null && Platform.InputManagerScript.UseGamePad){
			current.OnFocusOn();
		}
	}

	/// <summary>
	/// Picks the nearest enabled button inside a cone around the direction, ignoring z. The cosine
	/// limit 0.25 * sqrt(2) is about 0.354, roughly 69 degrees. For example, with direction (1,0) a
	/// button at offset (1,1) has a dot of 0.707 and qualifies, while one at (0,1) has a dot of 0
	/// and does not. When no allowed list is set, every ButtonBase in the scene is searched.
	/// Returns null if nothing is inside the cone.
	/// </summary>
	public ButtonBase GetDefaultButtonInDirection (ButtonBase btn, Vector3 direction)
	{
		ButtonBase[] buttons = null;
		if(allowedButtons==null || allowedButtons.Length==0){
			buttons=GameObject.FindObjectsOfType<ButtonBase>();
		}else{
			buttons=allowedButtons;
		}
		Vector3 normDir = direction.normalized;
		Vector3 origin = btn.transform.position;
		origin.z=0;
		float cosAngle = 0.25f*Mathf.Sqrt(2f);
		float minSide = float.MaxValue ;
		ButtonBase outb = null;
		for (int i = 0; i < buttons.Length; i++) {
			if (buttons [i] == btn || !buttons[i].IsButtonEnabled) {
				continue;
			}
			Vector3 dest = buttons [i].transform.position - origin;
			dest.z=0;
			float angle = Vector3.Dot (dest.normalized, normDir);
			if (angle > cosAngle) {
				float m = dest.magnitude;
				if(m<minSide){
					minSide=m;
					outb = buttons[i]; 
				}
			}
		}
		return outb;
	}

	/// <summary>
	/// Returns -1 when there is no list or no current button, or when no allowed button has focus.
	/// </summary>
	public int GetFocusButtonIndex ()
	{
		if(AllowedButtons==null || current==null){
			return -1;
		}
		for(int i=0;i<AllowedButtons.Length;i++){
			if(AllowedButtons[i].hasFocus ){
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Set to true in Awake; while false, Update still syncs current but neither navigates nor
	/// accepts.
	/// </summary>
	public bool Enabled{set;get;}
}
