/*
 * Plays a named sound through SoundSystem for positive ids, or calls the assigned SoundPlayer for
 * id 0 or below. Without a player, every id uses clipName.
 */
using UnityEngine;

public class AnimationPlaySfx : MonoBehaviour
{
    public AnimationPlaySfx()
    {
    }

    public void PlaySfx(int id)
    {
        if (this.player == null || id > 0)
        {
            SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, this.clipName[id]);
        }
        else
        {
            this.player.Play();
        }
    }

    public string[] clipName;
    public SoundPlayer player;
}
