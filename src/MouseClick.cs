/*
 * On each left mouse click, logs the camera ray through the cursor's screen position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MouseClick : MonoBehaviour
{
    public Camera cam;

    private void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            Debug.Log(cam.ScreenPointToRay(Input.mousePosition));
        }
    }
}
