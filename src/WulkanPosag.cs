/*
 * Rotates a statue according to gameplay variable 30292 and keeps its direction in
 * Data.State.value. OnInitialize applies the stored value to the rotator. RotateMe turns the hero
 * to face the statue, plays a cutscene and rotates the statue right or left after a delay.
 */
using UnityEngine;

public class WulkanPosag : AdventureItem
{
    public WulkanPosagRotator rotator;

    public override void OnInitialize()
    {
        base.OnInitialize();
        rotator.Set_Rot(Data.State.value);
    }

    public override int OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider)
    {
        return base.OnSwipeSuccess(successVariable, broadcastCollider);
    }

    public override void OnSwipeFail(string failVariable, BroadcastCollider broadcastCollider)
    {
        base.OnSwipeFail(failVariable, broadcastCollider);
    }

    public void RotateMe(string s, int i) {
        // A value of 1 turns right after 0.5 s, and 2 turns left after 0.9 s. Other values do
        // nothing.
        if (AdventureManager.Instance.GetVariable(30292) == 1) {
            Invoke("RR", 0.5f);
            rotator.violett.LookAt(rotator.transform, false);
            CutsceneManager.Instance.PlayCutsceneChecked(44);
        }
        if (AdventureManager.Instance.GetVariable(30292) == 2) {
            Invoke("RL", 0.9f);
            rotator.violett.LookAt(rotator.transform, false);
            CutsceneManager.Instance.PlayCutsceneChecked(43);
        }
    }

    void RR() {
        AdventureScene.Instance.soundSystem.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "11/obrot_kamien");
        rotator.Rot_Right();
        // Storing the new direction lets OnInitialize apply it again.
        Data.State.value = rotator.GetDirectionVal;
    }

    void RL() {
        AdventureScene.Instance.soundSystem.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "11/obrot_kamien");
        rotator.Rot_Left();
        Data.State.value = rotator.GetDirectionVal;
    }
}
