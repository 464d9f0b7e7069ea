/*
 * Builds a StreamingAssets path for a video and hands it to VidHasChanged subscribers.
 */
using UnityEngine;
using System;

public static class MovieManager
{
    public static event Action<string> VidHasChanged;

    public static void StartVideo(string filename)
    {
        var path = "Data/StreamingAssets/" + filename;

        Debug.Log(path);
        try {
            // Time and audio are paused only when a handler exists; if a handler throws, the
            // exception is logged and the pause is skipped.
            if (VidHasChanged != null)
            {
                VidHasChanged(path);
                Time.timeScale = 0;
                AudioListener.pause = true;
            }

        } catch(Exception exp){
            Debug.Log(exp.ToString());
        }
    }
}
