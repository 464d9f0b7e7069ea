/*
 * Routes surface taps in the rope scene. On input start, when a hero with an NPCController exists
 * and cutscenes may play, ControllerRury.CanMove must accept the traced collider. Only then does
 * the running cutscene stop and the hit point go to navigation.
 */
using UnityEngine;

public class RuryScene : AdventureScene {

	public ControllerRury controller;
	public SwietlikTheFollower follower;

	protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider) {
	    if (inputPhase == InputPhase.InputBegan && CurrentHero != null && CurrentHero.NPCController != null && CanPlayCutscene) {
	    	if (controller.CanMove(TraceCollider.Instance.Hit.collider)) {
	    		cutsceneScript.StopCutscene();
				CurrentHero.NPCController.OnNavMeshClicked(TraceCollider.Instance.Hit.point);
			}
	    } else {
	    }
	}

	protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider) {
	    if (inputPhase == InputPhase.InputBegan && CurrentHero != null && CurrentHero.NPCController != null && CanPlayCutscene) {
	    	if (controller.CanMove(TraceCollider.Instance.Hit.collider)) {
	    		cutsceneScript.StopCutscene();
	    		CurrentHero.NPCController.OnUnderClicked(TraceCollider.Instance.Hit.point);
	    	}
	    } else {
	    }
	}

	/// <summary>
	/// The follower snaps onto the hero once the base scene has started.
	/// </summary>
	public override void Start() {
		base.Start();
		follower.SetOnTarget();
	}

}
