/*
 * Connects player swipes on a book to KsiegaData. A valid swipe plays a cutscene for that book. A
 * swipe that arrives while a page is still turning in the same direction is stored in queueFlip
 * and replayed from FlipFinished. OnFlip performs the actual turn: it first advances side effects
 * in BibliotekaKsiegi, such as falling pages, and then calls FlipPage.
 */
using UnityEngine;

//=======================================================================================
//NOTES
//=======================================================================================
//Adventure Script helper script uset in ksiega
//=======================================================================================
public class KsiegaItem : AdventureItem {
	public KsiegaData ksiega;
	public BibliotekaKsiegi main;
	public int ksiegaId = 0;
	
	/// <summary>
	/// Pending direction: -1 means none, 1 or 0 is the swipe to replay after the current flip; the
	/// value is copied into main.QueueFlip.
	/// </summary>
	public int queueFlip = -1;
	
	//=======================================================================================
	//methods
	//=======================================================================================
	public override int OnBeforeEnter( bool play )
	{
		// The book's page variable id comes from the item's "PageId" data entry.
		ksiega.Initialize(AdventureManager.Instance.GetItemData(ItemId)["PageId"].id, this);
		
		return -1;
	}
	
	//=======================================================================================
	public override void OnTouchDown( BroadcastCollider broadcastCollider )
	{
	}
	
	//=======================================================================================
	public override void OnTouchUp( BroadcastCollider broadcastCollider )
	{
	}
	
	//=======================================================================================
	public override void OnSwipeFail( string failVariable, BroadcastCollider broadcastCollider )
	{				
		if(AdventureScene.Instance.CanPlayCutscene)
		{
			AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.SWIPE);
			CutsceneManager.Instance.PlayCutscene(0);
		}
	}
	
	//=======================================================================================
	public override int OnSwipeSuccess( string variable, BroadcastCollider broadcastCollider )
	{
		int cutsceneIndex = -1;
		
		if(AdventureScene.Instance.CanPlayCutscene)
		{
			if(AdventureScene.Instance.CurrentHero != null)
			{
				AdventureScene.Instance.CurrentHero.NPCController.Stop(false);
			}
			
			CutsceneManager.Instance.StopCutscene();
			
			// Collider 0 only counts when the swipe variable holds 1, and collider 1 only when it
			// holds 0. Each book owns two consecutive cutscenes, so ksiegaId 1 uses 23 for this
			// swipe and 24 for the other.
			if(broadcastCollider.Equals(Colliders[0]) && AdventureManager.Instance.GetVariable(variable) == 1 && AdventureScene.Instance.CanPlayCutscene)
			{
				if(ksiega.CanFlip(1))
				{
					queueFlip = -1;
					main.QueueFlip = queueFlip;
					cutsceneIndex = 21+(ksiegaId*2);
					CutsceneManager.Instance.PlayCutscene(21+(ksiegaId*2));
				}else{
					// The same direction is still turning, so the swipe is remembered instead of
					// played now.
					queueFlip = 1;
					main.QueueFlip = queueFlip;
				}
			}
				
			if(broadcastCollider.Equals(Colliders[1]) && AdventureManager.Instance.GetVariable(variable) == 0 && AdventureScene.Instance.CanPlayCutscene)
			{
				if(ksiega.CanFlip(0))
				{
					queueFlip = -1;
					main.QueueFlip = queueFlip;
					cutsceneIndex = 22+(ksiegaId*2);
					CutsceneManager.Instance.PlayCutscene(22+(ksiegaId*2));
				}else{
					queueFlip = 0;
					main.QueueFlip = queueFlip;
				}
			}
		}
		
		// -1 when no cutscene was started.
		return cutsceneIndex;
	}
	
	public void OnFlip(string s, int dir)
	{
		if(dir == 1)
		{
			// For direction 1, main.ksiegaState only moves from 1 to 2. For the other direction
			// the first book can also move it from 0 to 1, but only while on page 0.
			if(main.ksiegaState == 1)
			{
				main.ksiegaState = 2;
				main.KartkaSpada(main.ksiegaState);
			}
		}else{
			if(ksiegaId == 0)
			{
				if(main.ksiegaState == 0 && ksiega.Curr_Index == 0)
				{
					main.ksiegaState = 1;
					main.KartkaSpada(main.ksiegaState);
				}else if(main.ksiegaState == 1){
					main.ksiegaState = 2;
					main.KartkaSpada(main.ksiegaState);
				}
			}
			
			// Second book only, and only while variable 1231 equals 1.
			if(ksiegaId == 1 && (AdventureManager.Instance.GetVariable(1231) == 1))
			{
				main.CukierekSpada();
			}
		}
		
		ksiega.FlipPage(dir);	
	}
	
	public void FlipFinished(int pageId)
	{
		// The queued swipe is replayed only when cutscenes may play; queueFlip is cleared in both
		// branches.
		if(queueFlip != -1 && AdventureScene.Instance.CanPlayCutscene)
		{
			if(queueFlip == 1)
			{
				CutsceneManager.Instance.PlayCutscene(21+(ksiegaId*2));
			}
				
			if(queueFlip == 0)
			{
				CutsceneManager.Instance.PlayCutscene(22+(ksiegaId*2));
			}
			
			queueFlip = -1;
			main.QueueFlip = queueFlip;
		}else{
			queueFlip = -1;
		}
	}
}
