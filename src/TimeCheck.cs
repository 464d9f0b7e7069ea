/*
 * Logs the cutscene's current position under a label, for timing checks.
 */
using UnityEngine;

/// <summary>
/// sprawdza czas aktualnie odtwarzanej kwestii
/// </summary>
public class TimeCheck : MonoBehaviour
{
    /// <summary>
    /// Reads the first CutsceneController found. While a take plays it recomputes globalTime plus
    /// state.time; otherwise it uses the last currentTime drawn by OnGUI.
    /// </summary>
    public void CheckCurrentTime(string testName)
    {
        var _cutscene =
            FindObjectOfType( typeof( CutsceneController ) ) as CutsceneController;

        var time = _cutscene.currentTime;
        if (_cutscene.state!=null && _cutscene.state.enabled)
        {
            time = _cutscene.globalTime + _cutscene.state.time;
        }

        Debug.Log(testName+": "+time);
    }
}
