/*
 * Pushes tiling_y into the material's "_tiltingy" float on Awake; WaterHide deactivates the
 * object.
 */
using UnityEngine;

public class BudowaWaterDeactivator : MonoBehaviour {

	public float tiling_y = 1f;

    private void Awake()
    {
        Material waterMat = GetComponent<Renderer>().material;
        waterMat.SetFloat("_tiltingy", tiling_y);
    }

    public void WaterHide () {

        gameObject.SetActive(false);
	}
	
	
}
