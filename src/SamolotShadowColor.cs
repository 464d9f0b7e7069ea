/*
 * While updateColor is set, rewrites the material color every frame with the alpha field, keeping
 * the RGB values read once in Awake.
 */
using UnityEngine;

public class SamolotShadowColor : MonoBehaviour
{
	private void Awake()
	{
		this.newColor = base.GetComponent<Renderer>().material.color;
	}

	private void Update()
	{
		if (this.updateColor)
		{
			this.newColor.a = this.alpha;
			base.GetComponent<Renderer>().material.color = this.newColor;
		}
	}

	public bool updateColor;

	private Color newColor;

	public float alpha = 1f;
}
