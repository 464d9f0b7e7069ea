/*
 * Scene controller that turns player clicks and NPC path results into cutscenes chosen by game
 * variables. While variable 30389 is 1, surface clicks and clicks on items outside noItems play
 * cutscene 25 instead of the normal handling. At Start it builds one area mask for each NavMesh
 * area from "Layer1" to "Layer9". OnPathFound maps a found path's mask back to a 1-based layer
 * number to pick a cutscene. In developer mode, number keys 1 to 5 play fixed cutscenes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.AI;

public class StalagnatScene : AdventureScene
{
	public StalagnatCylinder cylinder;
	
	public override void Start()
	{
		base.Start();
		
		ItemClicked += ItemInput;
		
		layerMask = new List<int>();
		// List index i-1 holds the single-bit mask of area "Layer"+i, so a one-area mask value can
		// be looked up with IndexOf.
		for(int i = 1; i < 10; i++)
			layerMask.Add(1 << NavMesh.GetAreaFromName("Layer" + i));
		
		npcController.PathFound += OnPathFound;
	}	
	
	public override int OnBeforeEnter(bool play)
	{
		// The method always returns -1; before that, state 1 is rewritten to 8.
		int state = AdventureManager.Instance.GetVariable(3441);
		
		if(state == 1)
		{
			AdventureManager.Instance.SetVariable(3441,8);
		}	

		return -1;
	}
	
	public override void Update()
    {
        base.Update();
		
        if (AdventureManager.IsDeveloper)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1)) CutsceneManager.Instance.PlayCutscene(29);
            if (Input.GetKeyDown(KeyCode.Alpha2)) CutsceneManager.Instance.PlayCutscene(28);
            if (Input.GetKeyDown(KeyCode.Alpha3)) CutsceneManager.Instance.PlayCutscene(30);
            if (Input.GetKeyDown(KeyCode.Alpha4)) CutsceneManager.Instance.PlayCutscene(18);
            if (Input.GetKeyDown(KeyCode.Alpha5)) CutsceneManager.Instance.PlayCutscene(17);
        }
    }
		

	public void ItemInput(BaseAdventureItem item)
	{		
		// Items in noItems never interrupt anything. ViolettStopPlay checks the variable again,
		// together with CanPlayCutscene.
		if(!noItems.Contains(item))
			if(AdventureManager.Instance.GetVariable(30389) == 1)
				ViolettStopPlay();		
	}
	
	protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		// Only InputEnded, the phase the base handler acts on, is handled, and the base handler
		// runs only when no cutscene was started. All other phases are dropped.
		if (inputPhase == InputPhase.InputEnded)
			if(!ViolettStopPlay())
				base.OnSurfaceUnderInput(inputPhase, broadcastCollider);		
	}
	
	protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.InputEnded)
			if(!ViolettStopPlay())
				base.OnSurfaceInput(inputPhase, broadcastCollider);		
	}
	
	bool ViolettStopPlay()
	{
		// Returns true when the cutscene was started, so the caller swallows the click.
		if(CanPlayCutscene && AdventureManager.Instance.GetVariable(30389) == 1)
		{
			CutsceneManager.Instance.PlayCutscene(25);		
			return true;
		}
		
		return false;
	}
	
	int targetMask;
	
	void OnPathFound(LayerMask mask)
	{		
		if(!AdventureScene.Instance.CanPlayCutscene)
			return;
		
		// A mask that is not one of the listed single areas makes IndexOf return -1, which gives 0
		// and matches no branch. For example, "Layer8" sits at index 7 and gives 8.
		targetMask = layerMask.IndexOf(mask.value) + 1;
		
		int state = AdventureManager.Instance.GetVariable(30391);
		if(state == 0)
			return;
		
		// When variable 30010 is 17, only layer 8 with state 1 plays a cutscene (5). Otherwise
		// layers 3 or 9 with state 2 play 8, and layer 8 with state 1 plays 7.
		if(AdventureManager.Instance.GetVariable(30010) == 17)
		{
			if(targetMask == 8 && state == 1)
				CutsceneManager.Instance.PlayCutscene(5);
		}
		else
		{
			if(targetMask == 3 || targetMask == 9)
				if(state == 2)
					CutsceneManager.Instance.PlayCutscene(8);
			
			if(targetMask == 8 && state == 1)
				CutsceneManager.Instance.PlayCutscene(7);
		}

	}
	
	List<int> layerMask;
	
	public NPCController npcController;
	
	public BroadcastCollider underLewo;
	public BroadcastCollider underPrawo;
	
	public List<BaseAdventureItem> noItems;
	
	
	public void CylinderAllowHint(string s, int p)
	{
		// Values of p other than 0 and 1 leave the hint flag unchanged.
		if(p == 0)
			cylinder_item.allowInputHint = false;
			
		if(p == 1)
			cylinder_item.allowInputHint = true;
	} 
	
	public AdventureItem cylinder_item;	
}
