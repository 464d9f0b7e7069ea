/*
 * Kitchen scene controller. On entry it initializes the drawers minigame and the spider manager,
 * and CombatPhase starts combat on both the spiders and the fighter NPC. Most inputs call ZoomOut,
 * which plays cutscene 132 while variable 30184 is 1. Each frame it also keeps violettShadow in
 * step with violettNPC's layer value by comparing it with the previous frame's value. Developer
 * builds map keys 1 to 5 to cutscenes and an inventory item.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class KuchniaScene : AdventureScene {

	public SzufladyMinigra szuflady;
	public PajakManager pajaki;
	public GasienicaNPC gasienica;

	public List<BaseAdventureItem> noItems;

	public override void Start() {
		base.Start ();
		ItemClicked += ItemInput;
	}

	int lastLayer = -1;

	public void ItemInput(BaseAdventureItem item) {
		// Clicks on items listed in noItems leave the view as it is.
		if (!noItems.Contains (item)) {
			ZoomOut ();
		}
	}

	public override int OnBeforeEnter(bool play) {
		szuflady.Initialize ();
		pajaki.Initialize ();
		return -1;
	}
	
	public override void Update() {
		base.Update ();

		if (AdventureManager.IsDeveloper) {
			if (Input.GetKeyDown (KeyCode.Alpha1)) {
				CutsceneManager.Instance.PlayCutscene(74);
			}
			if (Input.GetKeyDown (KeyCode.Alpha2)) {
				CutsceneManager.Instance.PlayCutscene(75);
			}
			if (Input.GetKeyDown (KeyCode.Alpha3)) {
				CutsceneManager.Instance.PlayCutscene(76);
			}
			if (Input.GetKeyDown (KeyCode.Alpha4)) {
				CutsceneManager.Instance.PlayCutscene(73);
			}
			if (Input.GetKeyDown (KeyCode.Alpha5)) {
				InventorySet(1850, "szklanka", 0);
			}
		}

		// lastLayer starts at -1, so on the first frame the shadow's pose and render queue
		// are set from the current layer before the transition checks.
		if (lastLayer == -1) {
			InitViolettShadow();
		}

		// Each check pairs the previous layer with the current one. For example, going from 64 to
		// 256 hides the shadow fast, then shows it again at queue 410 after 0.333 seconds.
		if (lastLayer == 64 && violettNPC.LayerVariableValue == 256) {
			ChangeShadowQueue(string.Empty, 410);
		}
		if (lastLayer == 256 && violettNPC.LayerVariableValue == 128) {
			ShadowShow();
		}
		if (lastLayer == 256 && violettNPC.LayerVariableValue == 64) {
			ChangeShadowQueue(string.Empty, 501);
		}
		if (lastLayer == 128 && violettNPC.LayerVariableValue == 256) {
			ShadowHide();
		}
		if (lastLayer == 128 && violettNPC.LayerVariableValue == 512) {
			ShadowHide();
		}
		if (lastLayer == 512 && violettNPC.LayerVariableValue == 128) {
			ShadowShow();
		}

		if (lastLayer == 1024 && violettNPC.LayerVariableValue == 131072) {
			ShadowHide();
		}
		if (lastLayer == 131072 && violettNPC.LayerVariableValue == 1024) {
			ShadowShow();
		}

		lastLayer = violettNPC.LayerVariableValue;
	}

	public void CombatPhase(string s, int p) {
		pajaki.StartCombat ();
		gasienica.CombatPhase ();
	}
	
	public override void OnNPCControllerWalking() {
		ZoomOut ();
	}

	protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider) {
		if (inputPhase == InputPhase.InputBegan) {
			ZoomOut ();
		}
		base.OnSurfaceInput (inputPhase, broadcastCollider);
	}
		
	protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider) {
		if (inputPhase == InputPhase.InputBegan) {
			ZoomOut ();
		}
		base.OnSurfaceUnderInput (inputPhase, broadcastCollider);
	}

	void ZoomOut() {
		if (AdventureManager.Instance.GetVariable (30184) == 1) {
			CutsceneManager.Instance.PlayCutsceneChecked (132);
		}
	}

	public void ChangeShadowState(string s, int p) {
		if (p == 0) ShadowHide();
		if (p == 1) ShadowShow ();
	}

	public void ChangeShadowQueue(string s, int p) {
		// A coroutine started by name can only be stopped by name, which matches the
		// StartCoroutine call below. Any p other than 501 or 410 only cancels a pending show.
		StopCoroutine ("ShadowWaitForShow");
		if (p == 501) {
			ShadowShow (0.7f);
			violettShadow.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(501);
		}

		if (p == 410) {
			ShadowHide (3);
			StartCoroutine ("ShadowWaitForShow");
		}
	}

	void ShadowShow (float speed = 1) {
		// Plays the clip backward from its end, so the shown pose is the clip's start. ShadowHide
		// plays it forward from the start.
		violettShadow.GetComponent<Animation>().Play("violett_shadow");
		violettShadow.GetComponent<Animation>()["violett_shadow"].speed = -1 * speed;
		violettShadow.GetComponent<Animation>()["violett_shadow"].normalizedTime = 1;
	}

	void ShadowHide(float speed = 1) {
		violettShadow.GetComponent<Animation>().Play("violett_shadow");
		violettShadow.GetComponent<Animation>()["violett_shadow"].speed = speed;
		violettShadow.GetComponent<Animation>()["violett_shadow"].normalizedTime = 0;
	}

	IEnumerator ShadowWaitForShow() {
		yield return new WaitForSeconds (0.333f);
		violettShadow.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(410);
		ShadowShow ();
	}

	void InitViolettShadow() {
		// Layers 512, 131072 and 256 pose the clip at time 1 toward the hidden end; all other
		// layers pose it at time 0.
		if (violettNPC.LayerVariableValue != 512 && violettNPC.LayerVariableValue != 131072 && violettNPC.LayerVariableValue != 256) {
			violettShadow.GetComponent<Animation>()["violett_shadow"].clip.SampleAnimation(violettShadow, 0);
		} else {
			violettShadow.GetComponent<Animation>()["violett_shadow"].clip.SampleAnimation(violettShadow, 1);
		}

		// Only layer 64 draws the shadow at queue 501; every other layer uses 410.
		if (violettNPC.LayerVariableValue == 64) violettShadow.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(501);
		else violettShadow.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(410);
	}

	public AdventureNPC violettNPC;
	public GameObject violettShadow;
}
