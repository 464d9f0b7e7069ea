/*
 * Loading screen that shows a location icon, frees unused assets, loads the scene for
 * AdventureManager's current location asynchronously, waits a second, and then frees assets again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

	public GameObject clock;
	AsyncOperation asyncLoad;
	AsyncOperation unload;

	public GameObject[] sceneIcons;

	void Awake()
	{

		SpriteText labelText = clock.transform.Find ("save_txt").GetComponent<SpriteText> ();

		// The save label is localized only when both the label and the current localization exist;
		// otherwise it keeps its text.
		if (labelText == null)
			return;

		if( Localization.current == null)
			return;

		labelText.text = Localization.current ["M_SavingText"];
	}

	IEnumerator Start () 
	{

		int idx = (int)AdventureManager.Instance.currentLocation;
		// A location index outside sceneIcons gets no icon; the clock is moved instead.
		if (idx < 0 || idx > sceneIcons.Length - 1) {
			SetClockPosition ();
		} else {
			sceneIcons [idx].SetActive (true);
			if (sceneIcons [idx].GetComponent<Animation>() != null)
				sceneIcons [idx].GetComponent<Animation> ().Play ();
		}
		unload = Resources.UnloadUnusedAssets();
		yield return unload;

		asyncLoad = SceneManager.LoadSceneAsync(GetSceneLocation(AdventureManager.Instance.currentLocation));

		Debug.Log("SCENE HAS FINISHED LOADING!");
		yield return asyncLoad;
		yield return new WaitForSeconds(1f);

		unload = Resources.UnloadUnusedAssets();
		yield return unload;


	}

	/// <summary>
	/// Slimaki maps to "slimak"; every other location uses its lower-cased enum name as the scene
	/// name.
	/// </summary>
	public static string GetSceneLocation(Location loc)
	{
		if (loc == Location.Slimaki)
			return "slimak";
		else
			return loc.ToString().ToLower();
	}

	void SetClockPosition()
	{
		// View width in world units: with orthographic size 10 and aspect 16/9 it is about 35.6,
		// so x is about 12.8, five units inside the right edge when the camera sits at x = 0.
		float width = Camera.main.orthographicSize * 2.0f * Camera.main.aspect;
		clock.transform.position = new Vector3 (width * 0.5f - 5f, -9f, 5f);
	}
}
