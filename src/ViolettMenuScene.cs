/*
 * Controls the main menu scene. Awake sets up the platform and reads every save slot's header.
 * Start initializes every menu screen, enters the start screen, and wires the logo and
 * achievements-service buttons. The MenuScreens values index menuScreen, so SwitchScreen, Fade and
 * OnFadeFinished work together through currentScreen: a fade-out ends by loading a scene or
 * quitting according to the screen set before it. The tcEnabled flag gates all input, and both the
 * fade methods and the input-mode handler read or change it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.IO;

public class ViolettMenuScene : MonoBehaviour
{
    /// <summary>
    /// lista ekranów menu
    /// </summary>
    public enum MenuScreens {
        Main,
        Options,
        Load,
        Credits,
		TheEnd,
		GamePad,
        Bestie,
        Loading,
        Exiting,
    }
    /// <summary>
    /// Określenie ekranu startowego menu
    /// </summary>
    public static MenuScreens startScreen = MenuScreens.Main;
    public static bool IsTheEnd;
    /// <summary>
    /// Camera sets handed to TraceCollider: the credits set while the credits screen is shown, the
    /// playing set otherwise.
    /// </summary>
    public CameraData[] playingCameraData;
    public CameraData[] creditsCameraData;
    public MenuScreen[] menuScreen;
    public Fade fade;
    public BroadcastCollider feLogo;
    public BroadcastCollider buyMusic;
    public BroadcastCollider gamecenter;

    public BroadcastCollider googlePlayButton;
    public BroadcastCollider googlePlayAchievments;
    public BroadcastCollider googlePlayLogin;
    public Animation googlePlayAnimation;
    public Material googlePlayOnOff;

    public GameObject mask;

    /// <summary>
    /// Shader property id for "_gray", cached in Awake before Update first reads googlePlayOnOff.
    /// </summary>
    int grayPropertyID;

    MenuScreens currentScreen;
    
    static readonly string FOREVER_WWW = "http://www.studio.example";
    static readonly string MUSIC_WWW = "https://itunes.apple.com/album/violett-soundtrack/id785656003";

    /// <summary>
    /// The cursor mode in use before switching to gamepad. It is restored when mouse and keyboard
    /// come back.
    /// </summary>
    CursorScript.CursorMode saveCursorMode;
    bool isCreditsScreen;

    /// <summary>
    /// Describes one save slot. The slot is either backed by a file at path or virtual, meaning it
    /// has a location and the current time but no file. Only Rescan sets exists.
    /// </summary>
    public class SaveGameInfo
    {
        public bool exists;
        public int index;
        public Location location;
        public long date;
        public string path;
        public bool isVirtual;
        public bool isCheckpoint;

        /// <summary>
        /// Slot backed by a file. exists stays false until Rescan finds and reads the file.
        /// </summary>
        public SaveGameInfo(int index, bool isCheckpoint)
        {
            this.index = index;
            this.path = Platform.Current.GetSaveGameFilePath(index, false);
            this.exists = false;
            this.isVirtual = false;
            this.isCheckpoint = isCheckpoint;
        }
        /// <summary>
        /// Virtual slot for a given location, with an empty path. It needs no file to exist.
        /// </summary>
        public SaveGameInfo(int index, Location loc)
        {
            this.index = index;
            this.isCheckpoint = false;
            this.SetVirtual(loc);
        }

        /// <summary>
        /// Any exception while reading is logged and the slot is marked missing. exists always ends
        /// up equal to the returned value.
        /// </summary>
        public bool Rescan()
        {
            bool success = false;
            try
            {
                success = Rescan_Internal();
            }
            catch (System.Exception ex)
            {
                success = false;
                exists = false;
                Debug.LogException(ex);
            }
            exists = success;
            return success;
        }

        public void SetVirtual(Location location)
        {
            this.isVirtual = true;
            this.location = location;
            this.date = System.DateTime.Now.ToBinary();
            this.path = string.Empty;
        }

        public bool Rescan_Internal()
        {
            if (isVirtual)
            {
                this.exists = true;
                return true;
            }

            // A missing file returns false at once, without reading anything.
            exists = Platform.Current.IsFileExists(path);
            if (!exists) return exists;

            byte[] fileContents = null;
            Platform.Current.ReadFile(path, out fileContents);

            bool success = true;

            using (GameBinaryReader bdr = new GameBinaryReader(new MemoryStream(fileContents)))
            {
                // The first Int32 is the format version, which is also stored on the reader.
                // Versions 3 through 16 continue with an Int64 date in DateTime binary form, then
                // an Int32 location.
                int v = bdr.ReadInt32();
                bdr.Version = v;

                if (v == 16)
                {
                    success = true;
                    this.date = bdr.ReadInt64();
                    this.location = (Location)bdr.ReadInt32();
                }
                else if (v >= 3 && v < 16)
                {
                    success = true;
                    this.date = bdr.ReadInt64();
                    this.location = (Location)bdr.ReadInt32();
                }
                else
                {
                    // Any other version deletes the file from disk, and the slot is reported as
                    // not existing.
                    Platform.Current.DeleteFile(path);
                    exists = false;
                    success = false;
                }
            }

            return success;
        }
    }

	private void Awake()
	{
        // To fix cursor preview issue: http://stackoverflow.com/a/16054362 and http://docs.unity3d.com/ScriptReference/Cursor-visible.html
        Cursor.SetCursor(null, Vector3.zero, CursorMode.Auto);
        Cursor.visible = true;

        // Must come before RescanSaveGamesInfo, because SaveGameInfo gets paths and file access
        // from Platform.Current.
        Platform.Initialize();
        grayPropertyID = Shader.PropertyToID("_gray");
        AdventureManager.DestroyManager();
		RescanSaveGamesInfo();
	}

	/// <summary>
	/// Switching to mouse restores the saved cursor mode and, if input is enabled, restores the
	/// trace cameras through EnableInput. Switching to gamepad clears the trace cameras, hides the
	/// cursor, and allows the gamepad if input is enabled. Either way the gamepad manager follows
	/// tcEnabled, so input stays off during a fade.
	/// </summary>
	void InputManagerScript_InputChanged (InputMode mode)
	{
		if(mode == InputMode.MouseAndKeyboard)
		{
			CursorScript.Instance.mode = this.saveCursorMode;
			CursorScript.Instance.SetVisible(AdventureItemHintIcon.Arrow, true);
            if (tcEnabled) EnableInput();
		}
		else
		{
            TraceCollider.Instance.cameras = TraceCollider.NullCameraData;
            this.saveCursorMode = CursorScript.Instance.mode;
			CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
			CursorScript.Instance.mode = CursorScript.CursorMode.Hidden;
            CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
            if (tcEnabled) InputManager.AllowGamePad = true;
        }
        GamePadManager.Instance.Enabled = tcEnabled;
    }

	public void Start()
	{
        // The cursor mode is saved before it may be hidden below, so a later switch to mouse
        // restores the starting mode.
        this.saveCursorMode = CursorScript.Instance.mode;
		if(Platform.InputManagerScript.UseGamePad)
		{
            TraceCollider.Instance.cameras = TraceCollider.NullCameraData;
            CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
			CursorScript.Instance.mode = CursorScript.CursorMode.Hidden;
            CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
        }
		Platform.InputManagerScript.InputChanged += InputManagerScript_InputChanged;

		if(ViolettMenuScene.IsTheEnd)
		{
			startScreen = MenuScreens.TheEnd;
		}
		else
		{
			startScreen = MenuScreens.Main;
		}
        
		SoundSystem.Instance.OnInitialize ();
        Localization localization = Localization.Instance;
        if (DebuggerLog.AdventureScene)
        {
            Debug.Log("Localization ready " + localization);
        }

		// Every screen is initialized, but only the start screen gets OnEnter. The others are
		// entered later through SwitchScreen.
		for(int i = 0; i< menuScreen.Length; i++)
		{
			menuScreen[i].Initialize();
		}		
		menuScreen[(int)startScreen].OnEnter();
		currentScreen = startScreen;
        feLogo.cursor = AdventureItemHintIcon.Hand;
        feLogo.Input += feLogo_Input;

        // The buy-music and gamecenter buttons are hidden in this scene.
        buyMusic.gameObject.SetActive(false);

        gamecenter.gameObject.SetActive(false);

        googlePlayAchievments.Input += new BroadcastCollider.InputEventHandler(googlePlay_Input);
        googlePlayLogin.Input += new BroadcastCollider.InputEventHandler(googlePlayLogin_Input);
        googlePlayButton.Input += new BroadcastCollider.InputEventHandler(googlePlayButton_Input);

        // The flag is set or cleared by the login button, so an earlier login is retried on the
        // next launch.
        if (ViolettPlayerPrefs.SocialAutoLogin) 
		StartCoroutine (DelayAutoLogin ());
	}

	/// <summary>
	/// Waits two frames and then one second before calling Authenticate with no callback.
	/// </summary>
	IEnumerator DelayAutoLogin()
	{
		//waiting, unity problem
		yield return 0;
		yield return 0;
		yield return new WaitForSeconds (1);
		Platform.Current.Authenticate (null);
	}

	/// <summary>
	/// Toggles the achievements panel with the "GameCenterOn" clip. If the clip is playing, its
	/// speed is reversed mid-way. If it is idle with local y above -8, it plays backward from the
	/// end. Otherwise it plays forward from the start.
	/// </summary>
	void playGoogleAnimation()
	{
		if (googlePlayAnimation.isPlaying) 
		{
			googlePlayAnimation ["GameCenterOn"].speed = -googlePlayAnimation ["GameCenterOn"].speed;
		}
		else
		if(googlePlayAnimation.transform.localPosition.y > -8) {
			googlePlayAnimation ["GameCenterOn"].speed = -1;
			googlePlayAnimation ["GameCenterOn"].normalizedTime = 1;
			googlePlayAnimation.Play ("GameCenterOn");
		}
		else
		{
			googlePlayAnimation ["GameCenterOn"].speed = 1;
			googlePlayAnimation ["GameCenterOn"].normalizedTime = 0;
			googlePlayAnimation.Play ("GameCenterOn");
		}
	}

    void googlePlayButton_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (inputPhase != InputPhase.InputBegan) return;
        playGoogleAnimation();
    }


	void googlePlayLogin_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase != InputPhase.InputBegan) return;

		// Logging in also turns auto-login on. Logging out turns it off and toggles the panel
		// animation.
		if (!Social.localUser.authenticated) 
		{
			Platform.Current.Authenticate (null);
			ViolettPlayerPrefs.SocialAutoLogin = true;
		}
		else
		{
			Platform.Current.SignOut ();			
			ViolettPlayerPrefs.SocialAutoLogin = false;
			playGoogleAnimation ();
		}

	}

    void googlePlay_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (inputPhase != InputPhase.InputBegan) return;

        if (Social.localUser.authenticated)
        {
			Social.ShowAchievementsUI ();
        }
        else
        {
			Social.ShowAchievementsUI ();
        }
    }

    void buyMusic_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (inputPhase != InputPhase.InputBegan) return;
        Platform.Current.OpenURL(MUSIC_WWW);
    }

    void gamecenter_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        
        if (inputPhase != InputPhase.InputBegan) return;
        Social.localUser.Authenticate((bool success) => {});
        Social.ShowAchievementsUI();
    }

    void feLogo_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (inputPhase != InputPhase.InputBegan) return;
        Platform.Current.OpenURL(FOREVER_WWW);
    }

    /// <summary>
    /// Metoda aktualizująca stan w jakim znajduje się klasa
    /// </summary>
    public void Update()
    {		
		// Drives the material's "_gray" value. When logged in it eases toward 0, and when logged
		// out it eases toward 1, each closing deltaTime × 3 of the gap per frame (about 5% at 60
		// fps). While login is in progress it moves 2 units per second and reverses direction at 0
		// and 1, so it pulses.
		var gray = googlePlayOnOff.GetFloat (grayPropertyID);
		if (Social.localUser.authenticated) 
		{
			targetGray = 0;
			gray = Mathf.Lerp(gray, targetGray, Time.deltaTime * 3f);
		}
		else
		if (Platform.Current.AuthenticationInProgress) 
		{
			gray += Time.deltaTime * 2f * dir;
			if (gray >= 1) 
			{
				dir = -dir;
				gray = 1;
			}
			else
			if(gray <= 0)
			{
				dir = -dir;
				gray = 0;
			}
		}
		else
		{
			targetGray = 1;
			gray = Mathf.Lerp(gray, targetGray, Time.deltaTime * 3f);
		}

		googlePlayOnOff.SetFloat (grayPropertyID, gray);
    }
	
    /// <summary>
    /// These keep their values between frames. dir persists, so a new pulse continues in the last
    /// direction.
    /// </summary>
    protected float targetGray = 1.0f;
    protected float dir = 1.0f;
    /// <summary>
    /// Metoda służąca do zmiany ekranu menu
    /// </summary>
    /// <param name="switchScreen">Ekran, do którego chcemy się przełączyć</param>
    public void SwitchScreen(MenuScreens switchScreen)
	{		
		// Exits the old screen and enters the new one at once. There is no fade here.
		menuScreen[(int)currentScreen].OnExit();
		currentScreen = switchScreen;
		menuScreen[(int)currentScreen].OnEnter();
	}
	/// <summary>
	/// Metoda realizująca rodzaj przejścia między ekranami, za pomocą pustego ekranu, który się pojawia na znikaj
	/// </summary>
	/// <param name="fadeType">Rodzaj zachowania się ekranu (występuje on lub znika)</param>
	/// <param name="fadeSpeed">Szybkość przejścia</param>
	public void Fade(FadeType fadeType, float fadeSpeed)
    {
        // Input stays off until OnFadeFinished gets a fade-in. The handler is added on every call
        // and removed in OnFadeFinished, so each Fade call gets exactly one callback.
        DisableInput();
        fade.StartFade(fadeType, fadeSpeed);
        fade.FadeFinished += OnFadeFinished;
    }
    /// <summary>
    /// Metoda definiująca, co ma się dziać po zakończeniu wybranego typu przejścia między ekranami
    /// </summary>
    /// <param name="fadeType">Rodzaj przejścia</param>
	public void OnFadeFinished(FadeType fadeType)
    {
        // A finished fade-in turns input back on. A finished fade-out leaves input off and loads
        // the bestiary or loading scene when currentScreen asks for it.
        if (fadeType == FadeType.FadeIn)
        {
            EnableInput();
        }
        else if (fadeType == FadeType.FadeOut)
        {
            if (DebuggerLog.AdventureScene)
                Debug.Log(currentScreen);

            if (currentScreen == MenuScreens.Bestie)
            {
                SceneManager.LoadScene("bestiariusz");
            }
            if (currentScreen == MenuScreens.Loading)
            {
                SceneManager.LoadScene("loading");
            }
        }
        fade.FadeFinished -= OnFadeFinished;

        // Checked after either fade type, so a fade that ends on Exiting quits the application.
        if (currentScreen == MenuScreens.Exiting)
        {
            Application.Quit();
        }
    }

	public void SetCreditsScreen(bool state)
	{
		isCreditsScreen = state;
		// While input is disabled only the flag changes, and EnableInput applies the matching
		// cameras later.
		if (IsInputEnabled())
		{
			TraceCollider.Instance.cameras = isCreditsScreen ? creditsCameraData : playingCameraData;
		}
	}

    /// <summary>
    /// The shared input gate. It is set only by EnableInput and DisableInput and is read by screens
    /// through IsInputEnabled.
    /// </summary>
    protected bool tcEnabled = true;
    public bool TCEnabled { get { return tcEnabled; } }

    /// <summary>
    /// Metoda włączająca dotychczas wyłączone Trace Collidery - koniec okresu bezruchu,
    /// w którym żaden klik się nie wykona (jest to wykorzystane np. w początku wyświetlania sceny Loading)
    /// </summary>		
    public void EnableInput()
	{
		tcEnabled = true;
		// Trace cameras are changed only in mouse-and-keyboard mode. The gamepad manager is turned
		// on in either mode.
		if (Platform.InputManagerScript.UseMouseAndKeyboard)
		{
			TraceCollider.Instance.cameras = isCreditsScreen ? creditsCameraData : playingCameraData;
		}
		GamePadManager.Instance.Enabled = true;
	}
	/// <summary>
	/// Metoda wyłączająca wszystkie Trace Collidery, dzięki czemu wykonanie jakichkolwiek ruchów jest niemożliwe
	/// </summary>
	public void DisableInput()
	{
		tcEnabled = false;
		if (Platform.InputManagerScript.UseMouseAndKeyboard)
		{
			TraceCollider.Instance.cameras = TraceCollider.NullCameraData;
		}
		GamePadManager.Instance.Enabled = false;
	}
	/// <summary>
	/// Metoda sprawdzająca, czy można wykonywać jakiekolwiek akcje (dzięki niej nie są sprawdzane poszczególne Trace Collidery)
	/// </summary>
	/// <returns></returns>
	public bool IsInputEnabled()
	{
		return tcEnabled;
	}

    /// <summary>
    /// Właściwość do odczytu aktualnie załadowanego ekranu
    /// </summary>
    public MenuScreens CurrentScreen { get { return currentScreen; } set { currentScreen = value; } }

    /// <summary>
    /// Właściwość odczytująca wartość kamery
    /// </summary>
    public Camera Camera{ get { return GetComponent<Camera>(); } }

    /// <summary>
    /// Metoda służąca do odczytywania wartości typu ekranu (menu głównego, ekranu ładowania lub nowego slota)
    /// </summary>
    /// <param name="mode">Wczytany ekran</param>
    public void SetSlotMenuMode(MenuScreen_3.Mode mode)
    {
        (menuScreen[(int)(MenuScreens.Load)] as MenuScreen_3).mode = mode;
    }

    /// <summary>
    /// Tabela zapisanych slotow
    /// </summary>
    public SaveGameInfo[] SaveGames;
	/// <summary>
	/// Metoda sprawdzająca, czy na urządzeniu są jakieś wcześniej zapisane slotty z grą oraz wczytuje je do tabeli
	/// </summary>
	public void RescanSaveGamesInfo()
	{
        // There are 31 file slots. Slots 0–9 are regular saves and 10–30 are checkpoints. When
        // IsDeveloper is set, 21 virtual slots are added at 31–51, with location i − 31, so slot
        // 35 maps to location 4. Otherwise the second loop does not run.
        int offTeam = AdventureManager.IsDeveloper ? 21 : 0;
        SaveGames = new SaveGameInfo[31 + offTeam];
		for(int i = 0; i < 31; i++)
		{
			SaveGames[i] = new SaveGameInfo(i, i >= 10);
		}		
		for(int i = 31; i < SaveGames.Length; i++)
		{
			SaveGames[i] = new SaveGameInfo(i, (Location)(i - 10 - offTeam));
		}	
		// Every slot is rescanned. Virtual ones report that they exist without any file access.
		for(int i = 0; i < SaveGames.Length; i++)
		{
			SaveGames[i].Rescan();
		}    
	}
	/// <summary>
	/// Resetuje pozycję ekranu dla zmienionej rozdzielczości
	/// </summary>
	public void OnResolutionChanged(Resolution res, bool fullscreen){
		// Lays out every menu screen again through SetPosition.
		for(int i = 0; i < menuScreen.Length; i++)
			menuScreen[i].SetPosition();
	}
}
