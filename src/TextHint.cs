/*
 * Developer-only overlay that lists the hints under a "Cheats:" heading in a TextMesh, and
 * deactivates itself outside developer mode.
 */
using UnityEngine;

public class TextHint : MonoBehaviour
{
	public string[] hints;
    private TextMesh textMesh;

    private Vector3 position = new Vector3(-78.0f, 35.0f, 1.0f);
    
	void Start ()
	{
		if (!AdventureManager.IsDeveloper) {
            gameObject.SetActive(false);
		    return;
        }
        // Reuses a TextMesh already on the object, or adds one.
        if ((textMesh = GetComponent<TextMesh>()) == null) textMesh = gameObject.AddComponent<TextMesh>();

        var screenW = Screen.width;
        var screenH = Screen.height;

        // x scales with the aspect ratio divided by 1.66: at 1920x1080 the factor is about 1.07,
        // moving x from -78 to about -83.5.
        position.x = position.x * (screenW/((float)(screenH))/1.66f);
        textMesh.fontSize = 20;
        textMesh.transform.localPosition = position;
        textMesh.text = "Cheats:";
	    for (int i=0; i< hints.Length; i++)
	    {
            textMesh.text = string.Format("{0}\n{1}", textMesh.text, hints[i]);
	    }
	}
}
