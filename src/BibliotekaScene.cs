/*
 * Scene controller for the library. On entering, it initialises the symbol puzzle, the books and
 * moleManager. Any item click, NPC walk or surface click first triggers the cutscene 51 check in
 * ZoomOut. Clicks on the two ladder colliders are routed to cutscene 100 or 99 depending on
 * adventure variable 30212. Symbol animation events reach the puzzle through
 * OnSymbolAnimationFinished.
 */
using UnityEngine;

public class BibliotekaScene : AdventureScene
{
	public BibliotekaSymbole minigraSymbole;
	public BibliotekaKsiegi minigraKsiegi;
	public MoleManager moleManager;
	public BroadcastCollider ladderUp;
	public BroadcastCollider ladderDown;
	
	public override void Start()
	{
		base.Start();

		// Every item click goes through ItemInput, so it also triggers the ZoomOut check.
		ItemClicked += new ItemClikedEventHandler(ItemInput);
	}
	
	public override int OnBeforeEnter(bool play)
	{
		minigraSymbole.Initialize();
		minigraKsiegi.Initialize();
		
		moleManager.Initialize();
		
		return -1;
	}

	public override void Update()
	{
		base.Update();
		
	}
	
	/// <summary>
	/// p selects the puzzle step: 0 toggles the symbol last clicked, and 1 replays a click stored
	/// while a cutscene was blocking. Other values are ignored.
	/// </summary>
	public void OnSymbolAnimationFinished(string s, int p)
	{
        if (p == 0)
        {
            minigraSymbole.OnClick();
        }

        if (p == 1)
        {
            minigraSymbole.CheckQuery();
        }
	}
    
    public override void OnNPCControllerWalking()
    {
        ZoomOut();
    }

    public void ItemInput(BaseAdventureItem item)
    {
        ZoomOut();
    }
    
    protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (inputPhase == InputPhase.InputEnded)
        {
            ZoomOut();
            // Ladder table: state 2 or 9 with ladderUp, and state 3 with ladderDown, play cutscene
            // 100; state 9 with ladderDown plays 99. Any other combination falls back to base
            // handling.
            if ((broadcastCollider == ladderUp || broadcastCollider == ladderDown) && CanPlayCutscene)
            {
                int state = AdventureManager.Instance.GetVariable(30212);
                
                if((state == 2 || state == 9) && broadcastCollider == ladderUp)
                {
                    CutsceneManager.Instance.PlayCutsceneChecked(100, true);
                }
                else if(state == 3 && broadcastCollider == ladderDown)
                {
                    CutsceneManager.Instance.PlayCutsceneChecked(100, true);
                }
                else if(state == 9 && broadcastCollider == ladderDown)
                {
                    CutsceneManager.Instance.PlayCutsceneChecked(99, true);
                }
                else
                {
                    base.OnSurfaceInput(inputPhase, broadcastCollider);
                }
            }
            else
            {
                base.OnSurfaceInput(inputPhase, broadcastCollider);
            }
        }
    }
    
    /// <summary>
    /// Same ladder table as OnSurfaceInput, applied to the under-surface input path.
    /// </summary>
    protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (inputPhase == InputPhase.InputEnded)
        {
            ZoomOut();
            if ((broadcastCollider == ladderUp || broadcastCollider == ladderDown) && CanPlayCutscene)
            {
                int state = AdventureManager.Instance.GetVariable(30212);
                
                if((state == 2 || state == 9) && broadcastCollider == ladderUp)
                {
                    CutsceneManager.Instance.PlayCutsceneChecked(100, true);
                }
                else if(state == 3 && broadcastCollider == ladderDown)
                {
                    CutsceneManager.Instance.PlayCutsceneChecked(100, true);
                }
                else if(state == 9 && broadcastCollider == ladderDown)
                {
                    CutsceneManager.Instance.PlayCutsceneChecked(99, true);
                }
                else
                {
                    base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
                }
            }
            else
            {
                base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
            }
        }
    }
	
	/// <summary>
	/// Runs before every other reaction to input; plays cutscene 51 only while variable 30228
	/// equals 1.
	/// </summary>
	private void ZoomOut()
	{
		if(AdventureManager.Instance.GetVariable(30228) == 1)
		{
			CutsceneManager.Instance.PlayCutsceneChecked(51, true);
		}
	}
}
