/*
 * Shows the system cursor on the demo end screen; Exit loads the menu scene asynchronously, named
 * by the lowercase Location.Menu value.
 */
using UnityEngine;

public class DemoExit : MonoBehaviour {

	public Button exitBtn;
	public Button buyButton;

	void Start()
	{
		Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
		Cursor.visible = true;
		
		exitBtn.OnClick += exitClick;
		buyButton.OnClick += buyClick;
	}

	private void exitClick(InputPhase inputPhase, ButtonBase button)
	{
		// Reacts only to the start phase of the press.
		if(inputPhase == InputPhase.InputBegan)
		{
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(Location.Menu.ToString().ToLower());
		}
	}

	private void buyClick(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase == InputPhase.InputBegan)
		{
			Debug.Log("BANG!");
		}
	}

}
