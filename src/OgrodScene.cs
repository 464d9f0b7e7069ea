/*
 * Garden scene controller that turns NavMesh paths crossing between the left and right areas into
 * a bridge cutscene and a scripted jump. Start builds bit masks from the area names in rightLayers
 * and leftLayers, then listens for the hero's found paths and animation events. FoundPath tests
 * the hero's current layer against the new path's mask, stores the agent's destination and plays a
 * cutscene for that direction. SetOnPath then blocks control and, 0.28 s later, puts the hero on
 * paths[pathId], which animator updates drive forward. EnableController drops the hero at that
 * path's third waypoint and, one frame later, resumes the walk to the stored destination.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;

public class OgrodScene : AdventureScene {
	
	public CurvePaths[] paths;															//referencja do ścieżek żabki
	public string[] rightLayers;														//informacja z AIMesh o maskach sceny
	public string[] leftLayers;															//informacja z AIMesh o maskach sceny
	public CurvePathMover pathMover;													//komponent ruchu po ścieżce
	int animationId;																	//interger animatora
	int customAnimationId;																//stan animacji
	int rightMask;																		//maska którą wyliczymy na podstawie prawych warstw
	int leftMask;																	//maska którą wyliczymy na podstawie lewych warstw
	Vector3 destination;																//docelowy punkt
	public Animation palkaAnimation;													//animacja palki
	public List<BroadcastCollider> rightColliders;										//informacja z AIMesh o warstwach
	int pathId;																			//indeks aktualnej ścieżki
	int direction =-1;																	//kierunek w którym porusza się violetta

	public override void Update() {
		// Developer-only shortcuts: number keys 1 to 4 play cutscenes 66 to 69.
		if(AdventureManager.IsDeveloper) {
			if(Input.GetKeyDown(KeyCode.Alpha1)) {
				CutsceneManager.Instance.PlayCutscene(66);
			}
			if(Input.GetKeyDown(KeyCode.Alpha2)) {
				CutsceneManager.Instance.PlayCutscene(67);
			}
			if(Input.GetKeyDown(KeyCode.Alpha3)) {
				CutsceneManager.Instance.PlayCutscene(68);
			}
			if(Input.GetKeyDown(KeyCode.Alpha4)) {
				CutsceneManager.Instance.PlayCutscene(69);
			}
		}
		base.Update ();
	}

	
	public override void Start() {
		base.Start ();
		
		customAnimationId = Animator.StringToHash("CustomAnimation");					//uzyskaj id animacji customowej
		for(int i=0; i<rightLayers.Length; i++) {										//wyliczenie maski z AIMesh
			// Each area index becomes one bit; for example, areas with indices 3 and 5 give 8 | 32
			// = 40.
			rightMask = rightMask | 1<<NavMesh.GetAreaFromName(rightLayers[i]);			//pozwala to na szybkie wyciagniecie miejsca na scenie
		}

		for(int i=0; i<leftLayers.Length; i++) {										//wyliczenie maski z AIMesh
			leftMask = leftMask | 1<<NavMesh.GetAreaFromName(leftLayers[i]);			//pozwala to na szybkie wyciagniecie miejsca na scenie
		}
		
		CurrentHero.NPCController.PathFound += FoundPath;								//jeżeli pojawi się ścieżka, informuj mnie
		CurrentHero.NPCController.AnimationEvent += OnMostekEvent;						//subskrypcja eventów animacji
		IfPrzendzaVanished();
	}
	
	private void OnMostekEvent() {														//na event klapnij palką
		palkaAnimation.Play("Palka_klap");												// animacja klapania palki
	}
	
	
	//jeżeli przedmiotu 2005 nie ma w inventory, kolejkuj cutscenkę 9; potem zawsze cutscenkę 54
	private void IfPrzendzaVanished() {													
		AdventureManager.InventoryItemData item;									  			//zmienna item jest referencją do obiektu przedmiotu
		// Only whether item 2005 is present matters; the item data it returns is not used.
		if(!AdventureManager.Instance.inventoryItems.TryGetValue(2005, out item)) {		//jeżeli przedmiot nie jest w inventory
			CutsceneManager.Instance.QueueCutscene(9);
		}
		CutsceneManager.Instance.QueueCutscene(54);
	}

	//Metoda która informuje co ma się stać jeżeli klikniemy w ground
	protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider) {
		if(CanPlayCutscene && inputPhase == InputPhase.InputEnded) {
            // Unless variable 2002 equals 7, a finished tap on one of rightColliders plays
            // cutscene 3 instead of starting a normal walk; all other input goes to the base
            // handler.
            if(AdventureManager.Instance.GetVariable(2002) != 7 && rightColliders.Contains(broadcastCollider)) {
                CutsceneManager.Instance.PlayCutscene(3);
            } else {
                base.OnSurfaceInput(inputPhase, broadcastCollider);
            }
        } else {
            base.OnSurfaceInput(inputPhase, broadcastCollider);
        }		
    }
	
	protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider) {		//tu jest bardzo podobnie do powyższej metody
        if(CanPlayCutscene && inputPhase == InputPhase.InputEnded) {
            if(AdventureManager.Instance.GetVariable(2002) != 7 && rightColliders.Contains(broadcastCollider)) {
                CutsceneManager.Instance.PlayCutscene(3);
            } else {
                base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
            }
        } else {
            base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
        }				
	}
	
	// obsługa znalezionej ścieżki - sprawdzenie czy przechodzimy przez most
	private void FoundPath(LayerMask layerMask) {
		// While cutscenes are blocked, for example during the jump, found paths are not examined
		// at all.
		if(CanPlayCutscene) {																						//jeżeli można odtworzyć cutsceneczkę 
			if(CanPassBridge(layerMask)) {																			//jeżeli możemy przejść most
				destination = CurrentHero.NPCController.Agent.destination;											//zapamiętaj cel agenta NavMesh
				if(CurrentHero.NPCController.GamePadCtrl) {															//jeżeli pad jest podłączony
					// CanPassBridge set direction to 1 for right to left and 0 for left to right,
					// so pad users get cutscene 23 or 22 and pointer users get 21 or 20.
					CutsceneManager.Instance.PlayCutscene(22 + direction);
				} else {
					CutsceneManager.Instance.PlayCutscene(20 + direction);
				}
			} else if(AdventureManager.Instance.GetVariable(2002) != 7 && CurrentHero.NPCController.GamePadCtrl && 
				(CurrentHero.LayerVariableValue & leftMask) != 0 && (layerMask & rightMask) != 0) {
				// CanPassBridge already accepts every left-to-right path unless variable 2002 is
				// 8, so this branch is reached only in that case, and only for pad input.
				CutsceneManager.Instance.PlayCutscene(4);
			}
		}
	}																													

	/// <summary>
	/// This writes direction, which FoundPath reads straight afterwards; a false result leaves
	/// direction at its previous value, which is -1 before any crossing.
	/// </summary>
	private bool CanPassBridge(LayerMask layerMask) {
		// Variable 2002 equal to 8 blocks the crossing in both directions.
		if(AdventureManager.Instance.GetVariable(2002) == 8) {
			return false;
		}
		if((CurrentHero.LayerVariableValue & rightMask) != 0 && (layerMask & leftMask) != 0) {						//jeżeli jestem po prawej to do przejścia mam lewą drogę
			direction = 1;																							//i ustaw dobrany kierunek
			return true;
		}
		if((CurrentHero.LayerVariableValue & leftMask) != 0 && (layerMask & rightMask) != 0) {						//to samo, ale z lewej na prawą
			direction = 0;																							//ustaw inny kierunek
			return true;
		}
		return false;
	}
	
	
	public void SetOnPath(string s,int p) {																			//włączanie ścieżki skoku
		DisableController();
		// p indexes paths and is used again in EnableController to find the landing waypoint.
		pathId = p;
		// Control is cut and animation 95 requested immediately; the path itself is added only
		// 0.28 s later, in Jump.
		Invoke("Jump", 0.28f);																						//wywołaj metodę jump z opóźnieniem
	}
	
	private void Jump() {																							//metoda związana ze skokiem
		// Anchoring waypoint 0 at the hero makes the jump start where she actually stands.
		paths[pathId].waypoints[0].transform.position = CurrentHero.transform.position;								//pierwszy punkt ścieżki w aktualnej pozycji postaci
		pathMover.speedMult = 0.04f;
		pathMover.curvePaths.Add(paths[pathId]);
	}
	private void OnObjectUpdate() {
        if (CurrentHero.NPCController.Animator.GetNextAnimatorStateInfo(0).IsTag("custom")) {
			animationId = 0;
        }
        CurrentHero.NPCController.Animator.SetInteger(customAnimationId, animationId);
    }																												
	public void OnObjectMoveEvent() {																				//przesuń obiekt po ścieżce
		// Hooked to AnimatorUpdated in DisableController, so the hero moves along the path in step
		// with animator updates.
		pathMover.MakeMove();
	}
																													
	public void DisableController() {
		// AllowCutscene stays false until SetTarget runs, one frame after landing.
		AllowCutscene = false;                                                                                      //zablokowanie cutscenek na czas skoku
		CurrentHero.NPCController.Reset();
		CurrentHero.NPCController.DisableController();
		CurrentHero.NPCController.ObjectUpdated += OnObjectUpdate;
		CurrentHero.NPCController.AnimatorUpdated += OnObjectMoveEvent;
		animationId = 95;
        CurrentHero.NPCController.Animator.SetInteger(customAnimationId, animationId);
    }

	public void EnableController() {
		CurrentHero.NPCController.EnableController();
		CurrentHero.NPCController.PlayAnimation(1);
		CurrentHero.NPCController.ObjectUpdated -= OnObjectUpdate;
		CurrentHero.NPCController.AnimatorUpdated -= OnObjectMoveEvent;
		// paths[pathId] needs at least three waypoints; the hero is placed exactly on the third.
		var pos = paths[pathId].waypoints[2].transform.position;													//pozycja trzeciego punktu ścieżki
		CurrentHero.SetPosition(ref pos, false);
		StartCoroutine("SetTarget");
	}
	private IEnumerator SetTarget() {
		// One frame passes between SetPosition and SetTarget, and cutscenes stay blocked until
		// SetTarget has run.
		yield return null;
		CurrentHero.NPCController.SetTarget(destination, true, false, false);
		AllowCutscene = true;
	}
	
	
}
