/*
 * Letterbox curtains. Lives on the persistent platform object, where Platform.Initialize creates
 * it once through Initialize. Every camera handed to SetCamera keeps an aspect of at most
 * MAX_ASPECT: on a wider screen its viewport is narrowed to that aspect and centred, leaving bars at
 * the sides, and on a screen no wider than that it covers the whole screen. OnResolutionChanged
 * fits the cameras again to the new screen size.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraCourtains : MonoBehaviour
{
    /// <summary>
    /// Widest aspect a curtained camera shows: 16 / 9, the same cap as Platform's.
    /// </summary>
    public const float MAX_ASPECT = Platform.MAX_ASPECT;

    public static CameraCourtains Instance { get; private set; }

    /// <summary>
    /// Cameras handed to SetCamera. Those destroyed with their scene are dropped on the next
    /// resolution change.
    /// </summary>
    List<Camera> cameras = new List<Camera>();

    public static void Initialize(GameObject host)
    {
        Instance = host.AddComponent<CameraCourtains>();
    }

    /// <summary>
    /// Fits the camera to the current screen at once and again on every resolution change.
    /// </summary>
    public void SetCamera(Camera camera)
    {
        cameras.Add(camera);
        Fit(camera);
    }

    /// <summary>
    /// Callers switch the resolution a frame earlier, so Screen already has the new size that the
    /// cameras are fitted to.
    /// </summary>
    public void OnResolutionChanged(Resolution res, bool fullscreen)
    {
        cameras.RemoveAll(c => c == null);
        for (int i = 0; i < cameras.Count; i++)
        {
            Fit(cameras[i]);
        }
    }

    /// <summary>
    /// For example, 2560x1080 has an aspect of 2.37, so the viewport is 1.78 / 2.37 = 0.75 of the
    /// width wide and starts at 0.125; 1920x1080 and 1024x768 get the full screen.
    /// </summary>
    void Fit(Camera camera)
    {
        float aspect = (float)Screen.width / Screen.height;
        Rect rect = new Rect(0f, 0f, 1f, 1f);
        if (aspect > MAX_ASPECT)
        {
            float width = MAX_ASPECT / aspect;
            rect = new Rect((1f - width) * 0.5f, 0f, width, 1f);
        }
        camera.rect = rect;

        if (DebuggerLog.CameraCourtains)
        {
            Debug.Log("CameraCourtains " + camera.name + " " + Screen.width + "x" + Screen.height + " " + rect);
        }
    }
}
