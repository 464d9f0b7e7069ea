// Plugin stand-in: the Google Play OBB downloader; not on Android here, expansion files are looked for under persistentDataPath and never fetched.
using System.IO;
using UnityEngine;

public class GooglePlayDownloader
{
    public static bool RunningOnAndroid()
    {
        return false;
    }

    public static string GetExpansionFilePath()
    {
        return Path.Combine(Application.persistentDataPath, "Android", "obb");
    }

    // The main expansion file (main.<version>.<package>.obb) in that folder, or null when there is none.
    public static string GetMainOBBPath(string expansionFilePath)
    {
        if (expansionFilePath == null || !Directory.Exists(expansionFilePath))
        {
            return null;
        }
        string[] files = Directory.GetFiles(expansionFilePath, "main.*.obb");
        return files.Length > 0 ? files[0] : null;
    }

    public static void FetchOBB()
    {
        // Nothing to download from.
    }
}
