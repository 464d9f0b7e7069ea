/*
 * Implements IPlatform for Android. It handles Google Play Games sign-in and achievement reporting
 * through Unity's Social API, save paths under Application.persistentDataPath, file operations and
 * the system language. Initialize activates Play Games and builds the achievements array from
 * gameCenterAchievmentsIds, and SetAchievement, ResetAchievements and the getters need that array.
 * Authenticate and AuthenticateCallback share _authInProgress and _authComplete to hold one
 * pending sign-in callback. The file helpers catch and log exceptions, returning false or doing
 * nothing instead of throwing. Shutdown clears state and raises GameShutdown at most once.
 */
using GooglePlayGames;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AndroidPlatform : MonoBehaviour, IPlatform
{
	/// <summary>
	/// GetSaveGamesFiles filters on SlotSuffix, and both slot and temp-slot files end with it.
	/// </summary>
	public static readonly string SlotSearchPattern = "*.ViolettSaveGame";
	public static readonly string SlotSuffix = ".ViolettSaveGame";
	
	public static string SlotDirectory {
		get { return Application.persistentDataPath; }
	}

	/// <summary>
	/// Example: slot 3 formats to persistentDataPath + "/Slot_3.ViolettSaveGame", and its temp form
	/// to "/SlotTMP_3.ViolettSaveGame".
	/// </summary>
	public static string SlotPathTemplate {
		get { return SlotDirectory + "/Slot_{0}.ViolettSaveGame"; }
	}

	public static string SlotTempPathTemplate {
		get { return SlotDirectory + "/SlotTMP_{0}.ViolettSaveGame"; }
	}

	public static string ProfileSavePath {
		get { return SlotDirectory + "/Violett.prefs"; }
	}

	public static string ProfileTempPath {
		get { return SlotDirectory + "/Violett.temp"; }
	}

	public PlatformAchievement[] achievements;

	protected PlayGamesPlatform _platform;
	private bool _shutdownsend = false;

	/// <summary>
	/// Callback for the pending sign-in; it is cleared before it is invoked.
	/// </summary>
	System.Action<bool> _authComplete = null;
	
	protected bool _authInProgress = false;

	private PlatformStatus _status = PlatformStatus.NotInitialized;

	public bool IsAvailable
	{
		get { return true; }
	}

	public void Initialize(System.Action<bool> initComplete)
	{
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
			
		_platform = PlayGamesPlatform.Instance;
		_status = PlatformStatus.Initalized;
			
		// The entry at index i gets AchievementType i + 1, so type 1 maps to the first id.
		achievements = new PlatformAchievement[gameCenterAchievmentsIds.Length];
		for (int i = 0; i < gameCenterAchievmentsIds.Length; i++)
		{
			achievements[i] = new PlatformAchievement((AchievementType)(i + 1), gameCenterAchievmentsIds[i]);
		}
		
		if (initComplete != null)
		{
			// Reported synchronously, with nothing waiting on Play Games.
			initComplete(true);
		}
	}

	public void SignOut()
	{
		if (_platform != null)
		{
			_platform.SignOut();
		}
	}

	public void Shutdown()
	{
		// Cleanup when app shuts down
		_status = PlatformStatus.NotInitialized;

		achievements = new PlatformAchievement[0];
		
		// _shutdownsend is never reset, so GameShutdown fires at most once per instance even if
		// Shutdown runs again; exceptions from handlers are logged, not rethrown.
		if (!_shutdownsend)
		{
			_shutdownsend = true;
			try
			{
				if (GameShutdown != null)
				{
					GameShutdown();
				}
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
			}
		}

		// After this, SignOut and SingOut do nothing.
		_platform = null;
	}

	public void SingOut()
	{
		if (_platform != null)
		{
			_platform.SignOut();
		}
	}

	public bool AuthenticationInProgress
	{
		get { return _authInProgress; }
	}

	public bool Authenticated
	{
		get { return Social.localUser.authenticated; }
	}

	public void Authenticate(System.Action<bool> authComplete)
	{
		// A call made while a sign-in is pending gets true at once and is not tied to the pending
		// result.
		if (_authInProgress)
		{
			if (authComplete != null)
			{
				authComplete(true);
			}
			return;
		}

		// If the user is already authenticated, no callback is invoked.
		if (Social.localUser == null || !Social.localUser.authenticated)
		{
			_authInProgress = true;
			_authComplete = authComplete;
			
			Social.localUser.Authenticate(AuthenticateCallback);
		}
	}

	public void AuthenticateCallback(bool status)
	{
		if (_authComplete != null)
		{
			// The field is cleared before the callback runs, so a callback that calls Authenticate
			// again is not overwritten. _authInProgress is still true at that moment, so such a
			// call gets true immediately.
			var actionAuthComplete = _authComplete;
			_authComplete = null;
			
			actionAuthComplete(status);
		}
		_authInProgress = false;
	}

	public void ReadAchievements(System.Action<bool> achievementsRead)
	{
		if (achievementsRead != null)
		{
			achievementsRead(true);
		}
	}

	public void SetAchievement(AchievementType achievement, System.Action<bool> achievementSendComplete, bool state = true)
	{
		// AchievementType must lie in 1..achievements.Length; the local flag is set whether or not
		// the report succeeds.
		achievements[((int)achievement) - 1].achieved = state;
		
		if (state == true)
		{
			// Only unlocking is reported, as 100% progress. The result is ignored, and
			// achievementSendComplete gets true without waiting for it.
			Social.ReportProgress(achievements[((int)achievement) - 1].id, 100.0f, (result) =>
			{
			});
		}
		
		if (achievementSendComplete != null)
		{
			achievementSendComplete(true);
		}
	}

	public void ResetAchievements (System.Action<bool> resetComplete)
	{
		// Entries are rebuilt with their table ids, and nothing is sent to Play Games.
		for (int i = 0; i < gameCenterAchievmentsIds.Length; i++)
		{
			achievements[i] = new PlatformAchievement((AchievementType)(i + 1), gameCenterAchievmentsIds[i]);
		}
		
		if (resetComplete != null)
		{
			resetComplete(true);
		}
	}

	public IPlatformAchievement[] GetAchievements()
	{
		return achievements;
	}

	public int GetAchivementsCount()
	{
		return achievements.Length;
	}

	public string GetSaveGameFilePath(int slot, bool temp = false)
	{
		return String.Format(temp ? SlotTempPathTemplate : SlotPathTemplate, slot);
	}

	public string GetViolettPrefsPath(bool temp = false)
	{
		return temp ? ProfileTempPath : ProfileSavePath;
	}

	/// <summary>
	/// Exceptions are logged and reported as a missing file.
	/// </summary>
	public bool IsFileExists(string fileName)
	{
		var fileExists = false;
	
		try
		{
			fileExists = File.Exists(fileName);
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
		}

		return fileExists;
	}

	public bool ReadFile(string fileName, out byte[] data)
	{
		// data stays null when the read fails.
		data = null;

		var result = false;

		try
		{
			data = File.ReadAllBytes(fileName);
			result = true;
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
		}
		
		return result;
	}

	public bool WriteFile(string fileName, byte[] data)
	{
		var result = false;

		try
		{
			File.WriteAllBytes(fileName, data);
			result = true;
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
		}

		return result;
	}

	public bool OpenURL(string url)
	{
		Application.OpenURL(url);
		return true;
	}

	public void DeleteFile(string filePath)
	{
		try
		{
			File.Delete(filePath);
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
		}
	}

	public void MoveFile(string srcFilePath, string dstFilePath)
	{
		try
		{
			File.Move(srcFilePath, dstFilePath);
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
		}
	}

	public void CopyFile(string srcFilePath, string dstFilePath)
	{
		try
		{
			// Deleting first lets the copy replace an existing destination, because File.Copy
			// without overwrite throws on an existing file.
			if (File.Exists(dstFilePath))
			{
				File.Delete(dstFilePath);
			}
			
			File.Copy(srcFilePath, dstFilePath);
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
		}
	}

	public bool ShouldWriteTempFirst {
		get { return true; }
	}

	public string[] GetSaveGamesFiles()
	{
		var files = new List<string>();

		// Directory.GetFiles is outside any try, so errors listing the directory reach the caller.
		var items = Directory.GetFiles(SlotDirectory);
		for (var i = 0; i < items.Length; i++)
		{
			if (items[i].EndsWith(SlotSuffix))
			{
				files.Add(items[i]);
			}
		}
		return files.ToArray();
	}

	public event GameShutdownEventHandler GameShutdown;

	public PlatformStatus Status
	{
		get { return _status; }
	}

	public GamePlatform Platform
	{
		get { return GamePlatform.Android; }
	}

	public bool IsPlatform(GamePlatform platform)
	{
		// Flag test that is true when every bit of platform is also set in Android; a value with
		// no bits set also returns true.
		return (Platform & platform) == platform;
	}

	public bool EnableTheadedSave
	{
		get { return true; }
	}

	public MovieQuality MovieQuality
	{
		get
		{
			// Quality level 2 selects High; every other level gets Low.
			if (QualitySettings.GetQualityLevel() == 2)
			{
				return global::MovieQuality.High;
			}
			return global::MovieQuality.Low;
		}
	}

	public int Language
	{
		get { return GetLanguage(); }
	}

	public int GetLanguage()
	{
		// Maps the device language to the game's language index; unlisted languages get 0.
		switch (Application.systemLanguage)
		{
			case SystemLanguage.German:
				return 1;
			case SystemLanguage.French:
				return 3;
			case SystemLanguage.Italian:
				return 4;
			case SystemLanguage.Spanish:
				return 2;
			case SystemLanguage.Russian:
				return 5;
			case SystemLanguage.Japanese:
				return 7;
			case SystemLanguage.Polish:
				return 6;
			default:
				return 0;
		}
	}

	/// <summary>
	/// Order matters, because Initialize gives the entry at index i AchievementType i + 1.
	/// </summary>
	public static string[] gameCenterAchievmentsIds = 
	{
		"ACHIEVEMENT_ID_PLACEHOLDER_01",
		"ACHIEVEMENT_ID_PLACEHOLDER_02",
		"ACHIEVEMENT_ID_PLACEHOLDER_03",
		"ACHIEVEMENT_ID_PLACEHOLDER_04",
		"ACHIEVEMENT_ID_PLACEHOLDER_05",
		"ACHIEVEMENT_ID_PLACEHOLDER_06",
		"ACHIEVEMENT_ID_PLACEHOLDER_07",
		"ACHIEVEMENT_ID_PLACEHOLDER_08",
		"ACHIEVEMENT_ID_PLACEHOLDER_09",
		"0xf0f0f0f0f0",
		"ACHIEVEMENT_ID_PLACEHOLDER_11",
		"ACHIEVEMENT_ID_PLACEHOLDER_12",
		"ACHIEVEMENT_ID_PLACEHOLDER_13",
		"ACHIEVEMENT_ID_PLACEHOLDER_14",
		"ACHIEVEMENT_ID_PLACEHOLDER_15",
		"ACHIEVEMENT_ID_PLACEHOLDER_16",
		"ACHIEVEMENT_ID_PLACEHOLDER_17",
		"ACHIEVEMENT_ID_PLACEHOLDER_18",
		"ACHIEVEMENT_ID_PLACEHOLDER_19",
		"ACHIEVEMENT_ID_PLACEHOLDER_20",
		"ACHIEVEMENT_ID_PLACEHOLDER_21",
		"ACHIEVEMENT_ID_PLACEHOLDER_22",
		"ACHIEVEMENT_ID_PLACEHOLDER_23"
	};
}
