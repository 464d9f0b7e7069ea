/*
 * Logs the projection matrix of the assigned camera, or of Camera.main when none is set, when the
 * 1 key is pressed.
 */
using UnityEngine;

public class GetRuntimeInfo : MonoBehaviour
{
	public Camera cam; // set me please


	void Start()
	{
		if (cam == null)
		{
			cam = Camera.main;
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			DumpMatrixes();
		}
	}

	void DumpMatrixes()
	{
		Debug.Log(cam.projectionMatrix);
	}
}
