/*
 * Text drawn with the game's bitmap font. Text and text are one value. A text with a localizedId
 * takes its string from the current language in UpdateLocalizedString, which Localization calls
 * on every SpriteText when the language changes, and which Start calls once a language is picked.
 */
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = string.Empty;
	public string localizedId;

	public string Text
	{
		get
		{
			return text;
		}
		set
		{
			text = value;
		}
	}

	private void Start()
	{
		if(Localization.current != null)
		{
			UpdateLocalizedString();
		}
	}

	/// <summary>
	/// A text without a localizedId (a date, a number) keeps what it shows.
	/// </summary>
	public void UpdateLocalizedString()
	{
		if(!string.IsNullOrEmpty(localizedId))
		{
			Text = Localization.current[localizedId];
		}
	}
}
