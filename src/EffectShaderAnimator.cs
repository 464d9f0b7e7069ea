/*
 * Feeds the renderer's material instance a _frameTime that starts at zero and falls by Speed per
 * second, reading -2 after two seconds at Speed 1.
 */
using UnityEngine;
public class EffectShaderAnimator : MonoBehaviour
{
	private float currentTime;
	private Material mat;
	public float Speed = 1f;
	private void Start()
	{
		mat = base.gameObject.GetComponent<Renderer>().material;
	}
	private void Update()
	{
		mat.SetFloat("_frameTime", currentTime);
		currentTime -= Speed * Time.deltaTime;
	}
}
