/*
 * Runs the clock-tree scene by passing events between the locking ants, worm, cuckoo, cones,
 * footbridge and clock, and keeps puzzle progress in AdventureManager variables. OnEnter rebuilds
 * the list of unlocked holes from variables 1628–1630. It also restores the three locking ants
 * from one packed variable, 30268, which OnLockingAntStateChanged writes back. LockHole shrinks
 * the hole list and tells the worm once the list is empty. The cuckoo's strawberry and blackberry
 * flags share variable 30270 as separate four-bit fields. Most player input can trigger ZoomOut,
 * and TryRepairSave rewrites known stuck cork-state combinations and replays a cutscene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class ZegarScene : AdventureScene
{
	/// <summary>
	/// Gates the OnGUI debug readout together with AdventureManager.IsDeveloper.
	/// </summary>
	private bool _ZEGAR_DEBUG = false;

	public const string STALK_COLLIDER_0 = "ColliderIgla1";
	public const string STALK_COLLIDER_1 = "ColliderIgla2";
	public const string STALK_COLLIDER_2 = "ColliderIgla3";
	public const string STALK_COLLIDER_3 = "ColliderIgla4";

	public const string ANT_COLLIDER_0 = "ColliderAnt1";
	public const string ANT_COLLIDER_1 = "ColliderAnt2";
	public const string ANT_COLLIDER_2 = "ColliderAnt3";

	public const string CORK_COLLIDER_5 = "ColliderKorek5";
	public const string CORK_COLLIDER_6 = "ColliderKorek6";

	/// <summary>
	/// Clip names passed to ConeAnimations.Init in OnInitialize; PlayLeftConeReleaseClip and
	/// PlayRightConeReleaseClip also play the release clips directly.
	/// </summary>
	public const string LEFT_CONE_RELEASE = "WybicieSzyszka1";
	public const string LEFT_CONE_MOVE = "RuchSzyszki1";
	public const string RIGHT_CONE_RELEASE = "WybicieSzyszki2";
	public const string RIGHT_CONE_MOVE = "RuchSzyszki2";
	public const string DOOR_OPEN = "OtwieranieDrzwi";

	public WorkingAntNPC WorkingAnt;
	public WormNPC Worm;
	public CuckooNPC Cuckoo;
	public Clock Zegar;

	public Animation Footbridge;
	public GameObject BlackberriesAtFootbridge;
	public LockingAntNPC[] LockingAnts;
	public BaseAdventureItem Violett;

	public ConeAnimations LeftCone;
	public ConeAnimations RightCone;

	/// <summary>
	/// Mirrors the blackberries field of variable 30270; OnInitialize loads it from that field, and
	/// it changes when blackberries are placed or taken.
	/// </summary>
	bool m_BlackberriesAtFootbridge = false;

	public SoundPlayer LeftConeReleaseSound;
	public SoundPlayer RightConeReleaseSound;

	public GameObject KeyHints;

	public NPCController npcController;
	public GameObject kartkaBest;
	public GameObject Nail0;
	public GameObject Nail1;

	/// <summary>
	/// Holds indexes 0–2 of holes whose saved state was 7 on entry; LockHole removes entries and
	/// GetRandomUnlockedHole picks from what is left.
	/// </summary>
	private List<int> NonLockedHoles = new List<int>();

	/// <summary>
	/// Both parameters are ignored. Each call adds one KartkaPicked handler, and each run of
	/// KartkaPicked removes one.
	/// </summary>
	public void WaitForTake(string s, int p)
	{
		npcController.ItemPicked += new NPCController.ItemPickedEventHandler(KartkaPicked);
	}

	private void KartkaPicked()
	{
		// Delegate removal matches by target and method, so this new delegate removes the handler
		// added in WaitForTake.
		npcController.ItemPicked -= new NPCController.ItemPickedEventHandler(KartkaPicked);
		kartkaBest.SetActive(false);
		Nail0.SetActive(false);
		Nail1.SetActive(false);
		SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "12/violett-podnosi-kartke");
	}

	public void PlayLeftConeReleaseClip()
	{
		LeftCone.GetComponent<Animation>().Play(LEFT_CONE_RELEASE);
		LeftConeReleaseSound.Play();
	}

	public void PlayRightConeReleaseClip()
	{
		RightCone.GetComponent<Animation>().Play(RIGHT_CONE_RELEASE);
		RightConeReleaseSound.Play();
	}

	/// <summary>
	/// A pass counts as open exactly when that locking ant is not in its lock state; which must be
	/// a valid index into LockingAnts.
	/// </summary>
	public bool IsPassOpen(int which)
	{
		return !LockingAnts[which].IsLockState();
	}

	public void LockHole(int which)
	{
		// Removing an index that is not in the list changes nothing, but the empty check still
		// runs, so locking while the list is already empty notifies the worm again.
		NonLockedHoles.Remove(which);
		if (NonLockedHoles.Count == 0)
		{
			Worm.OnAllHolesLocked();
		}
	}

	/// <summary>
	/// Works like LockHole and then tells the worm which hole was locked; any all-locked notice is
	/// sent first.
	/// </summary>
	public void LockHoleForWormShowing(int which)
	{
		LockHole(which);
		Worm.OnLockHoleForWormShowing(which);
	}

	/// <summary>
	/// Returns a random remaining hole index, or -1 when none is left. Random.Range with int
	/// arguments excludes the upper bound, so with holes [0, 2] the position is 0 or 1, giving hole
	/// 0 or 2.
	/// </summary>
	public int GetRandomUnlockedHole()
	{
		int hole = -1;
		if (NonLockedHoles.Count > 0)
		{
			hole = Random.Range(0, NonLockedHoles.Count);
			hole = NonLockedHoles[hole];
		}
		return hole;
	}
	
	/// <summary>
	/// Ignores stringParam; intParam is the hole index.
	/// </summary>
	public void OnHoleLocked(string stringParam, int intParam)
	{
		LockHole(intParam);
	}
	
	/// <summary>
	/// The clock learns of the release before the worm reacts.
	/// </summary>
	public void OnLeftConePushed()
	{
		Zegar.OnLeftConeReleased();
		Worm.OnLeftConePushed();
	}

	public bool IsLeftConeReleased()
	{
		return Zegar.IsLeftConeReleased();
	}

	public bool IsRightConeReleased()
	{
		return Zegar.IsRightConeReleased();
	}

	/// <summary>
	/// Sets both the in-memory flag and the blackberries field of variable 30270, so OnInitialize
	/// can restore it after a reload.
	/// </summary>
	public void OnBlackberriesAtFootbridge(string stringParam, int intParam)
	{
		m_BlackberriesAtFootbridge = true;
		OnBlackberriesGivenToCuckoo();
	}

	/// <summary>
	/// Undoes what OnBlackberriesAtFootbridge set, then records 4 in KladkaJagody_Zegar.
	/// </summary>
	public void OnFootbridgeRelease()
	{
		BlackberriesAtFootbridge.SetActive(false);
		m_BlackberriesAtFootbridge = false;
		OnCuckooTakesBlackberries();
		AdventureManager.Instance.SetVariable("KladkaJagody_Zegar", 4);
	}

	public void OnFootbredgeStartRelease()
	{
		Footbridge.Play("Kladka");
	}

	/// <summary>
	/// Turns on the ExitToTreehouseRasputin exit collider and stores 7 in Kladka_Zegar.
	/// </summary>
	public void OnFootbridgeReleaseStarted()
	{
		GameObject footbridgeExitCollider = GameObject.Find("/ExitToTreehouseRasputin");
		AdventureScene.Instance.SetObjectCollider(footbridgeExitCollider, true, false);
		AdventureManager.Instance.SetVariable("Kladka_Zegar", 7);
	}

	/// <summary>
	/// Entering with the footbridge already open gets the same navigation and collider setup as
	/// finishing the release.
	/// </summary>
	public void OnEnterWhenFootbridgeOpened(string stringParam, int intParam)
	{
		OnFootbridgeReleaseFinished();
	}

	public void OnFootbridgeReleaseFinished()
	{
		// Lets Violett's NPCController walk on navmesh layers Layer2 and Layer3, then records
		// KladkaStan = 1 and turns off the footbridge's start collider.
		int enabled_layer = NavMesh.GetNavMeshLayerFromName("Layer2");
		Violett.GetComponent<NPCController>().EnableLayer(enabled_layer);
		enabled_layer = NavMesh.GetNavMeshLayerFromName("Layer3");
		Violett.GetComponent<NPCController>().EnableLayer(enabled_layer);

		AdventureManager.Instance.SetVariable("KladkaStan", 1);
		GameObject footbridgeStartCollider = GameObject.Find("/ITEMS/Kladka/Kladka/Kladka/Bone_004/collider");
		AdventureScene.Instance.SetObjectCollider(footbridgeStartCollider, false, false);
	}

	public void OnHoleLockedForWormShowing(string stringParam, int intParam)
	{
		LockHoleForWormShowing(intParam);
	}

	public bool AreBlackberriesAtFootbridge()
	{
		return m_BlackberriesAtFootbridge;
	}

	public bool IsWormPossibleToPeck()
	{
		return Worm.IsPossibleToPeck();
	}

	/// <summary>
	/// whichAnt must be a valid index into LockingAnts.
	/// </summary>
	public void OnWorkingAntRotationStarted(int whichAnt)
	{
		LockingAnts[whichAnt].OnWorkingAntRotationStarted();
	}

	public void OnWorkingAntRotationFinished(int whichAnt)
	{
		LockingAnts[whichAnt].OnWorkingAntRotationFinished();
	}

	public override void OnInitialize()
	{
		base.OnInitialize();

		if (!AdventureManager.IsDeveloper)
		{
			// Key hints stay visible only for developers.
			KeyHints.SetActive(false);
		}
		else
		{
			Vector3 position = KeyHints.transform.position;
			position.Set(KeyHints.transform.position.x, 155, KeyHints.transform.position.z);
			KeyHints.transform.position = position;
		}

		// Restores the footbridge blackberries flag from its saved field in variable 30270.
		m_BlackberriesAtFootbridge = AreBlackberriesGivenToCuckoo();
		// FootbridgeAnimation, LeftCone and RightCone each receive this scene through Init.
		FootbridgeAnimation fba = Footbridge.GetComponent<FootbridgeAnimation>();
		fba.Init(this);

		LeftCone.Init(this, LEFT_CONE_RELEASE, LEFT_CONE_MOVE);
		RightCone.Init(this, RIGHT_CONE_RELEASE, RIGHT_CONE_MOVE);

		Cuckoo.OnInitialize();
	}

	public override int OnEnter(bool play)
	{
		int cutsceneToPlay = base.OnEnter(play);

		// A saved value of 7, which StateToString shows as "Opened", adds the hole to
		// NonLockedHoles; variables 1628, 1629 and 1630 stand for holes 0, 1 and 2.
		int holeState = AdventureManager.Instance.GetVariable(1628);
		if (holeState == AdventureItemState.Opened)
		{
			NonLockedHoles.Add(0);
		}
		holeState = AdventureManager.Instance.GetVariable(1629);
		if (holeState == AdventureItemState.Opened)
		{
			NonLockedHoles.Add(1);
		}
		holeState = AdventureManager.Instance.GetVariable(1630);
		if (holeState == AdventureItemState.Opened)
		{
			NonLockedHoles.Add(2);
		}

		// Unpacks one byte per ant: bits 0–7 for ant 0, bits 8–15 for ant 1 and bits 16–23 for ant
		// 2. For example, 0x030201 yields states 1, 2 and 3.
		int var = AdventureManager.Instance.GetVariable(30268);
		LockingAntState state0 = (LockingAntState)(var & 0xff);
		LockingAntState state1 = (LockingAntState)((var & 0xff00) >> 8);
		LockingAntState state2 = (LockingAntState)((var & 0xff0000) >> 16);
		LockingAnts[0].OnEnterWithState(state0);
		LockingAnts[1].OnEnterWithState(state1);
		LockingAnts[2].OnEnterWithState(state2);
	
		return cutsceneToPlay;
	}

	public override void Update()
	{
		base.Update();

		// For developers, keys 1 to 7 play cutscenes 86, 87, 92, 91, 88, 90 and 93.
		if (AdventureManager.IsDeveloper == true)
		{
			if (Input.GetKeyDown(KeyCode.Alpha1))
			{
				CutsceneManager.Instance.PlayCutscene(86);
			}
			if (Input.GetKeyDown(KeyCode.Alpha2))
			{
				CutsceneManager.Instance.PlayCutscene(87);
			}
			if (Input.GetKeyDown(KeyCode.Alpha3))
			{
				CutsceneManager.Instance.PlayCutscene(92);
			}
			if (Input.GetKeyDown(KeyCode.Alpha4))
			{
				CutsceneManager.Instance.PlayCutscene(91);
			}
			if (Input.GetKeyDown(KeyCode.Alpha5))
			{
				CutsceneManager.Instance.PlayCutscene(88);
			}
			if (Input.GetKeyDown(KeyCode.Alpha6))
			{
				CutsceneManager.Instance.PlayCutscene(90);
			}
			if (Input.GetKeyDown(KeyCode.Alpha7))
			{
				CutsceneManager.Instance.PlayCutscene(93);
			}
		}
	}

	/// <summary>
	/// Shows whether saving is allowed, the ant states, the working ant's stalk count and variables
	/// 1603, 1607 and 1608 as names.
	/// </summary>
	private void OnGUI()
	{
		if (AdventureManager.IsDeveloper == true && _ZEGAR_DEBUG)
		{
			GUILayout.Label("Can save: " + CanSaveGame);
			GUILayout.Label("Ant 0 state: " + LockingAnts[0].AntState);
			GUILayout.Label("Ant 1 state: " + LockingAnts[1].AntState);
			GUILayout.Label("Ant 2 state: " + LockingAnts[2].AntState);
			GUILayout.Label("Stalks no: " + WorkingAnt.StalksCounter);
			GUILayout.Label("Korek1: " + StateToString(AdventureManager.Instance.GetVariable(1603)));
			GUILayout.Label("Korek5: " + StateToString(AdventureManager.Instance.GetVariable(1607)));
			GUILayout.Label("Korek6: " + StateToString(AdventureManager.Instance.GetVariable(1608)));
		}
	}

	/// <summary>
	/// Turns a saved item state from 0 to 26 into its name, for example 4 into "Taken"; any other
	/// value yields an empty string.
	/// </summary>
	public string StateToString(int state)
	{
		if (state == 0)
			return "NotInitialized";
		if (state == 1)
			return "Spawned";
		if (state == 2)
			return "NotEnabled";
		if (state == 3)
			return "Invisible";
		if (state == 4)
			return "Taken";
		if (state == 5)
			return "Ready";
		if (state == 6)
			return "Finished";
		if (state == 7)
			return "Opened";
		if (state == 8)
			return "Closed";
		if (state == 9)
			return "Wear";
		if (state == 10)
			return "ON";
		if (state == 11)
			return "OFF";
		if (state == 12)
			return "Placed";
		if (state == 13)
			return "Given";
		if (state == 14)
			return "Empty";
		if (state == 15)
			return "Full";
		if (state == 16)
			return "Yes";
		if (state == 17)
			return "No";
		if (state == 18)
			return "Down";
		if (state == 19)
			return "Up";
		if (state == 20)
			return "Left";
		if (state == 21)
			return "Right";
		if (state == 22)
			return "Visible";
		if (state == 23)
			return "Hiden";
		if (state == 24)
			return "Pushed";
		if (state == 25)
			return "Moved";
		if (state == 26)
			return "Blocked";

		return string.Empty;
	}

	public void OnLockingAntStateChanged()
	{
		// ANNOYED is replaced by the ant's previous state before saving, so a reload never
		// restores an annoyed ant.
		LockingAntState state0 = LockingAnts[0].AntState;
		if (state0 == LockingAntState.ANNOYED)
			state0 = LockingAnts[0].PreviousAntState;
		int var = (int)state0;

		LockingAntState state1 = LockingAnts[1].AntState;
		if (state1 == LockingAntState.ANNOYED)
			state1 = LockingAnts[1].PreviousAntState;
		// Example: states 1, 2 and 3 pack to 1 | 2<<8 | 3<<16 = 0x030201 = 197121, which OnEnter
		// unpacks to the same states. Each state must fit in 8 bits.
		var |= ((int)state1) << 8;

		LockingAntState state2 = LockingAnts[2].AntState;
		if (state2 == LockingAntState.ANNOYED)
			state2 = LockingAnts[2].PreviousAntState;
		var |= ((int)state2) << 16;

		AdventureManager.Instance.SetVariable(30268, var);
	}
	
	public void TryRepairSave(string stringParam, int intParam)
	{
		// These are the variables that OnGUI labels Korek1, Korek5 and Korek6.
		int cork1State = AdventureManager.Instance.GetVariable(1603);
		int cork5State = AdventureManager.Instance.GetVariable(1607);
		int cork6State = AdventureManager.Instance.GetVariable(1608);

		// By StateToString's names: cork 1 and cork 6 Invisible, cork 5 Taken. Cork 5 is reset to
		// Spawned (1) and cutscene 89 replays.
		bool cond1 = (cork1State == AdventureItemState.Invisible && cork5State == AdventureItemState.Taken && cork6State == AdventureItemState.Invisible);
		if (cond1)
		{
			AdventureManager.Instance.SetVariable(1607, AdventureItemState.Spawned);
			AdventureScene.Instance.PlayCutscene(89, true);
		}
		else
		{
			// Checked only when the first case fails: cork 1 and cork 6 Invisible, cork 5 anything
			// but Spawned. Cork 6 becomes Taken (4), cutscene 88 plays and the working ant is
			// told. If neither case matches, nothing changes.
			bool cond2 = (cork1State == AdventureItemState.Invisible && (cork5State != AdventureItemState.Spawned) && cork6State == AdventureItemState.Invisible);
			if (cond2)
			{
				AdventureManager.Instance.SetVariable(1608, AdventureItemState.Taken);
				AdventureScene.Instance.PlayCutscene(88, true);
				WorkingAnt.OnTryRepairSave();
			}
		}
	}

	/// <summary>
	/// Variable 30270 holds two flags, bits 0–3 for the strawberry and bits 4–7 for the
	/// blackberries; any nonzero bit in a field counts as set.
	/// </summary>
	public bool IsStrawberryGivenToCuckoo()
	{
		int var = AdventureManager.Instance.GetVariable(30270);
		int val = var & 0xf;
		return (val != 0);
	}

	public bool AreBlackberriesGivenToCuckoo()
	{
		int var = AdventureManager.Instance.GetVariable(30270);
		int val = var & 0xf0;
		return (val != 0);
	}

	public void OnStrawberryGivenToCuckoo()
	{
		int var = AdventureManager.Instance.GetVariable(30270);
		// Clears bits 0–3, and also bit 31, while keeping the blackberries field, then sets the
		// strawberry field to 1. For example, 0x10 becomes 0x11.
		var &= 0x7ffffff0;
		var |= 1;
		AdventureManager.Instance.SetVariable(30270, var);
	}

	public void OnCuckooTakesWormForViolett()
	{
		int var = AdventureManager.Instance.GetVariable(30270);
		// Clears the strawberry field, and bit 31, without touching the blackberries field.
		var &= 0x7ffffff0;
		AdventureManager.Instance.SetVariable(30270, var);
	}

	public void OnBlackberriesGivenToCuckoo()
	{
		int var = AdventureManager.Instance.GetVariable(30270);
		// Clears bits 4–7, and bit 31, then sets the blackberries field to 1, so 0x01 becomes
		// 0x11.
		var &= 0x7fffff0f;
		var |= 0x10;
		AdventureManager.Instance.SetVariable(30270, var);
	}

	public void OnCuckooTakesBlackberries()
	{
		int var = AdventureManager.Instance.GetVariable(30270);
		// Example: 0x11 becomes 0x01.
		var &= 0x7fffff0f;
		AdventureManager.Instance.SetVariable(30270, var);
	}

	public override void Start()
	{
		base.Start();
		// From here on, ItemInput runs on every item click.
		ItemClicked += ItemInput;
	}



	/// <summary>
	/// Clicks on these items leave the zoom as it is.
	/// </summary>
	public List<BaseAdventureItem> noItems;

	public void ItemInput(BaseAdventureItem item)
	{
		if(noItems.Contains(item) == false)
		{
			ZoomOut();
		}
	}

	public override void OnNPCControllerWalking()
	{
		ZoomOut();
	}

	protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		// Zooms out only on a press, before the base handler processes the input.
		if (inputPhase == InputPhase.InputBegan)
		{
			ZoomOut();
		}
		base.OnSurfaceInput(inputPhase, broadcastCollider);
	}
	
	protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			ZoomOut();
		}
		base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
	}

	/// <summary>
	/// Plays cutscene 4 through PlayCutsceneChecked only while variable 1665 equals 2. It is
	/// reached from item clicks outside noItems, from the NPC starting to walk, and from presses on
	/// either surface.
	/// </summary>
	private void ZoomOut()
	{
		if(AdventureManager.Instance.GetVariable(1665) == 2)
		{
			CutsceneManager.Instance.PlayCutsceneChecked(4, true);
		}
	}
}
