/*
 * Gives the camera a follow target found by path, with speed, zoom and an immediate flag, and
 * finishes at once; an empty path leaves the camera unchanged.
 */
using UnityEngine;

public class CameraFollowTargetCutscene : Cutscene
{
	public string objPath;
	public float speed;
	public bool now;
	public float zoom;

	public CameraFollowTargetCutscene(GameBinaryReader reader) : base(reader)
	{
		objPath = reader.ReadString();
		speed = reader.ReadSingle();
		now = reader.ReadBoolean();
		zoom = reader.ReadSingle();
	}

	public override void Start()
	{
		IsPlaying = false;

		if (!string.IsNullOrEmpty(objPath))
		{
			var obj = GameObject.Find(objPath);
			AdventureScene.Instance.adventureCamera.SetFollowTarget(obj.transform, speed, zoom, now);
		}
	}
}
