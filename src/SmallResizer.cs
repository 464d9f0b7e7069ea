/*
 * Rescales this object's initial local x by the screen aspect ratio, clamped to
 * CameraCourtains.MAX_ASPECT and divided by 1.66.
 */
using UnityEngine;

public class SmallResizer : MonoBehaviour {
    Vector3 initPos = Vector3.zero;
    void Awake()
    {
        initPos = transform.localPosition;
        
    }
    void Start()
    {
        Resize(Screen.currentResolution, Screen.fullScreen);
    }
    public void OnResolutionChnaged(Resolution res, bool fullscreen)
    {
        Resize(res, fullscreen);
    }
    public void Resize(Resolution res, bool fullscreen)
    {
        float x = Screen.width;
        float y = Screen.height;
        Vector3 pos = initPos;
        // At 1920x1080 the aspect is about 1.78, so x grows by roughly 1.07 if the clamp allows
        // it.
        pos.x = ((pos.x) * ((Mathf.Clamp(x / y, 0f, CameraCourtains.MAX_ASPECT)) / 1.66f));
        transform.localPosition = pos;
    }
}
