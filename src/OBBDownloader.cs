/*
 * On Android, makes sure the main expansion (OBB) file exists before loading the Splash scene,
 * asking GooglePlayDownloader to fetch it when it is missing. A coroutine retries the check every
 * three seconds until it runs without an exception. The static obbChecked flag makes later checks
 * return at once.
 */
using UnityEngine;
using System.Collections;

#pragma warning disable 168


public class OBBDownloader : MonoBehaviour {
	
	static bool obbChecked = false;
	
	void Start() {
		StartCoroutine ("MakeSureOBBPresent");
	}
	
	/// Download OBB
	IEnumerator MakeSureOBBPresent() {
		var javaCheck = false;
		// Wait until OBB downloaded
		while (!DownloadOBB (out javaCheck)) {
			yield return new WaitForSeconds (3);
			Debug.LogWarning ("Restarting download request");
		}
		
		yield return new WaitForSeconds (.5f);
		
		Time.timeScale = 1.0f;
		// Load game's first scene
		StartGame ();
	}

	void DownloadOBB_Internal(out bool javaCheck)
	{
		javaCheck = false;
		// Set only after a successful Android check. Other platforms skip the check each time
		// without setting it.
		if (obbChecked)
			return;
		if (GooglePlayDownloader.RunningOnAndroid ()) {
			javaCheck = true;
			string expPath = GooglePlayDownloader.GetExpansionFilePath ();
			Debug.Log ("Expansion path is " + expPath);
			if (expPath == null) {

				// Caught in DownloadOBB, which then returns false, so the coroutine waits and
				// tries again.
				throw new UnityException ("External storage is not available!");
			}

			string mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);

			// Logs only the part of the main path after the expansion folder.
			Debug.Log ("Main = ..." + ((mainPath == null) ? " NOT AVAILABLE" : mainPath.Substring (expPath.Length)));

			if (mainPath == null) {
				GooglePlayDownloader.FetchOBB ();
			}

			obbChecked = true;
		} else {
			return;
		}
	}

	public bool DownloadOBB(out bool javaCheck)
	{
		javaCheck = false;
		bool result = false;
		try{
			DownloadOBB_Internal (out javaCheck);
			result = true;
		}catch(System.Exception ex) {
			result = false;
			Debug.LogWarning (ex.ToString ());
		}
		return result;
	}

	void StartGame() {
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Splash");
	}
}
