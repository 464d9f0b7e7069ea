/*
 * Restricts a camera to a sub-rectangle of the screen while keeping the scene where it would
 * appear full-screen, so only that window of the image is drawn.
 */
using UnityEngine;

public class Scyzoryki : MonoBehaviour {

   

    public Rect scissorsRect = new Rect(0f, 0f, 1f, 1f);

   

    public static void SetScissor(Camera kamera, Rect newRect) {
       
        // Width and height are cut so the rectangle ends at the viewport's right and top edges.
        newRect.width = Mathf.Min(1 - newRect.x, newRect.width);
        newRect.height = Mathf.Min(1 - newRect.y, newRect.height);
       
        kamera.rect = new Rect(0f, 0f, 1f, 1f);
        kamera.ResetProjectionMatrix();
        Matrix4x4 cullingMatrix = kamera.projectionMatrix;
       
        kamera.rect = newRect;
        // Example: rect (0.5, 0, 0.5, 1) gives scale 2 and offset 1 here, then offset -2 below, so
        // x maps to 2x - 1. The screen centre, x = 0, lands on the sub-viewport's left edge, and x
        // = 1 lands on its right edge.
        Matrix4x4 mirrorMatrix = Matrix4x4.TRS(new Vector3(1f / newRect.width - 1f, (1f / newRect.height - 1f), 0f), Quaternion.identity, new Vector3(1f / newRect.width, 1f / newRect.height, 1f));
        Matrix4x4 translatorMatrix = Matrix4x4.TRS(new Vector3(-newRect.x * 2f / newRect.width, -newRect.y * 2f / newRect.height, 0f), Quaternion.identity, Vector3.one);
        kamera.projectionMatrix = translatorMatrix * mirrorMatrix * cullingMatrix;
    }

	// Use this for initialization
	void Start () {
		SetScissor(GetComponent<Camera>(), scissorsRect);
	}

    public void ClampRect() {
        // Keeps each field of scissorsRect within 0 to 1.
        scissorsRect.x = Mathf.Clamp(scissorsRect.x, 0f, 1f);
        scissorsRect.y = Mathf.Clamp(scissorsRect.y, 0f, 1f);
        scissorsRect.width = Mathf.Clamp(scissorsRect.width, 0f, 1f);
        scissorsRect.height = Mathf.Clamp(scissorsRect.height, 0f, 1f);

    }
}
