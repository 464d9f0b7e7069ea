/*
 * Scene script for the island. It exposes cutscene callbacks taking (string, int) that forward to
 * WyspaController, the swans, the Diva's music, the weather and the altar sound. It also runs the
 * fly mini-game: ToFliesGame plays a cutscene, sets variable 30320 to 1 and restarts a one-shot
 * timer of 12. Update ends the game when the timer fires or when the heroine is back in
 * NavmeshWalk. The three FlyItems are tracked by their Telekinesed flags. Write and Read persist
 * camera, flies, the MUCHY collider, controller and weather in one fixed order, and OnEnter
 * restores the game from the variable.
 */
using UnityEngine;

public class WyspaScene : AdventureScene
{
    public SoundPlayer AltarSound;
    public AdventureItem Elevator;

    public Transform FliesPosition;
    public Transform AltarSound2;
    public Transform MotorekPosition;
    public Transform MotorekSound;
    public MeshCollider[] Water;

    /// <summary>
    /// Enables the developer hotkeys and the save label only together with
    /// AdventureManager.IsDeveloper.
    /// </summary>
    bool _WYSPA_DEBUG = false;

    bool FliesGameEnabled;

    public DivaNPC Diva;
    public WeatherChanger Weather;

    public WyspaController MyController;

    public Swans Swans;

    public NPCController Violett;

	public FlyItem Fly1;
	public FlyItem Fly2;
	public FlyItem Fly3;
    public AdventureItem AllFlies;

    public SamolotViolettLot violettLot;
    public AdventureItem muchyItem;
    /// <summary>
    /// Fires once after 12 units of time; Restart and Disable control it from the game entry and
    /// exit methods.
    /// </summary>
    SimpleTimer TelekinesisGameTimer = new SimpleTimer(12, SimpleTimer.TimerType.ONCE);

    /// <summary>
    /// Static, so it is shared by all instances; this class sets it true in ApplyLowestQuality and
    /// never resets it.
    /// </summary>
    static bool _IsLowEnd = false;
    public static bool IsLowEnd
    {
        get
        {
            return _IsLowEnd;
        }
    }

    public void ThrowFliesToZabon(string stringParam, int intParam) //for timer cutscene
    {
        // Variable 30300 holds how many flies were caught; for example, 2 drops Fly1 and Fly2.
        // Values outside 1 to 3 drop none.
        var numberOfFliesTelekinesed = AdventureManager.Instance.GetVariable(30300);

        if(numberOfFliesTelekinesed == 1)
        {
            Fly1.StartFallingToZabon();
        }
        else if(numberOfFliesTelekinesed == 2)
        {
            Fly1.StartFallingToZabon();
            Fly2.StartFallingToZabon();
        }
        else if(numberOfFliesTelekinesed == 3)
        {
            Fly1.StartFallingToZabon();
            Fly2.StartFallingToZabon();
            Fly3.StartFallingToZabon();
        }

    }

    public void NextWeather(string stringParam, int intParam) //for timer cutscene
    {
        var musicChangedFrom = Diva.GetCurrentMusic();

        Diva.ChangeToNextMusic(); 

        var musicChangedTo = Diva.GetCurrentMusic();
        // The weather changes only if the music actually changed; the music value is cast to
        // WyspaPogoda.
        if (musicChangedFrom != musicChangedTo) Weather.OnDivaChangedMusic((WyspaPogoda)musicChangedTo);
    }

    public void ChangeWeatherToLastGivenMusic(string stringParam, int intParam)
    {
        var musicChangedFrom = Diva.GetCurrentMusic();
        Diva.ChangeToLastGivenMusic();
        var musicChangedTo = Diva.GetCurrentMusic();
        if (musicChangedFrom != musicChangedTo) Weather.OnDivaChangedMusic((WyspaPogoda)musicChangedTo);
    }

	public override void Start()
	{
		base.Start();
		
		// Indices 0 to 2 match the cases used by the animation callbacks and OnFlyIsPushed.
		Fly1.Index = 0;
		Fly2.Index = 1;
		Fly3.Index = 2;
	}

	public void SwansAttack(string stringParam, int intParam)
	{
		Swans.Attack();
	}

    public bool AreAllFliesTelekinesed()
    {
		return Fly1.Telekinesed & Fly2.Telekinesed & Fly3.Telekinesed;
    }

    public void UnleashFlies()
    {
        // Re-enables the flies' collider, and only the flies not yet caught arrive.
        muchyItem.SetColliderEnabled(true, false);
        if (!Fly1.Telekinesed) Fly1.Arrive();
        if (!Fly2.Telekinesed) Fly2.Arrive();
        if (!Fly3.Telekinesed) Fly3.Arrive();
    }

    public void FliesAway()
    {
        muchyItem.SetColliderEnabled(false, false);
        if (!Fly1.Telekinesed) Fly1.FlyAway();
        if (!Fly2.Telekinesed) Fly2.FlyAway();
        if (!Fly3.Telekinesed) Fly3.FlyAway();
    }

    /// <summary>
    /// While one fly plays its catch animation, the other uncaught flies are hidden;
    /// OnFlyTelekinesedAnimationFinished shows them again.
    /// </summary>
    public void OnFlyTelekinesedAnimationStarted(int which)
	{
		switch(which) {
			case 0:
			{
				if(Fly2.Telekinesed == false)
				Fly2.SetObjectEnabled(false);
			    if(Fly3.Telekinesed == false)
				Fly3.SetObjectEnabled(false);					
			}
			break;
			case 1:
			{
				if(Fly1.Telekinesed == false)
			    Fly1.SetObjectEnabled(false);
			    if(Fly3.Telekinesed == false)
			    Fly3.SetObjectEnabled(false);					
			}
			break;
			case 2:
			{
			    if(Fly1.Telekinesed == false)
				Fly1.SetObjectEnabled(false);
			    if(Fly2.Telekinesed == false)
				Fly2.SetObjectEnabled(false);					
			}break;
		}
    }

    public void OnFlyTelekinesedAnimationFinished(int which)
	{
		switch(which) {
			case 0:
			{
				if(Fly2.Telekinesed == false)
					Fly2.SetObjectEnabled(true);
			    if(Fly3.Telekinesed == false)
					Fly3.SetObjectEnabled(true);					
			}
			break;
			case 1:
			{
				if(Fly1.Telekinesed == false)
					Fly1.SetObjectEnabled(true);
			    if(Fly3.Telekinesed == false)
					Fly3.SetObjectEnabled(true);					
			}
			break;
			case 2:
			{
				if(Fly1.Telekinesed == false)
					Fly1.SetObjectEnabled(true);
			    if(Fly2.Telekinesed == false)
					Fly2.SetObjectEnabled(true);					
			}
			break;
		}
    }

    public void OnMusicGivenToDiva(string stringParam, int intParam) //for timer cutscene and for gaining flies
    {
        Diva.OnMusicGivenToDiva((WyspaPogoda)intParam);
    }

    public int GetDivaMusicsNo()
    {
        return Diva.GetMusicsNo();
    }


    public void GoIntoSmallBoat(string stringParam, int intParam)
    {
        MyController.GoIntoSmallBoat();
    }

    public void SitDownSmallBoat(string stringParam, int intParam)
    {
        MyController.SitDownSmallBoat();
    }
    
    public void SitDownSmallBoat2(string stringParam, int intParam)
    {
        MyController.SitDownSmallBoat2();
    }

    public void GoOutSmallBoat(string stringParam, int intParam)
    {
        MyController.GoOutSmallBoat();
    }
	
	public void AttachToSmallBoat(string stringParam, int intParam)
    {
        MyController.AttachToSmallBoat();
    }
	
	public void AttachToGrasshopperBoat(string stringParam, int intParam)
    {
        // Runs after the controller, so it overrides the property-update flag
        // AttachToGrasshopperBoat set to true.
        MyController.AttachToGrasshopperBoat();
        currentHero.ShouldUpdateProperties = false;
    }
	
	public void AttachToElevator(string stringParam, int intParam)
    {
        MyController.AttachToElevator();
    }
	
	public void AttachToWalkmesh(string stringParam, int intParam)
    {
        MyController.AttachToWalkmesh();
    }

    public void GoOutGrasshopperBoat(string stringParam, int intParam)
    {
        MyController.GoOutGrasshopperBoat();
    }

    public void GoIntoGrasshopperBoat(string stringParam, int intParam)
    {
        MyController.GoIntoGrasshopperBoat();
    }

    public void GoIntoGrasshopperBoat2(string stringParam, int intParam)
    {
        MyController.GoIntoGrasshopperBoat2();
    }

    public void GoOutGrasshopperBoat2(string stringParam, int intParam)
    {
        MyController.GoOutGrasshopperBoat2();
        // Switches property updates back on after leaving the grasshopper boat.
        currentHero.ShouldUpdateProperties = true;
    }

    public void JumpEnded(string StringParam, int intParam)
    {
        violettLot.EnableController(StringParam, intParam);
    }

    public void ForceJump(string StringParam, int intParam)
    {
        violettLot.PrepareToFly(StringParam, intParam);
    }

    public bool AreSwansBlockingPass()
    {
        return Swans.AreSwansBlockingPass();
    }

    public void GoAwaySwans() // for swans cutscene
    {
        Swans.GoAway();
    }

    bool IsFliesGameEnabled()
    {
        return FliesGameEnabled;
    }

    void ToFliesGame()
    {
        CutsceneManager.Instance.PlayCutscene(48);

        // Variable 30320 stores whether the game is on, so OnEnter can restore it.
        FliesGameEnabled = true;
        AdventureManager.Instance.SetVariable(30320, 1);
        // Swaps the grouped flies item for the three individual flies.
        AllFlies.SetObjectEnabled(false);
        Fly1.SetObjectEnabled(true);
        Fly2.SetObjectEnabled(true);
        Fly3.SetObjectEnabled(true);

        TelekinesisGameTimer.Restart();
       }

    void FromFliesGame()
    {
    	// The timer is disabled first, so Update cannot end the game a second time.
    	TelekinesisGameTimer.Disable();
        CutsceneManager.Instance.PlayCutscene(49);

        FliesGameEnabled = false;
        AdventureManager.Instance.SetVariable(30320, 0);
        // The grouped item comes back only while at least one fly is still uncaught.
        if (AreAllFliesTelekinesed() == false) AllFlies.SetObjectEnabled(true);
    }

    public void OnTelekinesisGameStarted(string StringParam, int intParam)
    {
        ToFliesGame();
    }

    public void OnTelekinesisGameFinished()
    {
        FromFliesGame();
    }
    
    public override void Update()
    {
        base.Update();

        if (AdventureManager.IsDeveloper && _WYSPA_DEBUG)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1)) CutsceneManager.Instance.PlayCutscene(101);
            if (Input.GetKeyDown(KeyCode.Alpha2)) CutsceneManager.Instance.PlayCutscene(102);
            if (Input.GetKeyDown(KeyCode.Alpha3)) CutsceneManager.Instance.PlayCutscene(103);
            if (Input.GetKeyDown(KeyCode.Alpha4)) CutsceneManager.Instance.PlayCutscene(104);
            if (Input.GetKeyDown(KeyCode.Alpha5)) CutsceneManager.Instance.PlayCutscene(105);
            if (Input.GetKeyDown(KeyCode.Alpha6)) CutsceneManager.Instance.PlayCutscene(106);
            if (Input.GetKeyDown(KeyCode.Alpha7)) CutsceneManager.Instance.PlayCutscene(107);
            if (Input.GetKeyDown(KeyCode.Alpha8)) CutsceneManager.Instance.PlayCutscene(108);
        }

        // Returns true once the timer expires; that ends the game.
        if (TelekinesisGameTimer.Tick())
        {
            OnTelekinesisGameFinished();
        }

        if (IsFliesGameEnabled())
        {
            // Walking normally again also ends the game. FromFliesGame clears the flag, so this
            // runs only once.
            if (Violett.state == NPCController.State.NavmeshWalk)
            {
                OnTelekinesisGameFinished();
            }
        }
    }

    public void OnAllFliesTelekinesed(string StringParam, int intParam)
    {
        Weather.OnAllFliesTelekinesed();
    }

    public void PlayAltarSound(string stringParam, int intParam)
    {
        AltarSound.Play();
    }

    public void StopAltarSound(string stringParam, int intParam)
    {
        AltarSound.Stop(true);
    }

    public override void Write(GameBinaryWriter writer)
    {
        base.Write(writer);
        // Order: base data, camera zoom, camera speed, three fly flags, MUCHY collider,
        // controller, weather. Read mirrors it exactly.
        var _cameraZoom = AdventureScene.Instance.adventureCamera.ZoomValue;
        writer.Write(_cameraZoom);

        var _cameraSpeed = AdventureScene.Instance.adventureCamera.LookSpeedValue;
        writer.Write(_cameraSpeed);

		writer.Write(Fly1.Telekinesed);
		writer.Write(Fly2.Telekinesed);
		writer.Write(Fly3.Telekinesed);

        // A leading slash makes Find match only a root-level object named MUCHY.
        GameObject MUCHY = GameObject.Find("/MUCHY");
        writer.Write(MUCHY.GetComponent<Collider>().enabled);

        MyController.Write(writer);
        Weather.Write(writer);
    }
    public override void Read(GameBinaryReader reader)
    {
        base.Read(reader);
        var _cameraZoom = reader.ReadSingle();

        var _cameraSpeed = reader.ReadSingle();
        
        // Re-aims the camera at the heroine with the saved zoom and speed.
        AdventureScene.Instance.adventureCamera.LookAt(Violett.gameObject.transform, _cameraZoom, _cameraSpeed, false);
        
		Fly1.Telekinesed = reader.ReadBoolean();
		Fly2.Telekinesed = reader.ReadBoolean();
		Fly3.Telekinesed = reader.ReadBoolean();

        GameObject MUCHY = GameObject.Find("/MUCHY");
        MUCHY.GetComponent<Collider>().enabled = reader.ReadBoolean();

        MyController.Read(reader);
        Weather.Read(reader);
    }

    public void DetermineNextWeather(string stringParam, int intParam)
    {
        var nextMusic = Diva.DetermineNextMusic();

        AdventureManager.Instance.SetVariable("NextWeather", nextMusic);
    }

    public override int OnBeforeEnter(bool play = true)
    {
        // The base runs first, then the weather, then the controller's OnBeforeEnter, which
        // reattaches the carrier restored by Read.
        var res =  base.OnBeforeEnter(play);

        Weather.OnBeforeEnter();

        Violett.GetComponent<WyspaController>().OnBeforeEnter();

        return res;
    }

    public void OnGrashopperBoatCall(string stringParam, int intParam)
    {
        Boat boat = MyController.GetGrasshopperBoat();
        GrasshopperBoatAnimations animations = boat.GetComponent<GrasshopperBoatAnimations>();
        // Starts the arrival clip only when no transport sequence is already running.
        if(animations.TransportSequenceContinues == false)
        	animations.PlayPrzyplywaClip();
    }

    void OnGUI()
    {
        if (AdventureManager.IsDeveloper && _WYSPA_DEBUG)
        {
            GUILayout.Label("Can save: " + CanSaveGame);
        }
    }

    public void OnFlyTelekinesed(int index)
    {
        // Once all three flies are caught, the collider is switched off and the buzzing stops.
        if (Fly1.Telekinesed & Fly2.Telekinesed & Fly3.Telekinesed)
        {
            muchyItem.SetColliderEnabled(false, false);
            Weather.SoundBzyczenieMuch.Stop(true);
        }
    }

    public void OnFlyIsPushed(string stringParam, int intParam)
    {
        // An index outside 0 to 2 pushes no fly.
        if (intParam == 0) Fly1.ToPushed();
        else if (intParam == 1) Fly2.ToPushed();
        else if (intParam == 2) Fly3.ToPushed();
    }

    public override int OnEnter(bool play = true)
    {
        var result = base.OnEnter(play);

        var gameState = AdventureManager.Instance.GetVariable(30320);
        // 0 leaves the game off, though FromFliesGame still plays its cutscene; any other value
        // restarts the game and its timer.
        if (gameState == 0) FromFliesGame();
        else ToFliesGame();

        return result;
    }
    protected override void ApplyLowestQuality()
    {
        base.ApplyLowestQuality();
        _IsLowEnd = true;
    }

    public void ActivateWater(string stringParam, int intParam)
    {
        // Enables every water mesh collider, then the swans' item collider.
        for (int i = 0; i < Water.Length; i++)
        {
            Water[i].enabled = true;
        }
        var bakaGO = Swans.GetComponent<AdventureItem>();
        bakaGO.SetColliderEnabled(true, true);
    }


    public void DeactivateWater(string stringParam, int intParam)
    {
        for (int i = 0; i < Water.Length; i++)
        {
            Water[i].enabled = false;
        }
        var bakaGO = Swans.GetComponent<AdventureItem>();
        bakaGO.SetColliderEnabled(false, true);
    }
}
