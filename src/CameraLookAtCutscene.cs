/*
 * Points the camera at an object found by path, with zoom, speed and an absolute flag. With wait
 * set, the step keeps playing while the camera reports IsAproachingAt.
 */
using UnityEngine;

public class CameraLookAtCutscene : Cutscene
{
	public string objPath;
	public float speed;
	public float zoom;
	public bool wait;
	public bool absolute;

	public CameraLookAtCutscene(GameBinaryReader reader) : base(reader)
	{
		objPath = reader.ReadString();
		zoom = reader.ReadSingle();
		speed = reader.ReadSingle();
		wait = reader.ReadBoolean();

		absolute = reader.ReadBoolean();
	}

	public override void Start()
	{

		IsPlaying = wait;


		// An empty path skips LookAt, so with wait set the step lasts only as long as the camera
		// was already approaching.
		if (!string.IsNullOrEmpty(objPath))
		{
			var obj = GameObject.Find(objPath);
			AdventureScene.Instance.adventureCamera.LookAt(obj.transform, zoom, speed, absolute);
		}
	}

	public override bool Update()
	{
		if (IsPlaying)
		{
			IsPlaying = AdventureScene.Instance.adventureCamera.IsAproachingAt;
		}

		return base.Update();
	}
}
