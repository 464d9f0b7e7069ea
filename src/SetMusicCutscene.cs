/*
 * Reads a music name from the script; Start sets it as the looping music and finishes at once.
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
		SoundSystem.Instance.SetMusic(SoundSystem.SoundPlayFlags.Music | SoundSystem.SoundPlayFlags.Repeat, musicName);
	}

	public string musicName;
}
