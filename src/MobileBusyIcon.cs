/*
 * Busy icon shown while a cutscene keeps the player waiting. Show and Hide switch its object on
 * and off; ForceHide sets the hidden state at the start, whatever the scene left.
 */
using UnityEngine;

public class MobileBusyIcon : MonoBehaviour
{
	private bool visible;

	public bool IsVisible
	{
		get
		{
			return visible;
		}
	}

	public void Show()
	{
		visible = true;
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		visible = false;
		gameObject.SetActive(false);
	}

	public void ForceHide()
	{
		Hide();
	}
}
