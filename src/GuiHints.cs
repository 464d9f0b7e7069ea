/*
 * Runs a scene's hint panel, where the ask button spends one stored charge to unlock the first
 * locked hint and the unlocked hint buttons reopen their popups. Which hints are unlocked is saved
 * per location as a bit mask, with the leftmost character for button 0. The charge count and the
 * experience toward the next charge are saved in shared adventure variables. Update adds
 * experience while the hero moves, and each full bar grants a charge. Start must set the counts
 * from the arrays before anything else, because Exceptions and every loop over buttons and bars
 * depend on them.
 */
using System;
using UnityEngine;

public class GuiHints : GuiState
{
  //UI BEGIN
  public ButtonBase askButton;

  /// <summary>
  /// Number of charge-bar segments, which is also the maximum number of stored charges.
  /// </summary>
  int hintUses_count;
	
  public GameObject[] hintUseBar; 
  public Button[] hintButtons; 
  public HintPopup[] hintGraphic; 

  public Transform levelBar;
  public GameObject levelBarGameobj;
  
  NPCController ctrl;
    //UI END

    public Transform parent = null;
	
	/// <summary>
	/// Total of unlocked hints over all locations, recomputed by CountTakenHints after each
	/// request.
	/// </summary>
	private int _uniqeHintsTaken = 0;
	public int uniqeHintsTaken { get { return _uniqeHintsTaken; } }

	int hintUses = 10;
	// Unlock hints.
	int hints_count = 4;
	/// <summary>
	/// Experience needed for one charge; Start overwrites this with 300.
	/// </summary>
	int hintBar_count = 180;
	
	public string variableName;

	private AnimationPlayer[] elementPlayer;

	/// <summary>
	/// Returns true when Start must stop early: the panel is turned off on Rury, and on Final it is
	/// reduced to a single ask button that shows one special hint.
	/// </summary>
	private bool Exceptions ()
  {
    // On Rury scene there's no hints.
    if (AdventureScene.Instance.location == Location.Rury)
    {
      this.gameObject.SetActive (false);
      return true;
    }

    if (AdventureScene.Instance.location == Location.Final)
    {
      // This array is left unsorted, since Start returns before SortHints runs, so index 0 is
      // whatever popup the scene search returns first.
      hintGraphic = FindObjectsOfType<HintPopup> ();

      askButton.OnClick += ClickFinal;
      askButton.transform.localScale = new Vector3 (25.0f, 25.0f, 0.1f);
      askButton.GetComponent<SphereCollider> ().radius = 0.7f;
      askButton.GetComponent<SphereCollider> ().center = new Vector3 (0.25f, -0.25f, 0.0f);
      transform.position = Hide.position;
      visible = false;

      for (int i = 0; i < hints_count; i++)
      {
        hintButtons [i].background.gameObject.SetActive (false);
        hintButtons [i].SetActive (false);
      }

      levelBarGameobj.SetActive (false);

      for (int i = 0; i < hintUses_count; i++)
      {
        hintUseBar [i].SetActive (false);
      }
      return true;
    }

    return false;
  }

  private void ClickFinal (InputPhase inputPhase, ButtonBase button)
  {
    if (Platform.InputManagerScript.UseGamePad)
      {
        return;
      }

    if (inputPhase == InputPhase.InputBegan)
	    {
        ShowFinalHint ();
        
        button.OnFocusOff ();
	    }
  }

  /// <summary>
  /// The handler is subscribed each time the hint is shown, and FinalHintEnd removes it, so every
  /// showing ends once.
  /// </summary>
  public void ShowFinalHint ()
  {
    if (AdventureScene.Instance.location == Location.Final)
    {
      ShowHint(0);
      hintGraphic[0].underCollider.GetComponent<Collider> ().enabled = true;
      elementPlayer = hintGraphic[0].GetComponentsInChildren<AnimationPlayer> ();
      elementPlayer [0].Play ("tutorial_on", 0.0f, 1.0f, -1);
      elementPlayer [1].onAnimationEnded += FinalHintEnd;
    }
    else
    {
      
    }
    
    // Game time is frozen on every call, on any location.
    Time.timeScale = 0.0f;
  }

  private void FinalHintEnd (string name)
  {
    Debug.Log ("Ended");
    hintGraphic [0].PowerHide ();
    elementPlayer [1].onAnimationEnded -= FinalHintEnd;
  }

  /// <summary>
  /// The counts come from the arrays before Exceptions runs, because its loops use them.
  /// </summary>
  protected override void Start ()
	{
		hintBar_count = 300;
		
    hints_count = hintButtons.Length; 
    hintUses_count = hintUseBar.Length;
    
    if (Exceptions () == true)
      return;
		
		if (AdventureScene.Instance.CurrentHero != null)
    	ctrl = AdventureScene.Instance.CurrentHero.NPCController;
    
    askButton.OnClick += Click;

		for (int i = 0; i < hints_count; i++) { 
			hintButtons [i].OnClick += Click;
			hintButtons [i].SetEnable (false);
		}

		
		// Per-location save key, the location name followed by "_Hints".
		variableName = AdventureScene.Instance.location + "_Hints";
		int _varRead = AdventureManager.Instance.GetVariable (variableName);	

    // Restores unlocked buttons; with 4 buttons a stored 5 gives "0101", which unlocks buttons 1
    // and 3.
    SetHintsEnable(DecToBin(_varRead));

		// Enabling on first call.
		if (AdventureManager.Instance.GetVariable (30033) == 0)
		{ 
		  	AdventureManager.Instance.SetVariable (30033, 1); 
		  	AdventureManager.Instance.SetVariable (30034, 10); 
		}
    
		// Segments from index hintUses upward are hidden, so with 10 segments and 7 charges,
		// segments 7 to 9 are invisible.
		hintUses = AdventureManager.Instance.GetVariable (30034);
		// Using hints counter.
		
		for (int i = hintUses; i < hintUses_count; i++)
		{
      hintUseBar [i].GetComponent<Renderer> ().enabled = false;
		}
		
    int _hintExp	= AdventureManager.Instance.GetVariable (30035);

		Vector3 levelBarScaleTemp = levelBar.localScale;
		// The bar width is the fraction of a charge earned, for example 150 / 300 = 0.5.
		levelBarScaleTemp.x = (float)_hintExp / (float)hintBar_count;
		levelBar.localScale = levelBarScaleTemp;
		
		SortHints();
	}

	/// <summary>
	/// Decodes every location's saved mask with this panel's button count and sums the set
	/// characters.
	/// </summary>
	void CountTakenHints()
	{
		int _locationCount = Enum.GetNames (typeof (Location)).Length;
		int _uniqeHintsCounter = 0;

		for (int i = 0; i < _locationCount; ++i)
		{
			Location _location = (Location)i;
			int _varRead = AdventureManager.Instance.GetVariable (_location + "_Hints");	

			_uniqeHintsCounter += CountHintsEnabled (DecToBin (_varRead));
		}

		_uniqeHintsTaken = _uniqeHintsCounter;
	}

	/// <summary>
	/// Method to count how many unlocked hints 
	/// </summary>
	protected int CountHintsEnabled (string str)
	{
		char[] _arrChar = str.ToCharArray ();
		int _hintsEnabledCtr = 0;
		for (int i = 0; i < hints_count; ++i)
		{
			if (_arrChar [i] == '1')
				_hintsEnabledCtr++;
		}
		return _hintsEnabledCtr;
	}
    /// <summary>
    /// Bubble sort by object name, with passes repeated until none swaps. hintGraphic[i] must match
    /// hintButtons[i], because HintRequest uses one index for both.
    /// </summary>
    private void SortHints()
    {
        HintPopup[] _arr = FindObjectsOfType<HintPopup>();
        bool _twoChanged;// If any two tips were replaced; 
		
        do 
        {
            _twoChanged = false;	
            
            for (int i = 0; i < _arr.Length - 1; i++) 
            {
                // -1, when the 1 element is BEFORE the 2nd.
                // 0, when these elements are EQUAL to each other.
                // Positive, when the 1 element is AFTER the 2nd.
                int _compareRes = String.Compare(_arr[i].name, _arr[i + 1].name);	
                
                if (_compareRes > 0)
                {
                    HintPopup _temp = _arr[i + 1];
                    _arr[i + 1] = _arr[i];
                    _arr[i] = _temp;
                    
                    _twoChanged = true;
                }
            }
        }
        while(_twoChanged == true);
        
        hintGraphic = _arr;
    }
	
	/// <summary>
	/// Pads the binary form with leading zeros up to hints_count characters, so 2 with 4 buttons
	/// becomes "0010". A value with more digits is not shortened.
	/// </summary>
	protected string DecToBin (int val)
    {
        string temp = System.Convert.ToString (val, 2);
        string a = string.Empty;
       
		for (int i = 0; i < (hints_count - temp.Length); i++)
      		a = a + "0";
		
        a += temp;
        return a;
    }

    protected int BinToDec (string str)
    {
        return System.Convert.ToInt32 (str, 2);
    }

    protected void SetHintsEnable (string str)
    {
        char[] chArr = str.ToCharArray ();

        for (int i = 0; i < hints_count; i++)
        {
            if (chArr [i] == '1')
                hintButtons [i].SetEnable (true);
        }
    }

    /// <summary>
    /// Builds the same left-to-right mask that DecToBin produces, for saving through BinToDec.
    /// </summary>
    protected string GetHintsEnable ()
    {
        string temp = string.Empty;

        for (int i = 0; i < hints_count; i++)
        {
            if (hintButtons [i].IsButtonEnabled == true)
                temp = temp + '1';
            else
                temp = temp + '0';
        }

        return temp;
    }
	
	/// <summary>
	/// Does nothing without a charge, while a cutscene plays or when every hint is already
	/// unlocked.
	/// </summary>
	protected void HintRequest()
	{	
		if (hintUses > 0 & !CutsceneManager.Instance.IsPlaying)
		{
			int _hintIndex = -1;
			
			for (int i = 0; i < hints_count; ++i)
			{
				if (hintButtons [i].IsButtonEnabled == false)
				{
					_hintIndex = i;
					break;
				}
			}
			
			if (_hintIndex == -1)
			{
				return;
			}
			
			hintButtons [_hintIndex].SetEnable (true);

			// The newly unlocked popup opens at once, so the player sees the hint they paid for.
			hintGraphic [_hintIndex].PowerShow (string.Empty, 0);
    
			AdventureManager.Instance.SetVariable (variableName, BinToDec (GetHintsEnable ()));
		
			hintUses--;
		

			// After the decrement, hintUses is the index of the highest lit segment, so that
			// segment goes dark.
			hintUseBar [hintUses].GetComponent<Renderer> ().enabled = false;			
			AdventureManager.Instance.SetVariable (30034, hintUses);
			
			
			CountTakenHints ();
		}
	}

	/// <summary>
	/// Adds a charge and lights its segment when below the maximum. It returns true only while at
	/// least two segments stay empty after the addition; with 10 segments, going from 8 to 9
	/// returns false.
	/// </summary>
	public bool HintAdd()
	{
		if (hintUses<hintUses_count)
		{ 
			hintUseBar[hintUses].GetComponent<Renderer>().enabled = true;
			hintUses++;
			AdventureManager.Instance.SetVariable (30034, hintUses);
		}
		
		if (hintUses < hintUses_count - 1)
			return true;
		else
			return false;
	}

  protected void ShowHint(int x)
  {
    if(!CutsceneManager.Instance.IsPlaying)
      hintGraphic [x].PowerShow (string.Empty, 0);
  }

  /// <summary>
  /// Shared press handler: a hint button reopens its own popup and the ask button spends a charge.
  /// </summary>
  public void Click (InputPhase inputPhase, ButtonBase button)
  {
      if (inputPhase == InputPhase.InputBegan)
      {
          for (int i = 0; i < hints_count; i++)
          {
              if (hintButtons[i] == button)
              {
                  ShowHint(i);
              }
          }

          if (askButton == button)
              HintRequest();

          button.OnFocusOff();
      }
  }
	
	protected override void OnVisibilityChange ()
	{
		base.OnVisibilityChange ();
	}
	
	/// <summary>
	/// Experience stops collecting at full charges. Overflow carries over, so 295 + 10 with a bar
	/// of 300 leaves 5, unless HintAdd returns false, which resets the bar to 0.
	/// </summary>
	public void HintExpPlus(int val)
	{
    if (hintUses < hintUses_count)
    {
      int _hintExp = AdventureManager.Instance.GetVariable (30035);
      
      if (_hintExp + val > hintBar_count)
      {				
        if (HintAdd ())
          _hintExp = _hintExp + val - hintBar_count;
        else
          _hintExp = 0;
        
        AdventureManager.Instance.SetVariable (30035, _hintExp);
      }
      else
      {
        _hintExp += val;
        
        AdventureManager.Instance.SetVariable (30035, _hintExp);
      }
      
      Vector3 levelBarScaleTemp = levelBar.localScale;
      levelBarScaleTemp.x = (float)_hintExp / (float)hintBar_count;
      levelBar.localScale = levelBarScaleTemp;
    }
	}
  /// <summary>
  /// Time accumulated toward the next point of experience.
  /// </summary>
  float sec = 0.0f; 

  protected override void Update ()
  {
    base.Update();
      
    // For each second XP increasing.
    if (ctrl != null && ctrl.state == NPCController.State.Deffered |
      ctrl.state == NPCController.State.NavmeshWalk |
      ctrl.state == NPCController.State.Ladder |
      ctrl.state == NPCController.State.Custom)
    {
      // Resetting to zero instead of subtracting drops the fraction past one second, so each point
      // takes slightly more than a second.
      sec = sec + Time.deltaTime;
      
      if (sec > 1.0f)
      {
        sec = 0.0f;
        HintExpPlus(1);
      }
    }

    // Runs every frame, so a changed setting takes effect immediately.
    EnableDisableHints (ViolettPlayerPrefs.AllowHelpHints);
  }

    /// <summary>
    /// Hides by moving the parent far away instead of deactivating it, so this component keeps
    /// updating.
    /// </summary>
    private void EnableDisableHints (bool allow)
    {
      if (allow == false)
        parent.localPosition = new Vector3 (10000.0f, 10000.0f, 0.0f);
      else
        parent.localPosition = Vector3.zero;
    }
}
