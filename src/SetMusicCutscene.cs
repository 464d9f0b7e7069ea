/*
 * Reads a music name from the script; Start marks the step finished at once.
 */
using UnityEngine;

public class SetMusicCutscene : Cutscene
{
	
	public SetMusicCutscene(GameBinaryReader reader) : base(reader) {
		musicName = reader.ReadString();
	}

	public override void Start()
    {
		IsPlaying = false;
		Debug.LogWarning("SetMusicCutscene needs implementation");
	}

	public string musicName;
}
