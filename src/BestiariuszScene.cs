/*
 * Shows the bestiary book, where the player turns between unlocked picture pages. Awake builds the
 * page name list, Start sizes and opens the book, and TextBuffer keeps textures of nearby pages
 * cached on each side of the current one. Touch taps and drags, and gamepad or keyboard axes in
 * LateUpdate, all go through PageStarter, which starts or reverses a turn clip on the book's
 * Animation via Anim. Update watches that clip: when it starts it calls PageChanger to put the
 * next texture on the turning side, and when it ends unreversed it changes page and shifts the
 * buffer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the current page texture tC and two lists of neighbours, nearest first: tL for lower page
/// indices and tR for higher ones.
/// </summary>
public class TextBuffer
{
  public enum Direction
  {
    Left,
    Right,
  }


  List<Texture> tL;
  List<Texture> tR;
  Texture tC;

  int size;
  string[] names;

  string PagesPath;

  public TextBuffer(int buffsize, string[] namesArray)
  {
    PagesPath = Application.dataPath;
    PagesPath = "file://" + PagesPath + "/StreamingAssets/" + "Pages/";

    size = buffsize;
    names = namesArray;

    tL = new List<Texture>();
    tR = new List<Texture>();
  }

  public Texture GetTexture()
  {
    return tC;
  }

  public Texture GetTexture(Direction dir, int index = 0)
  {
    if(dir == Direction.Left)
      return tL[index];
    else if(dir == Direction.Right)
      return tR[index];
    return null;
  }

  public Texture Move(Direction dir, int start)
  {
    if(dir == Direction.Left)
      return Move(dir, start, ref tL, ref tR);
    else if(dir == Direction.Right)
      return Move(dir, start, ref tR, ref tL);

    return null;
  }

  /// <summary>
  /// The current texture goes to the front of the opposite list and the head of the dir list
  /// becomes current; once that list runs dry the opposite list is trimmed to size and the dir list
  /// refilled from index start. With five names opened at page 0, tC is names[0] and tR
  /// names[1..4]; a Right move gives tL = [names[0]], tC = names[1], tR = names[2..4].
  /// </summary>
  Texture Move(Direction dir, int start, ref List<Texture> b_from, ref List<Texture> b_to)
  {
    b_to.Insert(0, tC);
    tC = b_from[0];
    b_from.RemoveAt(0);
    if(b_from.Count == 0)
    {
      if(b_to.Count > size)
        b_to.RemoveRange(size, b_to.Count - size);

      LoadTextures(dir, ref b_from, start, size);
    }
    return tC;
  }

  public Texture LoadTextures(int index)
  {
    tC = Localization.current.GetLocalizedBestiaryTexture(names[index]);
    return tC;
  }

  /// <summary>
  /// Returns the nearest loaded texture, so at least one index in the requested range must exist.
  /// </summary>
  public Texture LoadTextures(Direction dir, int start, int size)
  {
    if(dir == Direction.Left)
    {
      LoadTextures(dir, ref tL, start, size);
      return tL[0];
    }
    if(dir == Direction.Right)
    {
      LoadTextures(dir, ref tR, start, size);
      return tR[0];
    }
    return null;
  }

  /// <summary>
  /// Right appends names[start], start+1 and so on, up to size entries, stopping at the array end;
  /// Left appends names[start], start-1 and so on, down to index 0. The list is not cleared first.
  /// </summary>
  void LoadTextures(Direction dir, ref List<Texture> buff, int start, int size)
  {
    if(dir == Direction.Right)
      for(int i = 0; i < size; i++)
        if(start + i < names.Length)
          buff.Add(Localization.current.GetLocalizedBestiaryTexture(names[start + i])
          
          );
    if(dir == Direction.Left)
      for(int i = 0; i < size; i++)
        if(start - i >= 0)
          buff.Add(Localization.current.GetLocalizedBestiaryTexture(names[start - i]));
  }
}

/// <summary>
/// Wraps the book's Animation; startName is the clip a turn began with and curentName the one now
/// playing, which differ once a turn has been reversed.
/// </summary>
public class Anim
{
  public const string Left = "1stPage";
  public const string Right = "2ndPage";
  public const string Open = "Otwieranie";
  public const string Close = "Zamkniecie";
  public Animation animation;

  /// <summary>
  /// Set by BestiariuszScene.Update while a clip is playing, so the start and the end of each clip
  /// are each handled once.
  /// </summary>
  public bool runing = false;
  public string startName = string.Empty;
  public string curentName = string.Empty;


  public Anim(Animation animation)
  {
    this.animation = animation;
  }

  public void Change(string name, float delay)
  {
    animation.CrossFade(name, delay);
    startName = name;
    curentName = name;
  }

  /// <summary>
  /// Reverses a turn mid-flight: with progress t = time / length, the new clip starts at length *
  /// (1 - t) and cross-fades over 0.25 - |t/2 - 0.25| s. At t = 0.3 the other clip starts at 70%
  /// with a 0.15 s fade; the fade peaks at 0.25 s at mid-turn.
  /// </summary>
  public void ChangeInMotion(string name)
  {
    if(name != curentName)
    {
			float time = animation[curentName].time / animation[curentName].length;
      float delay = 0.25f - Mathf.Abs((time * 1/2) - (1f/4));

			animation.CrossFade(name, delay);
			curentName = name;
			animation[curentName].time = animation[curentName].length * (1 - time);
		}
  }
}

public class BestiariuszScene : MonoBehaviour
{
  /// <summary>
  /// Half the screen width, set in Start; a tap left of it turns to the previous page, right of it
  /// to the next.
  /// </summary>
  private float screenWid;
  /// <summary>
  /// Animation speed derived from drag velocity, reset to 1 when the finger lifts.
  /// </summary>
  private float power;

  /// <summary>
  /// Set when a turn should finish on its own (tap, gamepad or fast flick); a slow drag released
  /// before the clip's midpoint is reversed instead.
  /// </summary>
  private bool autodrag = false;
  private float LastPos = 0;
  private float FirstPos = 0;
  private bool StartDrag = false;

  TextBuffer buffer;
  Anim a;

  private const int LOAD_PAGES_AT_START = 21;
  private const int LOAD_PAGES_DURING = 21;


  /// <summary>
  /// The turn requested while the book was idle; Update passes it to PageChanger when that clip
  /// starts playing.
  /// </summary>
  string ututu = string.Empty;
  /// <summary>
  /// False while closing; also decides whether a switch back to mouse restores the trace cameras.
  /// </summary>
  protected bool tcEnabled = true;
  
  public SoundSystem soundSystem;
  public Fade fade;
  public Camera cam;
  public GameObject ksiega;
  public Button back;
  public ButtonBase pad;
  public Material matLewy, matPrawy;

  public GameObject[] zaslepy;
  public GameObject[] zaslepyLeft;
  public GameObject[] zaslepyRight;

  public string[] pages;

  public ButtonBase[] AllowedButtons;
  private CameraData[] saveCamData;
  private CursorScript.CursorMode saveCursorMode;

  #region Methods

  /// <summary>
  /// Scales the book so its combined renderer bounds fill the main camera's viewport in the larger
  /// dimension: spanning 0.5 of the width and 0.4 of the height gives fac 0.5, doubling x and y
  /// scale. Needs at least one child renderer.
  /// </summary>
  void CalcSize()
  {
    Renderer[] renderers;
    renderers=ksiega.gameObject.GetComponentsInChildren<Renderer>();

    Bounds bound=renderers[0].bounds;
    for (int i=1;i<renderers.Length;i++)
    {
      bound.Encapsulate(renderers[i].bounds);
    }

    //calc scale factor for the camera fov
    Vector3 minp=Vector3.zero;
    Vector3 maxp=Vector3.zero;

    minp=Camera.main.WorldToViewportPoint(bound.min);
    maxp=Camera.main.WorldToViewportPoint(bound.max);

    float wspW=maxp.x-minp.x;
    float wspH=maxp.y-minp.y;
    float fac=Mathf.Max(wspW,wspH);

    Vector3 scl=ksiega.transform.localScale;
    scl.x/=fac;
    scl.y/=fac;
    ksiega.transform.localScale=scl;
  }

  /// <summary>
  /// Accepted only while no clip plays. A book last on a Left clip gets its left texture on the
  /// right material first; then Close plays, input is cut, and the scene switches to "menu" once
  /// the 1.5 s fade-out ends. Update also calls this with a null button for back, submit or cancel.
  /// </summary>
  public void Button_Back(InputPhase inputPhase, ButtonBase button)
  {
    if(isClosing)
      return;

    if(inputPhase == InputPhase.InputBegan)
    {
      if(a.animation.isPlaying == false)
      {
        if(a.curentName == Anim.Left)
          matPrawy.mainTexture = matLewy.mainTexture;
        if(page == 0)
          BonesVisible(zaslepy, false);
        a.Change(Anim.Close, 0f);
        isClosing = true;
        DisableInput();
        fade.FadeFinished += Unload;
        fade.FadeOut(1.5f);
        soundSystem = null;
        SoundSystem.LeaveLocation();
      }
    }
  }

  bool isClosing = false;

  public void Click(InputPhase inputPhase, ButtonBase button)
  {
    if(isClosing)
      return;

    if(inputPhase == InputPhase.InputBegan)
    {
      // Pointer position comes from the first touch, or from the mouse when there is no touch.
      float pos = Input.touchCount > 0 ? Input.touches[0].position.x : Input.mousePosition.x;
      FirstPos = pos;
      LastPos = pos;
      // Pressing on a page already turning counts as a drag at once, skipping the 25-pixel
      // threshold in Drag.
      if(a.animation.isPlaying == false)
      {
        StartDrag = false;
      }
      else
      {
        StartDrag = true;
      }
    }

    if(inputPhase == InputPhase.InputEnded)
    {
      if(a.animation.isPlaying)//---if is playing --- USER CONTROLS THE DRAG
      {

        //zmiana i utrwalenie strony
        if (autodrag == false && a.animation[a.curentName].time < a.animation[a.curentName].length * 0.5f)
        {
          // Reached only for a slow drag released before the clip's midpoint: the opposite name
          // reverses the running turn through ChangeInMotion.
          if(a.curentName == Anim.Right)
            PageStarter(Anim.Left);
          else if(a.curentName == Anim.Left)
            PageStarter(Anim.Right);
         }
        // Whether reversed or not, the clip then runs out at normal speed.
        LastPos = 0;
        power = 1;
        a.animation[a.curentName].speed = power;
      }
      else if(StartDrag == false)//--- if not playing --- AUTO DRAG
      {
        //zmiana strony autodrag
        autodrag = true;

				// A tap: LastPos still holds the press position, so the screen half decides the
				// direction.
				if(LastPos < screenWid)
				{
          PageStarter(Anim.Left);
					a.animation[a.curentName].speed = 1;
				}
				else if(LastPos >= screenWid)
				{
          PageStarter(Anim.Right);
					a.animation[a.curentName].speed = 1;
				}
      }
        
      StartDrag = false;

    }

  }
	
  public void Drag(Vector3 position, ButtonBase button)
  {
    if(isClosing)
      return;

    float pos = Input.touchCount > 0 ? Input.touches[0].position.x : Input.mousePosition.x;

    //ignorowanie kliku trwającego krocej niz wymagamy
    if(StartDrag == false)
    {
      // Movements under 25 pixels from the press are ignored until that distance is crossed once.
      if(Mathf.Abs(pos - FirstPos) < 25)return;
      StartDrag = true;
    }


    // Speed is pixels per second over 600: 20 px in a 1/60 s frame is 1200 px/s, so power 2. Above
    // 3 (1800 px/s) the turn is marked to finish on its own, and speed is capped at 2.5.
    power = Mathf.Abs(pos - LastPos) / Time.deltaTime / 600;

    if(power > 3)autodrag = true;
    if(power <= 3)autodrag = false;
    if(power > 2.5F)power = 2.5F;

    // A finger moving left plays the Right clip (next page), moving right the Left clip; a finger
    // held still lets the running clip slow toward a stop.
    if(pos < LastPos)
    {
      PageStarter(Anim.Right);
      a.animation[a.curentName].speed = power;
    }
    else if(pos > LastPos)
    {
      PageStarter(Anim.Left);
      a.animation[a.curentName].speed = power;
    }
    else if(pos == LastPos && a.animation.isPlaying)
    {
      a.animation[a.curentName].speed = Mathf.Lerp(a.animation[a.curentName].speed, 0, 2 * Time.deltaTime);
    }
    LastPos = pos;
  }

  /// <summary>
  /// When idle, runs Update first so a just-finished turn updates page and buffer before the new
  /// one starts. Turning back from page 0 or forward from the last page is refused. A Left turn
  /// copies the left texture to the right material only when the last clip was Left; a Right turn
  /// copies right to left only when the last clip was Right or Open.
  /// </summary>
  void PageStarter(string name)
  {
    if(a.animation.isPlaying == false )
    {
      Update();
			ututu = name;
      if(name == Anim.Left)
      {
        if(page == 0)
          return;
        else if((name == a.startName || a.startName != a.curentName) && a.curentName != Anim.Right)
        {
          matPrawy.mainTexture = matLewy.mainTexture;
        }
      }
      if(name == Anim.Right)
      {
        if(page == pages.Length - 1)
          return;
        else if((name == a.startName || a.startName == Anim.Open || a.startName != a.curentName) && a.curentName != Anim.Left)
        {
          matLewy.mainTexture = matPrawy.mainTexture;
        }
      }
      a.Change(name, 0.0f);
    }
	  else
	  {
	    // A request for the clip already running changes nothing; the opposite one reverses it.
	    a.ChangeInMotion(name);
	  }
		
  }

  /// <summary>
  /// Called once when a turn clip starts, while page still holds the old index: toggles the edge
  /// objects, matching OpenAtPage, which hides zaslepyLeft at page 0, and puts the buffer's nearest
  /// texture on the revealed side under the same clip-name test as PageStarter.
  /// </summary>
  void PageChanger(string name)
  {
    if(name == Anim.Left)
    {
      if(page == 1)
	      BonesVisible(zaslepyLeft, false);
      if(page == pages.Length - 2)
	      BonesVisible(zaslepyRight, true);
      if(name == a.startName || a.startName != a.curentName)
      {
        matLewy.mainTexture = buffer.GetTexture(TextBuffer.Direction.Left, 0);
      }
    }
    if(name == Anim.Right)
    {
      if(page == pages.Length - 2)
	      BonesVisible(zaslepyRight, false);
      if(page == 1)
          BonesVisible(zaslepyLeft, true);
      BonesVisible(zaslepy, true);
	    if(name == a.startName || a.startName == Anim.Open || a.startName != a.curentName)
      {
        matPrawy.mainTexture = buffer.GetTexture(TextBuffer.Direction.Right, 0);
      }
    }
  }

  void BonesVisible(GameObject[] Bones, bool state)
  {
    foreach(GameObject g in Bones)
    {
      g.SetActive(state);
    }
  }

  #endregion

  #region Unity logic v methods

  void Awake()
  {
    Platform.Initialize();
    ViolettPlayerPrefs.BeginCommitGroup();
    Localization.Instance.ChangeLanguage(ViolettPlayerPrefs.LanguageID);

    ViolettPlayerPrefs.EndCommitGroup();

    // Names are "papier" plus the one-based index of each unlocked page, with "pusta" always last:
    // pages 0 and 2 unlocked give papier1, papier3, pusta, so the list is never empty.
    var pagesList = new List<string>();
    var bestiaryPageCount = ViolettPlayerPrefs.BestiaryPageCount;
    for(int i = 0; i < bestiaryPageCount; i++)
    {
      if(ViolettPlayerPrefs.IsBestiaryPageAvailable(i))
        pagesList.Add(string.Format("papier{0}", i + 1));
    }
    pagesList.Add("pusta");
    pages = pagesList.ToArray();
  }
  // Use this for initialization
  void Start()
  {
    CalcSize();

    fade.FadeIn(1f);

    screenWid = Screen.width / 2f;

    back.OnClick += Button_Back;
    pad.OnDrag += Drag;
    pad.OnClick += Click;

    // The buffer caches up to 21 pages on each side of the current one.
    buffer = new TextBuffer(LOAD_PAGES_AT_START, pages);

    a = new Anim(ksiega.GetComponent<Animation>());

    a.Change(Anim.Open, 0);

    power = 1;
    a.animation[a.curentName].speed = power;
    OpenAtPage(0);

    soundSystem.OnInitialize();

    
  saveCamData = TraceCollider.Instance.cameras;
  // With a gamepad the trace cameras are cleared and the cursor hidden; the saved cameras and
  // cursor mode come back when input switches to mouse and keyboard.
  if(Platform.InputManagerScript.UseGamePad)
  {
    TraceCollider.Instance.cameras = TraceCollider.NullCameraData;
    saveCursorMode = CursorScript.Instance.mode;
    CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
    CursorScript.Instance.mode = CursorScript.CursorMode.Hidden;
    CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
  }

  // AllowedButtons needs at least one entry; the first gets gamepad focus.
  GamePadManager.Instance.AllowedButtons = AllowedButtons;
  GamePadManager.Instance.Current = AllowedButtons[0];

  Platform.InputManagerScript.InputChanged += InputManagerScript_InputChanged;

  }



  /// <summary>
  /// Mouse and keyboard restore the saved cursor mode and, unless input was disabled by closing,
  /// the trace cameras; any other mode saves the cursor mode, then blanks the cameras and hides the
  /// cursor.
  /// </summary>
  void InputManagerScript_InputChanged(InputMode mode)
  {
    if(mode == InputMode.MouseAndKeyboard)
    {
      CursorScript.Instance.mode = saveCursorMode;
    CursorScript.Instance.SetVisible(AdventureItemHintIcon.Arrow, true);

      if(tcEnabled)
        EnableInput();
    }
    else
    {
      TraceCollider.Instance.cameras = TraceCollider.NullCameraData;
      saveCursorMode = CursorScript.Instance.mode;
      CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
      CursorScript.Instance.mode = CursorScript.CursorMode.Hidden;
      CursorScript.Instance.SetVisible(AdventureItemHintIcon.None, false);
    }
  }

  private void EnableInput()
  {
    tcEnabled = true;
      if(Platform.InputManagerScript.UseMouseAndKeyboard)
        TraceCollider.Instance.cameras = saveCamData;
  }

  private void DisableInput()
  {
    tcEnabled = false;

      if(Platform.InputManagerScript.UseMouseAndKeyboard)
        TraceCollider.Instance.cameras = TraceCollider.NullCameraData;
  }

  int page;

  /// <summary>
  /// Otwiera ksiazke na okreslonej stronie.
  /// </summary>
  /// <param name="page">Numer strony do otwarcia.</param>
  private void OpenAtPage(int page)
  {
    this.page = page;
    if(page < 1)
    {
      BonesVisible(zaslepyLeft, false);
      BonesVisible(zaslepy, false);
    }
    if(page > pages.Length - 2)
    {
      BonesVisible(zaslepyRight, false);
    }
    
    // The left buffer loads page - 1 downward and shows its nearest page on matLewy, the current
    // page goes on matPrawy, and the right buffer starts at page + 1; page 0 loads nothing on the
    // left, and the last page (the blank) nothing on the right.
    if(page >= 1)
      matLewy.mainTexture = buffer.LoadTextures(TextBuffer.Direction.Left, page - 1, LOAD_PAGES_AT_START);
    matPrawy.mainTexture = buffer.LoadTextures(page);
    if(page <= pages.Length - 2)
      buffer.LoadTextures(TextBuffer.Direction.Right, page + 1, LOAD_PAGES_AT_START);
  }

	/// <summary>
	/// Only the fade-out ends the scene; the handler unsubscribes itself before loading the menu.
	/// </summary>
	void Unload(FadeType fadeType)
	{
		if(fadeType == FadeType.FadeOut)
    {
				fade.FadeFinished -= Unload;
				SceneManager.LoadScene("menu");
    }
	}
  void LateUpdate()
  {
    if(tcEnabled)
    {
      // Horizontal input comes from movement, falling back to items when movement is zero on both
      // axes; positive x starts a Left clip, negative x a Right clip.
      Vector3 dir = (Vector3)Platform.InputManagerScript.movement;
      if(dir.x == 0 && dir.y == 0)
        dir = (Vector3)Platform.InputManagerScript.items;
      if(dir.x != 0)
      {
        if(!(a.animation.isPlaying || a.runing))
        {
          autodrag = true;
          if(dir.x > 0f)
          {
            //forward
            PageStarter(Anim.Left);
            a.animation[a.curentName].speed = 1;
          }
          else
          {
            PageStarter(Anim.Right);
            a.animation[a.curentName].speed = 1;
            //backward
          }
        }
        else
        {
          // While a turn plays, only input against its direction acts, reversing it; input along
          // it is ignored.
          if(dir.x > 0f && a.curentName == Anim.Right)
          {
            //forward
            PageStarter(Anim.Left);
            a.animation[a.curentName].speed = 1;
          }
          else if(dir.x < 0f && a.curentName == Anim.Left)
          {
            PageStarter(Anim.Right);
            a.animation[a.curentName].speed = 1;
            //backward
          }
        }

      }
    }
  }

  void Update()
  {
	  if(isClosing)
	    return;

	  if(tcEnabled)
		{
      if(Platform.InputManagerScript.back || Platform.InputManagerScript.submit || Platform.InputManagerScript.cancel)
        Button_Back(InputPhase.InputBegan, null);
    }

    // First frame a clip plays: PageChanger runs once for the turn stored in ututu.
    if(a.animation.isPlaying == true  & a.runing == false)
    {

		PageChanger(ututu);

      a.runing = true;
    }

    // A clip has ended: page moves only if the finished clip is the one the turn began with, so a
    // reversed turn or the Open clip leaves page unchanged; the buffer refills from the index
    // beyond the new neighbour when a list runs out.
    if(a.animation.isPlaying == false & a.runing == true)
    {
      if(a.startName == Anim.Left && a.curentName == a.startName)
      {
        page--;
        buffer.Move(TextBuffer.Direction.Left, page - 1);
      }
      if(a.startName == Anim.Right && a.curentName == a.startName)
      {
        page++;
        buffer.Move(TextBuffer.Direction.Right, page + 1);
      }
      a.runing = false;
    }
  }
  #endregion
}
