/*
 * Shows a controller message on a panel that stays across scenes: it fades to full opacity and
 * then fades out again. Awake keeps a single instance and destroys later copies. FadeOut raises
 * alpha from 0 to 1 in steps of 0.025, pausing 0.01 seconds per step, and at the top calls FadeIn,
 * which lowers alpha from 1 back to 0. Each call stops any running fade first. Because
 * notificationText keeps the last text, calling FadeOut again with that same text does nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ControllerNotification : MonoBehaviour
{
	public CanvasGroup panel;
	private float smooth = 0.025f;
	bool isNotificating = false;
	string notificationText = string.Empty;

	static ControllerNotification instance;
	public static ControllerNotification Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake(){
		if (instance != null && instance != this) 
		{
			Destroy (this.gameObject);
		} 
		else 
		{
			instance = this;
		}
	}

	public void FadeIn(string text)
	{
		StopAllCoroutines();
		StartCoroutine(Fade(true, text));
	}

	public void FadeOut(string text)
	{
		StopAllCoroutines();
		StartCoroutine(Fade(false,  text));
	}

	void Start() 
	{
		DontDestroyOnLoad (gameObject);
		this.enabled = false;
	}
 
	IEnumerator Fade(bool fadeIn, string text)
	{
		if (!fadeIn && notificationText == text)
			yield break;

		notificationText = text;
		isNotificating = true;
		panel.transform.GetChild (0).GetComponent<Text> ().text = text;

		// A fade-in starts at alpha 1 and counts down. A fade-out starts at 0 and counts up.
		float counter = fadeIn ? 1:0;
		int dir = fadeIn ? -1:1;
		panel.alpha = counter;

		while (true) {
			counter += smooth * dir;
			if (counter < 0f) 
			{
				counter = 0;
				panel.alpha = counter;
				isNotificating = false;

				break;
			}
			// Reaching full opacity hands over to FadeIn with the same text, which stops this
			// coroutine and fades the panel out.
			if (counter > 1) 
			{
				counter = 1;
				panel.alpha = counter;
				isNotificating = false;
				FadeIn (notificationText);

				break;
			}
			panel.alpha = counter;
			if (isNotificating)
				yield return new WaitForSeconds (0.01f);
		}
	}
}
