/*
 * Zooms the camera in on an object found by path at the given zoom and speed. With wait set, the
 * step keeps playing until the camera stops reporting IsZooming.
 */
using UnityEngine;

public class CameraZoomInCutscene : Cutscene
{
	public string objPath;
	public float zoom;
	public float speed;
	public bool wait;

	public CameraZoomInCutscene(GameBinaryReader reader) : base(reader)
	{
		objPath = reader.ReadString();
		zoom = reader.ReadSingle();
		speed = reader.ReadSingle();
		wait = reader.ReadBoolean();
	}

	public override void Start()
	{
		IsPlaying = wait;


		if (!string.IsNullOrEmpty(objPath))
		{
			var obj = GameObject.Find(objPath);
			AdventureScene.Instance.adventureCamera.SetZoomIn(obj.transform, zoom, speed);
		}
	}

	public override bool Update()
	{
		if (IsPlaying)
		{
			// Once IsZooming reads false, IsPlaying stays false and base.Update finalizes the
			// step.
			IsPlaying = AdventureScene.Instance.adventureCamera.IsZooming;
		}

		return base.Update();
	}
}
