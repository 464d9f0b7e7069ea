/*
 * Walks the hero up a ladder path and back down a second path that ends where the climb began.
 * MoveToLadder pins both ends, disables the hero controller and the NPC scale channel, and starts
 * the first curve. ReachedNode plays a cutscene and, after 0.8 s, MoveDown switches to the second
 * curve. ReachedNode2 then leads to BackToNormal, which undoes all the hooks.
 */
using UnityEngine;

public class WulkanLadder : AdventureItem {
    public NPCController ctrl;
    public CurvePaths curve;
    public CurvePaths curve2;

    CurvePathMover mover;

    int customAnimationId;
    int customAnimation;

    AdventureNPC advNPC;

    public override void OnInitialize() {
        base.OnInitialize();

        advNPC = ctrl.GetComponent<AdventureNPC>();
    }

    public void MoveToLadder(string s, int i) {
        mover = ctrl.GetComponent<CurvePathMover>();
        // The climb starts and the descent ends at the hero's current position, so the hero
        // returns to the same spot.
        curve.waypoints[0].transform.position = ctrl.transform.position;
        curve2.waypoints[curve2.waypoints.Count - 1].transform.position = ctrl.transform.position;
        ctrl.Reset();

        ctrl.AnimatorUpdated += OnAnimationUpdate;
        ctrl.ObjectUpdated += OnObjectUpdate;
        ctrl.DisableController();

        advNPC.EnablePropertiesChannel(ChannelType.Scale, false);

        // Only one Reached handler is attached at a time, because MoveDown swaps ReachedNode for
        // ReachedNode2.
        mover.Reached += ReachedNode;

        mover.curvePaths.Add(curve);

        customAnimationId = Animator.StringToHash("CustomAnimation");
        customAnimation = 120;
        ctrl.Animator.SetInteger(customAnimationId, customAnimation);
    }

    public void ReachedNode() {
        if (mover.curvePath == null) {
            CutsceneManager.Instance.PlayCutsceneChecked(25);
            customAnimation = 52;
            ctrl.Animator.SetInteger(customAnimationId, customAnimation);
            Invoke("MoveDown", 0.8f);
            return;
        }

    }

    public void MoveDown() {
        mover.Reached -= ReachedNode;
        mover.Reached += ReachedNode2;
        mover.curvePaths.Add(curve2);
        customAnimation = 121;
        ctrl.Animator.SetInteger(customAnimationId, customAnimation);
    }

    public void ReachedNode2() {
        if (mover.curvePath == null) {
            // customAnimation is not sent here. OnObjectUpdate, still hooked until BackToNormal,
            // passes it to the Animator on the next update.
            customAnimation = 1;
            Invoke("BackToNormal", 0.8f);
            return;
        }
    }

    public void BackToNormal() {
        ctrl.EnableController();
        ctrl.AnimatorUpdated -= OnAnimationUpdate;
        ctrl.ObjectUpdated -= OnObjectUpdate;
        advNPC.EnablePropertiesChannel(ChannelType.Scale, true);
        mover.Reached -= ReachedNode2;
    }

    public void OnAnimationUpdate() {
        mover.MakeMove();
    }

    void OnObjectUpdate() {
        if (ctrl.Animator.GetNextAnimatorStateInfo(0).IsTag("custom")) {
            customAnimation = 0;
        }

        ctrl.Animator.SetInteger(customAnimationId, customAnimation);
    }
}
