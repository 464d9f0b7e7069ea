/*
 * Synchronized cutscene step bound to a scene object named in the stream. It plays only when a
 * WiezaWinda was found on that object, and leaves sync and finalize handling to the base class.
 */
using UnityEngine;

public class WiezaElevatorCutscene : SynchronizedCutscene
{
	public WiezaWinda elevator;

	public WiezaElevatorCutscene(GameBinaryReader reader) : base(reader)
	{
		string winda = reader.ReadString();
		GameObject windaObject = GameObject.Find(winda);
		elevator = windaObject != null ? windaObject.GetComponent<WiezaWinda>() : null;
	}

	public override void Start()
	{
		base.Start();

		if(elevator == null)
		{
			IsPlaying = false;
		}
	}

	public override void OnSync(bool preSync)
	{
		base.OnSync(preSync);
	}

	public override void FinalizeCutscene()
	{
		base.FinalizeCutscene();
	}
}
