/*
 * A collectible power orb. Touching it, once the required variable is set for orbs that need it,
 * disables its colliders, plays a sound and the take animation. An animation event then credits
 * the power, records the item as taken and hides the orb. Swipes and touch release do nothing.
 */
using UnityEngine;

public class PowerBallAdventureItem : AdventureItem {

    public AdventureManager.PowerType powerType;

    // Animacje
    public Animation takeAnimation;
    public OnAnimationEvent takeEvent;
    public AnimationClip takeClip;

    // choda tylko gdy ma telekizene
    public bool needTelekizena = false;

    override protected void Awake() {
        base.Awake();
        // Without a takeEvent, OnBallTaken is never triggered from this class and the pick-up is
        // not credited.
        if (takeEvent != null)
            takeEvent.onAnimationEvent += OnBallTaken;
    }

    override public void OnTouchDown(BroadcastCollider broadcastCollider) {
        if (needTelekizena && AdventureManager.Instance.GetVariable(30136) != 1)
            return;
        TakeBall();
    }

    override public void OnTouchUp(BroadcastCollider broadcastCollider) {
    }

    override public int OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider) {
        return -1;
    }

    override public void OnSwipeFail(string failVariable, BroadcastCollider broadcastCollider) {

    }

    void TakeBall() {
        // Colliders are switched off first so further touches cannot start the pick-up again while
        // the animation plays.
        for (int i = 0; i < Colliders.Length; i++) {
            Colliders[i].GetComponent<Collider>().enabled = false;
        }
        // dzwiek zabrania kuli
        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "kula-znalezienie");
        if (takeClip != null) {
            takeAnimation.Play(takeClip.name);
        } else {
            takeAnimation.Play();
        }

    }

    public void OnBallTaken(int param) {
        AdventureScene.Instance.IncPower(powerType, 1);
        // we're setting current ball as taken, so we won't create it again
        AdventureManager.Instance.SetVariable(ItemId, AdventureItemState.Taken);

        gameObject.SetActive(false);
        // Variable 30141 guards cutscene 6, so the cutscene is queued only for the first such orb.
        if (needTelekizena && AdventureManager.Instance.GetVariable(30141) == 0) {
            AdventureManager.Instance.SetVariable(30141, 1);
            CutsceneManager.Instance.QueueCutscene(6);
        }
            

    }
}
