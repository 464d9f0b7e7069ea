/*
 * Plays a sound for an id only when the matching animation state is enabled and dominant in the
 * blend.
 */
using UnityEngine;

public class AnimationPlaySfxFromNPC : MonoBehaviour
{
    public AnimationPlaySfxFromNPC()
    {
    }

    public void PlaySfxClip(int id)
    {
        // A weight above 0.5 is required, so a clip that is fading out or only weakly blended does
        // not trigger its sound. An assigned player always wins over clipName.
        if (base.GetComponent<Animation>()[this.animationClipName[id]].enabled && base.GetComponent<Animation>()[this.animationClipName[id]].weight > 0.5f)
        {
            this.PlaySfx(id);
        }
    }

    private void PlaySfx(int id)
    {
        if (this.player == null)
        {
            SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, this.clipName[id]);
        }
        else
        {
            this.player.Play();
        }
    }

    public string[] clipName;
    public string[] animationClipName;
    public SoundPlayer player;
}
