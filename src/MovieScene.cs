/*
 * Plays the cutscene named by AdventureManager as a full-screen movie, then returns to
 * backLocation by way of the loading scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MovieScene : MonoBehaviour
{
    void Awake()
    {
        Platform.Initialize();
    }

    IEnumerator Start()
    {
        // IsTheEnd is set only when the movie name contains "outro", in any letter case.
        ViolettMenuScene.IsTheEnd = AdventureManager.Instance.MovieName.ToLower().Contains("outro");

        // Only the extension changes: "name.ogv" becomes "name.mp4".
        var movie =
           Path.ChangeExtension(
               AdventureManager.Instance.MovieName, ".mp4");

        yield return new WaitForSeconds(0.1f);
        Debug.Log("Playing movie " + movie);
        Handheld.PlayFullScreenMovie(movie, Color.black, FullScreenMovieControlMode.CancelOnInput);
        yield return new WaitForSeconds(0.1f);

        AdventureManager.Instance.SetLocation(Location.Movie, AdventureManager.Instance.backLocation, Location.Empty);
        SceneManager.LoadScene("loading");
    }
}
