/*
 * Runs a fighter NPC's combat animations. CombatPhase caches the five attack states and queues the
 * combat idles. ChooseAttack picks a random AttackType that a given PajakPath allows, and Attack
 * cross-fades that clip and schedules its sound. Update then watches the playing attack's
 * normalized time and calls AttackEnded at a fixed point in the clip, which raises onAttackEnd.
 * CombatPhase must run before Attack, because attackState is only filled there. Once PajakiDisable
 * clears isUnderAttack, cutscene 14 is requested.
 */
using UnityEngine;
using System.Collections.Generic;

public delegate void OnAttackEnd ();

public class GasienicaNPC : AdventureNPC {

	public event OnAttackEnd onAttackEnd;

	/// <summary>
	/// Each value is a single bit, so a node's combined mask can be tested against one type with a
	/// bitwise AND.
	/// </summary>
	[System.Flags]
	public enum AttackType {
		Slash = 1,
		Thrust1 = 2,
		Thrust2 = 4,
		Stab1 = 8,
		Stab2 = 16
	}


	public AnimationClip[] attackClip;
	private AnimationState[] attackState;

	public Transform idleTransform;

	public bool isUnderAttack;

	/// <summary>
	/// A fixed ten-step pattern of idle clips, where 0 means CombatIdle1 and 1 means CombatIdle2.
	/// QueueIdle reads five entries starting at idleId and wraps past the end.
	/// </summary>
	int[] randomIdleLoop = {0, 0, 1, 0, 1, 0, 1, 0, 1, 1};
	int idleId;

	public AttackType attackType;

	public NPCHeadController npcHeadCombat;

	List<AttackType> possibleAttack;

	public SoundPlayer[] attackSfx;
	bool inAttackState;

	public GameObject weapon;
	public GameObject faja;

	public override int OnBeforeEnter(bool play) {
		return -1;
	}

	public void CombatPhase() {
		LookAtCtrl = npcHeadCombat;
		attackState = new AnimationState[5];
		// Index i of attackClip is used as the i-th AttackType in Attack and Update, so the clips
		// must be ordered Slash, Thrust1, Thrust2, Stab1, Stab2.
		for (int i = 0; i < attackClip.Length; i++) {
			attackState[i] = GetComponent<Animation>()[attackClip[i].name];
		}
		// Once mode lets each queued idle finish, so the next queued clip can start.
		GetComponent<Animation>()["CombatIdle1"].wrapMode = WrapMode.Once;
		GetComponent<Animation>()["CombatIdle2"].wrapMode = WrapMode.Once;
		isUnderAttack = true;
		inAttackState = false;
		idleId = 0;
		QueueIdle ();
	}

	public override void Update ()
	{
		// Each attack ends at its own fraction of its clip, not at the clip's end. For example,
		// Stab1 reports its end once 30.5% of the clip has played. AttackEnded clears
		// inAttackState, so it fires once per attack.
		if (inAttackState) {
			if (attackState[0].enabled && attackState[0].normalizedTime >= 0.456f) {
				AttackEnded();
			}
			if (attackState[1].enabled && attackState[1].normalizedTime >= 0.455) {
				AttackEnded();
			}
			if (attackState[2].enabled && attackState[2].normalizedTime >= 0.462f) {
				AttackEnded();
			}
			if (attackState[3].enabled && attackState[3].normalizedTime >= 0.305f) {
				AttackEnded();
			}
			if (attackState[4].enabled && attackState[4].normalizedTime >= 0.290) {
				AttackEnded();
			}
		} else if (isLerpingToIdle) {
			// After LerpToIdle, this moves at 0.8 units per second and eases the rotation. It
			// stops once within 0.16 units of idleTransform.
			transform.position = Vector3.MoveTowards(transform.position, idleTransform.position, Time.deltaTime * 0.8f);
			transform.rotation = Quaternion.Lerp(transform.rotation, idleTransform.rotation, Time.deltaTime * 2.0f);
			if (Vector3.Distance (transform.position, idleTransform.position) < 0.16f) {
				isLerpingToIdle = false;
			}
		}
	}

	public AttackType ChooseAttack(PajakPath path) {
		possibleAttack = new List<AttackType>();
		foreach (AttackType att in System.Enum.GetValues (typeof(AttackType))) {
			if (path.IsAttackPosible(att)) {
				possibleAttack.Add (att);
			}
		}
		// Random.Range with int bounds excludes the upper bound, so each allowed type has an equal
		// chance.
		attackType = possibleAttack[Random.Range(0, possibleAttack.Count)];
		return attackType;
	}
	
	void QueueIdle () {
		int currlId;
		// Example with idleId 8: entries 8, 9, 0, 1, 2 hold 1, 1, 0, 0, 1. That queues
		// CombatIdle2, CombatIdle2, CombatIdle1, CombatIdle1, CombatIdle2.
		for (int i = 0; i < 5; i++) {
			currlId = idleId + i;
			if (currlId >= 10) currlId -= 10;
			if (randomIdleLoop[currlId] == 0) GetComponent<Animation>().CrossFadeQueued("CombatIdle1");	
			if (randomIdleLoop[currlId] == 1) GetComponent<Animation>().CrossFadeQueued("CombatIdle2");
		}
	}
	
	public void Attack () {


		if (attackType == AttackType.Slash) {
			// StopAll drops the idles queued earlier. That is why a fresh set of five is queued
			// from the next idleId below, so the fighter returns to idling after the attack.
			GetComponent<Animation>().CrossFade(attackState[0].name, 0.3f, PlayMode.StopAll);
			Invoke ("PlaySlashSound", 0.2f);
		}
		if (attackType == AttackType.Thrust1) {
			GetComponent<Animation>().CrossFade(attackState[1].name, 0.3f, PlayMode.StopAll);
			Invoke ("PlayAttackSound", 0.45f);
		}
		if (attackType == AttackType.Thrust2) {
			GetComponent<Animation>().CrossFade(attackState[2].name, 0.3f, PlayMode.StopAll);
			Invoke ("PlayAttackSound", 0.45f);
		}
		if (attackType == AttackType.Stab1) {
			GetComponent<Animation>().CrossFade(attackState[3].name, 0.3f, PlayMode.StopAll);
			Invoke ("PlayAttackSound", 0.3f);
		}
		if (attackType == AttackType.Stab2) {
			GetComponent<Animation>().CrossFade(attackState[4].name, 0.3f, PlayMode.StopAll);
			Invoke ("PlayAttackSound", 0.3f);
		}
		inAttackState = true;
		idleId++;
		if (idleId >= 10) idleId = 0;
		QueueIdle ();
	}

	void PlaySlashSound() {
		attackSfx[0].Play ();
	}

	void PlayAttackSound() {
		// Picks index 1, 2 or 3. Index 0 is kept for the slash.
		attackSfx[Random.Range(1, 4)].Play ();
	}

	void AttackEnded() {
		inAttackState = false;
		if (onAttackEnd != null) {
			onAttackEnd();
		}
		if (!isUnderAttack) {
			CutsceneManager.Instance.PlayCutsceneChecked(14);
		}
	}

	public void PajakiDisable () {
		// Switches to a looping CombatIdle1 and requests cutscene 14. With isUnderAttack false,
		// any later AttackEnded requests it as well.
		isUnderAttack = false;
		inAttackState = false;
		GetComponent<Animation>()["CombatIdle1"].wrapMode = WrapMode.Loop;
		GetComponent<Animation>().CrossFade("CombatIdle1", 1);
		if (!inAttackState) CutsceneManager.Instance.PlayCutsceneChecked(14);
	}

	public void SchowajBron(string s, int p) {
		weapon.SetActive (false);
	}

	public void PokazFaje(string s, int p) {
		// Any p other than 0 or 1 leaves faja unchanged.
		if (p == 0) faja.SetActive (false);
		if (p == 1) faja.SetActive (true);
	}

	bool isLerpingToIdle;
	public void LerpToIdle(string s, int p) {
		isLerpingToIdle = true;
	}

}
