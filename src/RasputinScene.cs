/*
 * Plays the bridge sound only while the NPC controller walks the navmesh and Violett is flagged as
 * on the bridge; the flag is restored from variable 30278 on entry. Otherwise the sound is stopped
 * and its position saved for resuming.
 */
using UnityEngine;

public class RasputinScene : AdventureScene
{
    public NPCController npcController;
    public SoundPlayer mostekSound;

    bool violettNaMostku;
    float mostekTime;

    public override void Update()
    {
        base.Update();

        if (Input.GetKeyDown(KeyCode.Alpha1))
            CutsceneManager.Instance.PlayCutscene(40);

        if (npcController.state == NPCController.State.NavmeshWalk && violettNaMostku)
        {
            PlayMostekSound();
        }
        else if (mostekSound.IsPlaying && mostekSound.FadeState != FadeType.FadeOut)
        {
            // The position is saved 0.5 s ahead and reapplied after Play. This step is skipped
            // while the sound is already fading out, so the saved position is not overwritten.
            mostekTime = mostekSound.audioSource.time + 0.5f;
            mostekSound.Stop(true);
        }
    }

    public override int OnBeforeEnter(bool play)
    {
        ViolettMostek(string.Empty, AdventureManager.Instance.GetVariable(30278));

        return -1;
    }

    public void ViolettMostek(string s, int p)
    {
        // Only 0 and 1 change the flag; any other value leaves it as it was.
        if(p == 0)
        {
            violettNaMostku = false;
        }

        if(p == 1)
        {
            violettNaMostku = true;
        }
    }

    void PlayMostekSound()
    {
        if(!mostekSound.IsPlaying)
        {
            mostekSound.Play();
            mostekSound.audioSource.time = mostekTime;
        }
    }
}
