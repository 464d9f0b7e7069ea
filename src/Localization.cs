/*
 * Holds the fixed list of languages and the active one in a lazily created singleton. The
 * constructor adopts the platform language unless the player forced one, then loads that language.
 * ChangeLanguage unloads the old language, loads the new one and notifies listeners. It then
 * refreshes every SpriteText unless a listener reports that it already did.
 */
using UnityEngine;

public class Localization
{
	/// <summary>
	/// These values match the indexes of the languages array.
	/// </summary>
	public static class LanguageID
	{
		public const int English = 0;

		public const int German = 1;

		public const int Espaniol = 2;

		public const int French = 3;

		public const int Italian = 4;

		public const int Russian = 5;

		public const int Polish = 6;

		public const int Japanise = 7;
	}

	public class LanguageChangedArgs
	{
		public Language current;

		/// <summary>
		/// A LanguageChanged handler sets this to true to skip the global SpriteText refresh.
		/// </summary>
		public bool spriteTextUpdated;

		public LanguageChangedArgs(Language current)
		{
			this.current = current;
			spriteTextUpdated = false;
		}
	}

	public delegate void LanguaugeChangedEventHandler(LanguageChangedArgs args);

	private static Localization instance;
	/// <summary>
	/// Static, so every caller shares it; it is set by the constructor and by ChangeLanguage.
	/// </summary>
	public static Language current;
	public Language[] languages = new Language[8]
	{
		new Language(0, "English", null, "en-GB", "ddd, MMM d, HH:mm", false),
		new Language(1, "German", "_DE", "de-DE", "ddd, MMM d, HH:mm", false),
		new Language(2, "Espaniol", "_ES", "es-ES", "ddd, MMM d, HH:mm", false),
		new Language(3, "French", "_FR", "fr-FR", "ddd, MMM d, HH:mm", false),
		new Language(4, "Italian", "_IT", "it-IT", "ddd, MMM d, HH:mm", false),
		new Language(5, "Russian", "_RU", "ru-RU", "ddd, MMM d, HH:mm", false),
		new Language(6, "Polski", "_PL", "pl-Pl", "ddd, MMM d yyyy, HH:mm", false),
		new Language(7, "Japanise", "_JP", "ja-JP", "ddd, MMM d, HH:mm", false)
	};
	public event LanguaugeChangedEventHandler LanguageChanged;

	protected void OnLanguageChanged(LanguageChangedArgs args)
	{
		if (this.LanguageChanged != null)
		{
			this.LanguageChanged(args);
		}
	}

	public Localization()
	{
		if (!ViolettPlayerPrefs.LanguageForced)
		{
			int language = Platform.Current.Language;
			if (language != ViolettPlayerPrefs.LanguageID)
			{
				ViolettPlayerPrefs.LanguageID = language;
			}
		}
		// The clamp keeps a stored id outside 0 to 7 from indexing past the array; for example, 9
		// selects the last entry.
		current = languages[Mathf.Clamp(ViolettPlayerPrefs.LanguageID, 0, languages.Length - 1)];
		current.Load();
	}

	public static Localization Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Localization();
			}
			return instance;
		}
	}

	public void ChangeLanguage(int languageID)
	{
		if (current != null)
		{
			current.Unload();
		}
		ViolettPlayerPrefs.LanguageID = languageID;
		current = languages[languageID];
		current.Load();
		LanguageChangedArgs languageChangedArgs = new LanguageChangedArgs(current);
		OnLanguageChanged(languageChangedArgs);
		if (!languageChangedArgs.spriteTextUpdated)
		{
			UpdateTextStrings();
		}
	}

	public void UpdateTextStrings()
	{
		// FindObjectsOfTypeAll also returns inactive objects, so hidden texts are updated as well.
		SpriteText[] array = Resources.FindObjectsOfTypeAll(typeof(SpriteText)) as SpriteText[];
		for (int i = 0; i < array.Length; i++)
		{
			array[i].UpdateLocalizedString();
		}
	}
}
