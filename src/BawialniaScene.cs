/*
 * Scene controller that plays cutscene 3 through ZoomOut when game variable 30249 equals 1. It
 * checks this on three kinds of input: a click on an item outside noItems, the start of a touch on
 * a surface or the surface under it, and the NPC starting to walk.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class BawialniaScene : AdventureScene
{
	public List<BaseAdventureItem> noItems;
	public override void Start ()
	{
		base.Start ();
		ItemClicked+=ItemInput;	
	}
	public void ItemInput(BaseAdventureItem item)
	{
		// Items listed in noItems never trigger ZoomOut.
		if(!noItems.Contains(item))
			ZoomOut();
	}
	public override void OnNPCControllerWalking ()
	{
		ZoomOut ();
	}
	
	protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if(inputPhase==InputPhase.InputBegan)
			ZoomOut ();
		base.OnSurfaceInput(inputPhase,broadcastCollider);
	}
	
	protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if(inputPhase==InputPhase.InputBegan)
			ZoomOut ();
		base.OnSurfaceUnderInput(inputPhase,broadcastCollider);
	}
	
	
	/// <summary>
	/// Does nothing unless variable 30249 is exactly 1; the checked call is used here, the plain
	/// call only in the developer shortcut.
	/// </summary>
	void ZoomOut ()
	{
		if(AdventureManager.Instance.GetVariable(30249)==1)
		    CutsceneManager.Instance.PlayCutsceneChecked(3,true);
	}
	
	public override void Update ()
	{
		base.Update ();
		// In developer mode, the 1 key forces cutscene 2.
		if(AdventureManager.IsDeveloper)
		if(Input.GetKeyDown(KeyCode.Alpha1))
			CutsceneManager.Instance.PlayCutscene(2);
	}
}
