/*
 * Checks the graphics hardware at startup. If it falls short, after a delay it pauses the splash
 * and shows a GUI box that lets the player continue to the next scene or quit.
 */
using UnityEngine;

public class PellaRaRequirementsChecker : MonoBehaviour
{	
	public SplashScene splash;
	
	private bool quit = false,
		message = false;

	void Start()
	{
		// A graphicsShaderLevel of 20 is shader model 2.0; memory is measured in megabytes.
		if(SystemInfo.graphicsShaderLevel < 20 | SystemInfo.graphicsMemorySize < 64)
		{
			quit = true;
		}
	}

	void OnGUI()
	{
		if(quit)
		{
			Invoke("QuitMessage",2.2f);
			// OnGUI runs several times per frame, so the flag is cleared to schedule the message
			// only once.
			quit = false;
		}
		
		if(message)
		{
			GUI.Box(new Rect(20, Screen.height - 150, Screen.width - 40, 130), string.Empty);
			
			GUIStyle titleStyle = GUI.skin.GetStyle("Label");
			titleStyle.alignment = TextAnchor.UpperCenter;
			GUI.Label(new Rect(40, Screen.height - 130, Screen.width - 80, 80), "Your video card does not meet the minimum requirements for running this game. This game requires at least video card with pixel shader 2.0 and 512mb of visual memory!", titleStyle);
			
			if (GUI.Button(new Rect(Screen.width * 0.5f - 150, Screen.height - 80, 80, 40), "Ignore"))
			{
				// Undoes the pause and cursor change made in QuitMessage before loading the next
				// scene.
				Time.timeScale = 1.0f;
				Cursor.visible = false;
				UnityEngine.SceneManagement.SceneManager.LoadScene(splash.nextSceneName);
			}
			
			if (GUI.Button(new Rect(Screen.width * 0.5f + 150 - 80, Screen.height - 80, 80, 40), "Quit"))
			{
				Application.Quit();
			}
		}
	}
	
	void QuitMessage()
	{
		message = true;
		Time.timeScale = 0.0f;
		splash.inputEnabled = false;
		
		Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
		Cursor.visible = true;
	}
}
