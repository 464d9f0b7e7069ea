/*
 * Moves violett from the raft onto the ladder. MoveViolettOnRaft parents her to parent, so the
 * sequence animation started by MoveRaft carries her along. MoveViolettOnLader detaches her,
 * anchors the start of curve at her position and hooks the animator and mover events. While
 * hooked, each animator update advances the mover, and each object update writes the current
 * custom animation value into the animator. ReachedNode changes that value at waypoints 3 and 4,
 * and once the path is used up it schedules BackToNormal, which unhooks everything and returns
 * control.
 */
using UnityEngine;

public class LazienkaTratwa : AdventureItem
{
	public GameObject sequence;					//sekwencja animacji tratwy
	public NPCController violett;			//referencja do violetty
	public Transform parent;						//referencja do skoroszytu
	public CurvePaths curve;						//ściezka ruchu violetty od tratwy do drabiny
	
	private CurvePathMover mover;					//komponent skryptu curvemover
	int customAnimationId;							//Id aktualnego stanu moove'a violetty
	int customAnimation;							//aktualna animacja moove'a
	//ustawia violettę jako dziecko skoroszytu, tzw. łączy je
	public void MoveViolettOnRaft(string dumbS, int dumbI) {
		// The controller is switched off first, so input cannot steer her while she rides the
		// raft; only BackToNormal switches it on again.
		violett.DisableController();
		violett.transform.parent = parent.transform;
	}
	
	//wyzwala sekwencję animacji
	public void MoveRaft(string dumbS, int dumbI) {
		sequence.GetComponent<Animation> ().Play ();
	}
	
	//kopiuje pozycję violetty do ścieżki ruchu,
	//następnie ustawia wszelkie eventy i włącza obsługę ścieżki ruchu
	public void MoveViolettOnLader(string dumbS, int dumbI) {
		violett.transform.parent = null;															//odłączenie violetty od skoroszytu
		
		customAnimationId = Animator.StringToHash ("CustomAnimation");								//pobranie id stanu animacji w animatorze
		customAnimation = 27;																		//ustawienie stanu animacji

		// Both the first and second waypoints are moved onto her, so the curve opens with a
		// zero-length segment at her current spot instead of jumping her to where the path was
		// authored.
		curve.waypoints [0].transform.position = violett.transform.position;						//skopiowanie pozycji violetty do ścieżki ruchu
		curve.waypoints [1].transform.position = violett.transform.position;
		
		mover = violett.GetComponent<CurvePathMover> ();											//pobranie skryptu moove

		violett.AnimatorUpdated += OnAnimationUpdate;												//metoda updatu animacji
		violett.ObjectUpdated += OnObjectUpdate;													//metoda updatu ruchu
		mover.Reached += ReachedNode;																//metoda osiągnięcia punktu ścieżki

		mover.curvePaths.Add (curve);																// dodane ścieżki ruchu
		mover.looker.enabled = true;																//włączenie obserwacji obiektu do którego violetta zmierza
		mover.looker.onlyY=true;																	//obrót tylko wokół osi Y
		mover.looker.reverse = true;																//odwrócenie rotacji violetty
		

		// ustawienie animacji w animatorze
		violett.Animator.SetInteger (customAnimationId, customAnimation);
		
	}
	//jeżeli dotarliśmy do końca ścieżki, to wywolaj metodę złażenia. Oraz zmieniaj zachowanie violetty w różnych miejscach ścieżki
	public void ReachedNode(){
		// The mover leaves curvePath null after the last node, so null here means the climb is
		// over; the 0.8 s delay lets animation 1 start before control comes back.
		if (mover.curvePath == null) {														//jeśli osiągnęliśmy ostatni punkt ścieżki ruchu
			customAnimation=1;																//przywróć standardową animację
			violett.Animator.SetInteger(customAnimationId, customAnimation);				//ustaw ją w animatorze
			Invoke ("BackToNormal",0.8f);													//oraz odblokuj możliwość obsługi violetty
		}else{
			// Waypoint indices other than 3 and 4 leave customAnimation unchanged, so
			// OnObjectUpdate keeps writing the previous value.
			switch(mover.curvePath.waypoints.IndexOf(mover.GetCurentWaypoint)){				//tutaj pobieramy indeks aktualnego waypointa i w zależności od tego ustawiamy animację
				case 3:
					customAnimation=26;
					break;
				case 4:
					customAnimation=29;
					break;
			}
		}
	}
	
	//zmiana z trybu złażenia na tryb obsługi violetty, uruchomienie sekwencji, wyłączenie eventów i ustawienie parametrów
	public void BackToNormal() {
		CutsceneManager.Instance.PlayCutsceneChecked (47, true);
		violett.EnableController();
		violett.AnimatorUpdated -= OnAnimationUpdate;
		violett.ObjectUpdated -= OnObjectUpdate;
		mover.Reached -= ReachedNode;
		
		mover.looker.enabled = true;
		mover.looker.onlyY = false;
	}

	public void OnAnimationUpdate() {
		mover.MakeMove ();
	}

	private void OnObjectUpdate() {
		// Once the animator is moving into a state tagged custom, the requested value drops to 0
		// and stays there until ReachedNode sets a new one.
		if(violett.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))						//jeżeli następny stan ma tag custom to wyzeruj animację
			customAnimation=0;
		
		violett.Animator.SetInteger(customAnimationId, customAnimation);						//ustaw w animatorze animację
	}
}
