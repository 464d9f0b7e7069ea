/*
 * Lets the player pull matches from the scene list onto the raft's free slots. A click on the
 * button only plays a cutscene, chosen by how far violett stands from placement. The pull itself
 * starts with Pulling, which runs AddMoveForce; that coroutine feeds a decaying power into
 * PullOnLand every frame. PullOnLand parents the first scene match to slots[0] and draws it toward
 * that slot's origin. Once the match is within safeDist, it moves to safeElement and leaves both
 * lists. Update then finishes its glide, snaps it into place and raises State. When no slots
 * remain, it sets variable 1015, enables the raft collider and calls MoveFromScene on scena.mysz
 * and scena.kot. scena.zapalki and slots are shared with LazienkaZapalkaSelector, which may also
 * assign zapalka.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LazienkaTratwaBuilder : AdventureItem {
	public Transform violett;											//referencja do violetty
	public Transform placement;											//miejsce odbudowy
	public LazienkaScene scena;											//referencja do sceny lazienki
	public ButtonBase button;											//referencja do lassa
	public List<Transform>  slots;										//referencja do dziur
	public AdventureNPC npc;											//referencja do npc (zapałek)
	public GameObject tratwa;
	/// <summary>
	/// Compared in Click against the straight-line distance between violett and placement.
	/// </summary>
	public float minRange = 0.5f;										//w jakiej odległości od miejsca może się udać montaż zapałek
	public float safeDist = 0.5f;										//w jakiej odleg i od dziury jest zapałka
	public float multiply = 1f;											//modyfikator przesuwania tratwy
	Vector2 firstTouch;													//pierwszy punkt gdzie nastąpił input
	Vector2 lastTouch;													//ostatni punkt do którego nastąpił draging
	public GameObject zapalka;											//aktualna zapałka
	/// <summary>
	/// Matches that passed the safeDist test but are still gliding in; Update only ever works on
	/// the first entry.
	/// </summary>
	List<Transform>  safeElement;										//referencja do bezpiecznej zapałki
	float dist;															//odległość na której ustawiona jest zapałka
	/// <summary>
	/// Set by Pulling, so the first MoveTo of a pull records the starting distance that scales the
	/// speed.
	/// </summary>
	bool first;															//czy dopiero wyciągamy zapałkę



//	Metoda inicjalizująca lassa i listę dla zapałek
    public override void OnInitialize()
    {
        base.OnInitialize();             
        button.OnClick += Click; 
		safeElement=new List<Transform>();
	}

	
	// metoda odpowiedzialna za wyliczanie trajektorii i rotacji dla przemieszczającej się zapałki
	private void MoveTo(Transform z, float power){
		if(first){
			// dist is taken from zapalka, not from z: it is the held match's distance from its
			// slot origin at the start of the pull.
			dist = Vector3.Distance (zapalka.transform.localPosition, Vector3.zero);
			first = false;
		}
		// Step size scales with power/dist, so a match that starts further away covers more per
		// unit of power. For example, power 3, dist 1.5 and multiply 1 give 100 degrees per second
		// of rotation and 0.1 units per second of movement.
		z.transform.localRotation = Quaternion.RotateTowards(z.transform.localRotation, Quaternion.identity, Time.deltaTime*50f * ((power/dist))*multiply);				// tutaj zapałka porusza się w kierunku początku układu współrzędnych
		z.transform.localPosition = Vector3.MoveTowards (z.transform.localPosition, Vector3.zero, Time.deltaTime * 0.05f * (power / dist)*multiply);
	}
	//metoda która eventem włącza się w momencie kliknięcia w tratwę
	public void Click(InputPhase inputPhase, ButtonBase button){
		if (inputPhase == InputPhase.InputEnded) {															//jeżeli klikniemy w lasso
			// Same guard as in PullOnLand: there must be a match left in the scene or one already
			// held, and at least one free slot.
			if ((scena.zapalki.Count > 0 || zapalka!=null) && slots.Count>0) {							//a w scenie jest zapałka do klikania, lub ciągniemy przypiętą zapałkę i wolna jest jakaś dziura w tratwie
				if (!CutsceneManager.Instance.IsPlaying) {												//jeżeli nie jest odtwarzana cutscénka
					if (Vector3.Distance (violett.position, placement.position) < minRange) {			//i jeżeli violetta stoi w odpowiedniej odległości od tratwy
						CutsceneManager.Instance.PlayCutsceneChecked (15, true);						//wplay "dobre miejsce"
					} else {
						CutsceneManager.Instance.PlayCutsceneChecked (16, true);						//wplay "złe miejsce"
					}
				}
			} else {
				AdventureScene.Instance.PlayViolettNoNoCutscene();
			}
			// Focus is dropped after every ended click, whether or not a cutscene played.
			button.OnFocusOff();

		}else if(inputPhase == InputPhase.InputEnded){
			button.OnFocusOff();
		}
	}

	//event uruchamiający dosypywanie siły przy ciągnięciu
	public void Pulling(string s, int i){
		first = true;
		// Started by name, so PullOnLand can stop it by name.
		StartCoroutine ("AddMoveForce");
	}


	//metoda porusza zapałką, klika na zapałkę, ściąga ją z zapałkiarki lub przyklejonej zapałki,umiejscawia na tratwie
	public void PullOnLand(float power){
		if ((scena.zapalki.Count > 0 || zapalka!=null) && slots.Count>0) {		//jeżeli spełnione są warunki, znowu :P

			if (zapalka == null) {												//jeżeli jeszcze nie przestawiliśmy zapałki
				// Attaching a new match ends the force coroutine, so moving that match takes
				// another call to Pulling.
				StopCoroutine("AddMoveForce");									//wyłącz coroutinę, aby nie dosypywać siły
				zapalka = scena.zapalki [0];									//wyciągnij zapałkę z listy zapałek
				zapalka.transform.parent = slots [0];							//ustaw ją jako dziecko slotu
			} else {															//w przeciwnym razie
				MoveTo (zapalka.transform, power);								//przemieszczaj zapałkę do zera
			}

			// The match is accepted only while it still hangs under slots[0]. With safeDist 0.5, a
			// local distance of 0.4 accepts it, while 0.6 keeps it being pulled.
			if (Vector3.Distance (zapalka.transform.localPosition, Vector3.zero) < safeDist && zapalka.transform.parent == slots [0]) {
				safeElement.Add (zapalka.transform);							//jeżeli zapałka jest w bezpiecznej odległości to w bezpieczne zapałki dodaj
				scena.zapalki.Remove (zapalka);									//przemieść ją z listy zapałek scenowych
				// Removing slots[0] makes the next free slot the target for the following match.
				slots.RemoveAt (0);												//oraz z listy pustych miejsc
				zapalka.GetComponent<Collider> ().enabled = false;				//ustaw collider zapałki na disable
				zapalka = null;													//wyzeruj zapałkę
			} else if (scena.zapalki.Count > 0) {								
				// Reached when the held match is no longer in the scene list: its collider is
				// switched off and the first remaining scene match is taken instead.
				if (!scena.zapalki.Contains (zapalka)) {						//w przeciwnym razie
					StopCoroutine ("AddMoveForce");								//zatrzymaj dosyp siły 
					zapalka.GetComponent<Collider> ().enabled = false;			//wyłącz collider
					zapalka = scena.zapalki [0];								// ściąganego obiektu zmień na nowy obiekt
					zapalka.transform.parent = slots [0];						// i ustaw go jako dziecko
				}
			} else {															//a w przeciwnym razie
				// Nothing is left to pull in the scene, so the held reference is dropped.
				zapalka = null;													//wyzeruj zapałkę
			}

		}
	}

	//metoda ustawiająca zapałkę na tratwie
	public override void Update ()
	{
		base.Update ();
		if (safeElement.Count > 0) {																	//jeżeli mamy bezpieczną zapałkę
			// 0.01 is the snap threshold; until the match is that close, MoveTo with power 1 keeps
			// drawing it in each frame.
			if (Vector3.Distance (safeElement [0].localPosition, Vector3.zero) < 0.01f) {				//sprawdź czy jest odpowiednio blisko zera
				safeElement [0].localPosition=Vector3.zero;												//jeżeli tak to wyzeruj jej rotację i position
				safeElement [0].localRotation = Quaternion.identity;
				safeElement.RemoveAt (0);																//usuń ją
				// State rises by one for each match that is placed.
				State.value = State.value + 1;															//ustaw state na kolejny
				// The raft's own collider becomes clickable only after the last slot is filled.
				if(slots.Count==0){
					AdventureManager.Instance.SetVariable(1015, 5);
					tratwa.GetComponent<Collider>().enabled=true;
					scena.mysz.MoveFromScene(string.Empty, 0);											//wywołaj również zejście myszy i kota
					scena.kot.MoveFromScene(string.Empty, 0);
				}
			} else {
				MoveTo(safeElement [0].transform, 1);													//w przeciwnym razie przesuwaj dalej
			}
		}
	}

	//dosyp siły w zależności od transcurs time
	IEnumerator AddMoveForce(){
		// Lerping toward 0 by deltaTime each frame makes power decay roughly exponentially. At 60
		// fps it falls about 1.7% per frame, so going from 3 to below 0.1 takes about 3.4 seconds.
		float power = 3;																				//im dłużej ciągniemy tym zapałka sama wtedy leci
		while (power > 0.1f) {
			power = Mathf.Lerp (power, 0, Time.deltaTime);												//sprawić aby zapałki przestały ciągnąć w pewnym czasie
			PullOnLand (power);																			//wywołaj metodę przemieszczającą zapałkę i dodaj power w zależności od czasu
			yield return 0;
		}
		
		yield return 0;
	}


	//usuń określoną ilość pustych miejsc
	public void RemoveSlot(string s,int i){
		// Removes i entries from the front of slots; i must not exceed slots.Count, and zero or a
		// negative i removes nothing.
		for (; i > 0; i--) {
			slots.RemoveAt (0);
		}
	}
}
