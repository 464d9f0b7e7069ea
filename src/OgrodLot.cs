/*
 * Flies the ladybug NPC along one of two curve paths. PrepareToFly disables the NPC's controller,
 * hooks the animator and object updates and plays the take-off animation. 0.4 s later, Fly anchors
 * the chosen path at the NPC, subscribes to the second waypoint's operation and the mover's
 * Reached event, and starts the mover slowly. Update eases the mover speed toward targetSpeed
 * while flying, NodeReached lowers that target, and EndReached switches to landing when the path
 * is done. LandOnGround re-enables the looker and sets variable 30394, and EnableController,
 * called separately, unhooks the updates and returns control.
 */
using UnityEngine;

public class OgrodLot : AdventureItem {

	public NPCController npcController;			//połączenie z biedronką
	public CurvePaths curveOn;					//ścieżka lotu dla kierunku innego niż 0
	public CurvePaths curveFrom;					//ścieżka lotu dla kierunku 0
	
	CurvePathMover curveMover;					//odwołanie do ruchu
	int customAnimationId;						//id animacji violetty
	int customAnimation;						//animacja violetty
	/// <summary>
	/// Copied from the int passed to PrepareToFly: 0 selects curveFrom and any other value selects
	/// curveOn.
	/// </summary>
	int direction;								//w lewo czy w prawo leci
	bool isFlying;								//czy leci czy nie
	float targetSpeed;							//do jakiej prędkości ma przyspieszyć ruch na curvie
	float startSpeed;							//prędkość startowa
	float lerpTime;								//czas interpolacji prędkości


	public override void OnInitialize () {		//połączenie z kontrolerem biedronki oraz ustawleni id animacji
		base.OnInitialize ();
		customAnimationId = Animator.StringToHash("CustomAnimation");
		curveMover = npcController.GetComponent<CurvePathMover>();
	}
	
	// lot biedronki
	public void PrepareToFly(string s, int direction) {
		npcController.Reset();							//reset kontrolera na potrzeby lotu
		
		npcController.AnimatorUpdated += OnAnimationUpdate;
		npcController.ObjectUpdated += OnObjectUpdate;
		npcController.DisableController();				//wyłączenie sterowania na czas lotu
		curveMover.looker.enabled = false;				//wyłaczenie obserwatora
		
		this.direction = direction;						//zapamiętanie kierunku
		customAnimation = 131;							//ustawienie animacji na rozpoczęcie lotu
		npcController.Animator.SetInteger(customAnimationId, customAnimation);
		Invoke("Fly", 0.4f);
	}
	
	public override void Update () {
		base.Update ();
		if(isFlying){											//będzie działać w czasie lotu
			// lerpTime reaches 1 after one second, after which Lerp clamps to targetSpeed. For
			// example, half a second after Fly the multiplier is 0.005 + 0.5 × (0.1 − 0.005) =
			// 0.0525.
			lerpTime += Time.deltaTime * 1f;					//zwiększenie czasu interpolacji
			curveMover.speedMult = Mathf.Lerp(startSpeed, targetSpeed, lerpTime);		//biedronka przyspiesza
		}
	}
	
	public void Fly() {										//ustalenie po jakiej krzywej ma się poruszać biedronka
		if(direction == 0) {									//początek ścieżki w miejscu biedronki
			curveFrom.waypoints[0].transform.position = npcController.transform.position;
			curveFrom.waypoints[1].operations.ExecuteOperation += NodeReached;								//w trakcie lotu subskrybuje eventy (co ma sie dziejać podczas lotu)
			curveMover.Reached += EndReached;
			curveMover.curvePaths.Add(curveFrom);												//dodaj sciezke lotu	
		} else {												//w przeciwnym razie druga ścieżka, również od biedronki
			curveOn.waypoints[0].transform.position = npcController.transform.position;		//subskrybuj event drugiego punktu oraz event na zakonczenie sciezki lotu
			curveOn.waypoints[1].operations.ExecuteOperation += NodeReached;
			curveMover.Reached += EndReached;
			curveMover.curvePaths.Add(curveOn);												//dodaj sciezke lotu
		}
		curveMover.speedMult = 0.005f;															//predkosc biedronki
		// logika przyspieszania
		targetSpeed = 0.1f;
		// startSpeed is read after speedMult is set, so the ramp starts from 0.005.
		startSpeed = curveMover.speedMult;
		lerpTime = 0f;
		isFlying = true;																		//biedronka leci
	}

	private void NodeReached(){															//zmien predkosc biedronki na targetSpeed kiedy osiagnie drugi waypoint
		// Restarts the ramp from whatever speed has been reached, now toward 0.05, so the flight
		// slows after the second waypoint.
		targetSpeed = 0.05f;
		startSpeed = curveMover.speedMult;
		lerpTime = 0f;	
	}	
	
	private void EndReached() {															//co sie ma dziac kiedy sie skonczy sciezka lotu
		// A null curvePath means the mover has finished its list; Reached calls in the middle of
		// the path are ignored.
		if(curveMover.curvePath == null) {													//jezeli przestajemy leciec
			// OnObjectUpdate writes this value to the animator on the following object updates.
			customAnimation = 132;														//zmien animacje na ladowanie biedronki
			Invoke("LandOnGround", 0.6f);													//wywolaj metode ktora przypisuje co ma sie stac kiedy doladuje biedronka
			isFlying = false;
		}
	}
	
	private void LandOnGround() {															//metoda ktora odsubskrybowuje sie ze sciezki i ustawia zmienna
		curveMover.Reached -= EndReached;
		// Turns back on the looker that PrepareToFly switched off for the flight.
		curveMover.looker.enabled = true;
		AdventureManager.Instance.SetVariable(30394, 0);
	}
	
	
	
	public void EnableController(string s, int p) {										// metoda przywracajaca obsluge po zakonczeniu lotu
		npcController.EnableController();													//włączenie obsługi
		npcController.AnimatorUpdated -= OnAnimationUpdate;								//odsubskrybuj
		npcController.ObjectUpdated -= OnObjectUpdate;
	}
	public void OnAnimationUpdate() {														// przesun biedronke po sciezce
		curveMover.MakeMove ();
	}
	
	private void OnObjectUpdate() {														// aktualizuj nastaw na custom
		// Once the next state is tagged custom, the requested value drops to 0, so the take-off or
		// landing request is not written again.
		if (npcController.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
			customAnimation = 0;
		npcController.Animator.SetInteger(customAnimationId, customAnimation);
	}
}
