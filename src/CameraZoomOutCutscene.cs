/// <summary>
/// Starts a camera zoom out at the read speed; with wait set it stays playing until the camera's
/// IsZooming turns false, otherwise it ends on the next update.
/// </summary>
public class CameraZoomOutCutscene : Cutscene
{
	public float speed;
	public bool wait;

	public CameraZoomOutCutscene(GameBinaryReader reader) : base(reader)
	{
		speed = reader.ReadSingle();
		wait = reader.ReadBoolean();
	}

	public override void Start()
	{
		IsPlaying = wait;
		AdventureScene.Instance.adventureCamera.SetZoomOut(speed);
	}

	public override bool Update()
	{
		if (IsPlaying)
		{
			IsPlaying = AdventureScene.Instance.adventureCamera.IsZooming;
		}

		return base.Update();
	}
}
