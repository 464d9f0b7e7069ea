/*
 * Describes one game language and loads its resources from Resources, trying the language-specific
 * variant first and falling back to the unsuffixed default. suffix is added to file names or
 * format templates, while dirSuffix, the suffix without a leading underscore, names language
 * folders. Load fills messages from a MessageAsset, and GetMessage returns an empty string for
 * unknown ids.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Language
{
	public string name;
	public string suffix;
	public string dirSuffix;
	public CultureInfo cultureInfo;
	public string dateFormat;
	public bool invertYesNo;
	public int languageId;

	public Dictionary<string, string> messages;

	private const string ItemPrefabsPathTemplate = "Prefabs/Items/{0}";

	private static readonly string MESSAGES = "MessagesAssets/messages{0}";



	public Language(int langid, string name, string suffix, string culInfo, string dateFormat, bool invertYesNo)
	{
		languageId = langid;
		this.name = name;
		this.suffix = suffix;
		this.dateFormat = dateFormat;
		this.invertYesNo = invertYesNo;
		// For example, suffix "_DE" gives dirSuffix "DE"; a null or empty suffix marks the default
		// language.
		if (string.IsNullOrEmpty(suffix))
		{
			dirSuffix = string.Empty;
		}
		else if (suffix[0] == '_')
		{
			dirSuffix = suffix.Substring(1, suffix.Length - 1);
		}
		else
		{
			dirSuffix = suffix;
		}
		// An unknown culture name makes GetCultureInfo throw; the exception is swallowed and the
		// current culture is used instead.
		try
		{
			cultureInfo = CultureInfo.GetCultureInfo(culInfo);
		}
		catch
		{
		}
		if (cultureInfo == null)
		{
			cultureInfo = CultureInfo.CurrentCulture;
		}
		messages = new Dictionary<string, string>();
	}

	/// <summary>
	/// path is a format template with a {0} slot, and the asset is loaded here only to test whether
	/// the suffixed version exists: messages{0} with _DE tries messages_DE and otherwise returns
	/// messages.
	/// </summary>
	public string GetLocalizedPath(string path)
	{
		MessageAsset messageAsset = Resources.Load<MessageAsset>(string.Format(path, suffix));
		if (messageAsset == null)
		{
			Debug.Log("PATH + SUFFIX: " + path + suffix);
			return string.Format(path, string.Empty);
		}
		return string.Format(path, suffix);
	}

	public void Load()
	{
		// Clearing first lets Load run again after a language change; a duplicate id in the asset
		// makes Dictionary.Add throw, which leaves messages partly filled.
		messages.Clear();
		string localizedPath = GetLocalizedPath(MESSAGES);
		MessageAsset messageAsset = null;
		messageAsset = Resources.Load<MessageAsset>(localizedPath);
		if (messageAsset == null)
		{
			Debug.Log("IS NULL  " + localizedPath);
		}
		if (messageAsset != null && messageAsset.Messages != null)
		{
			for (int i = 0; i < messageAsset.Messages.Count; i++)
			{
				messages.Add(messageAsset.Messages[i].id, messageAsset.Messages[i].msg);
			}
		}
	}

	public void Unload()
	{
		messages.Clear();
	}

	public string this[string id]
	{
		get
		{
			return GetMessage(id);
		}
	}

	public string GetMessage(string id)
	{
		if (messages.ContainsKey(id))
		{
			return messages[id];
		}
		return string.Empty;
	}

	public UnityEngine.Object LoadLocalizedResource(string prefabName, Type type)
	{
		// The suffix is added straight to the name, so Prefabs/Items/key becomes
		// Prefabs/Items/key_DE; if that is missing, the plain name is loaded, and a warning is
		// logged if that also fails.
		UnityEngine.Object @object = null;
		if (!string.IsNullOrEmpty(suffix))
		{
			string path = prefabName + suffix;
			@object = Resources.Load(path, type);
			if (@object != null)
			{
				return @object;
			}
		}
		@object = Resources.Load(prefabName, type);
		if (@object == null)
		{
			Debug.LogWarning(string.Format("Localized resource \"{0}\" not found.", prefabName));
		}
		return @object;
	}


	public UnityEngine.Object LoadLocalizedItem(string skinName, Type type)
	{
		return LoadLocalizedResource(string.Format(ItemPrefabsPathTemplate, skinName), type);
	}

	public UnityEngine.Object LoadLocalizedItem(string skinName)
	{
		return LoadLocalizedItem(skinName, typeof(GameObject));
	}

	public Texture2D GetLocalizedBestiaryTexture(int pageId)
	{
		// Page ids start at 0 while file names start at 1, so page 0 loads papier1.
		return GetLocalizedBestiaryTexture(string.Format("papier{0}", pageId + 1));
	}

	public Texture2D GetLocalizedBestiaryTexture(string fileName)
	{
		string path = null;
		Texture2D texture2D = null;
		// The default language reads straight from the root folder; other languages look in the
		// dirSuffix subfolder first and then fall back to the root.
		if (string.IsNullOrEmpty(suffix))
		{
			path = string.Format("Textures/bestiariusz/{0}", fileName);
			texture2D = Resources.Load<Texture2D>(path);
			if (texture2D == null)
			{
				Debug.LogWarning(string.Format("Localized bestiary texture \"{0}\", path \"{1}\" not found", fileName, path));
			}
			return texture2D;
		}
		path = string.Format("Textures/bestiariusz/{0}/{1}", dirSuffix, fileName);
		texture2D = Resources.Load<Texture2D>(path);
		if (texture2D == null)
		{
			Debug.LogWarning(string.Format("Localized bestiary texture \"{0}\", path \"{1}\" not found...loading default", fileName, path));
			path = string.Format("Textures/bestiariusz/{0}", fileName);
			texture2D = Resources.Load<Texture2D>(path);
			if (texture2D == null)
			{
				Debug.LogWarning(string.Format("Localized bestiary texture \"{0}\", path \"{1}\" not found", fileName, path));
			}
		}
		return texture2D;
	}

	public TextAsset LoadMenuFontAsset()
	{
		TextAsset textAsset = null;
		// Language fonts live in a folder named Menu plus dirSuffix, such as Fonts/MenuDE; the
		// Fonts/Menu version is used when that folder has none.
		if (!string.IsNullOrEmpty(dirSuffix))
		{
			textAsset = Resources.Load(string.Format("Fonts/Menu{0}/font_menu", dirSuffix), typeof(TextAsset)) as TextAsset;
		}
		if (textAsset == null)
		{
			textAsset = Resources.Load("Fonts/Menu/font_menu", typeof(TextAsset)) as TextAsset;
			if (textAsset == null)
			{
				Debug.LogWarning("Menu asset not found for language " + languageId);
			}
		}
		return textAsset;
	}

	public Texture2D LoadMenuTexture()
	{
		Texture2D texture2D = null;
		// Uses the same folder lookup and fallback as LoadMenuFontAsset, here for the font page
		// texture.
		if (!string.IsNullOrEmpty(dirSuffix))
		{
			texture2D = Resources.Load(string.Format("Fonts/Menu{0}/font_menu_0", dirSuffix), typeof(Texture2D)) as Texture2D;
		}
		if (texture2D == null)
		{
			texture2D = Resources.Load("Fonts/Menu/font_menu_0", typeof(Texture2D)) as Texture2D;
			if (texture2D == null)
			{
				Debug.LogWarning("Menu texture not found for language " + languageId);
			}
		}
		return texture2D;
	}
}
