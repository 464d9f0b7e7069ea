/*
 * Drives a cyclic book of page models. Two edge pages are visible: index_1 on the start side and
 * index_2 on the end side, and they decide which page turns next. FlipPage starts a turn in either
 * direction. FlipFinished completes it by hiding the page left behind and moving the opposite
 * index, then stores the current page in an adventure variable and reports it to the owning
 * KsiegaItem. Initialize must run before any flip because it resets the indices and pages, and
 * each turn asks BibliotekaKsiegi for the weather animation after a delay.
 */
using UnityEngine;

//=======================================================================================
//Adventure Script
//=======================================================================================
//NOTES
//=======================================================================================
//Adventure Script helper script
public class KsiegaData : MonoBehaviour {
	//=======================================================================================
	//variables
	//=======================================================================================
	private KsiegaState ksiegaState;
	public KsiegaModel[] model;
	public BibliotekaPogoda animacja;
	public BibliotekaKsiegi main;
	public KsiegaItem item;
	
	/// <summary>
	/// Between flips index_2 sits one step before index_1, wrapping around; with three pages they
	/// start as 0 and 2.
	/// </summary>
	private int index_1;
	private int index_2;
	private int curr_index;
	private int next_index;
	
	private int variable;
	
	/// <summary>
	/// Direction of the turn in progress: 0 calls FlipRight on index_1, 1 calls FlipLeft on
	/// index_2; -1 before any flip.
	/// </summary>
	private int flipState = -1;

	private bool isPlaying;
	public bool isAnimationPlaying;

	public enum KsiegaState
	{
		None,
		Waiting,
		Animation,
		Flipping
	}
	
	public KsiegaState State
	{
		get
		{
			return ksiegaState;
		}
	}
	
	//=======================================================================================
	//methods
	//=======================================================================================	
	public void Initialize( int variable, KsiegaItem item )
	{
		this.item = item;
		this.variable = variable;
		
		animacja.Initialize();
		
		ksiegaState = KsiegaState.None;
		
		InitializePages();
	}
	
	private void InitializePages()
	{
		curr_index = 0;
		index_1 = 0;
		index_2 = model.Length-1;

        for (int i = 0; i < model.Length; i++)
        {
            model[i].Initialize();
        }
		
		model[index_1].SetVisible(true);
		model[index_2].SetVisible(true);

	    model[index_1].SetStart();
	    model[index_2].SetEnd();

	    isPlaying = false;
	}
	
	public void Update()
	{
		for(int i = 0; i < model.Length; i++)
		{
			if(model[i].IsVisible)
			{
				model[i].Update();
			}
		}
	}
	
	//=======================================================================================
	//methods
	//=======================================================================================	
	public bool CanFlip(int state)
	{
		// Allows a new flip when idle, or a flip in the opposite direction of the one playing,
		// which FlipPage turns into a reversal.
		if(!isPlaying) return true;
		if(flipState != state) return true;
		return false;
	}
	
	//=======================================================================================
	public void FlipPage(int state)
	{
		if(state == -1){ return; }
		
		if(isPlaying)
		{
			if(flipState != state)
			{
				// A reversal only runs the current page backwards; the indices already moved when
				// the flip began are left as they are.
				model[curr_index].Reverse();
				flipState = state;
			}
		}else{	
			if(state == 0)
			{
				curr_index = index_1;
				model[index_1].FlipRight();
				// Worked wrap with three pages: index_1 at 0 becomes 1, and page 1 is shown in its
				// start pose; from 2 it wraps to 0.
				index_1 = (index_1+1 == model.Length) ? 0: index_1 + 1;
				model[index_1].SetVisible(true);
                model[index_1].SetStart();
			}else{
				curr_index = index_2;
				model[index_2].FlipLeft();
				index_2 = (index_2-1 < 0) ? model.Length-1: index_2 - 1;
				model[index_2].SetVisible(true);
                model[index_2].SetEnd();
			}
			
			isPlaying = true;
			flipState = state;
			ksiegaState = KsiegaState.Flipping;
				
			// The weather animation follows the page that ends up shown: for direction 0 the newly
			// revealed index_1, for direction 1 the page being turned back.
			if(flipState == 0)
			{
				next_index = index_1;
			}else{
				next_index = curr_index;
			}
			
			if(isAnimationPlaying)
			{
				animacja.Finish();
			}
			
			// The sound plays at 0.3 s and the library animation at 1.3 s, both timed against the
			// page turn.
			Invoke("PlayAnimations", 1.3f);
			Invoke("PageSound", 0.3f);
		}
	}
	
	private void PlayAnimations()
	{
		main.PlayAnimations();
	}
	
	private void PageSound()
	{
		SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "6/kartka");
	}
	
	public int Curr_Index
	{
		get
		{
			return curr_index;
		}
	}
	
	public int Next_Index
	{
		get
		{
			return next_index;
		}
	}
	
	public void FlipFinished(int state)
	{
		isPlaying = false;

		// Trace with three pages after FlipPage(0) from the start: index_1 is 1, so curr_index
		// becomes 1, page 2 is hidden and index_2 wraps from 2 to 0, restoring the one-step gap.
		// For direction 1, curr_index keeps the page set when the flip began.
		if(state == 0)
		{
			curr_index = index_1;
			model[index_2].SetVisible(false);
			index_2 = (index_2 + 1 == model.Length)? 0: index_2 + 1;
		}else{
			model[index_1].SetVisible(false);
			index_1 = (index_1 - 1 < 0)? model.Length-1: index_1 - 1;
		}
		
		// Saves the page under the variable id given to Initialize, then lets the item replay any
		// queued swipe.
		AdventureManager.Instance.SetVariable(variable, curr_index);
		item.FlipFinished(curr_index);
	}
	
	public void PlayPageAnimation(float idleLegth = 4f)
	{
		if(isAnimationPlaying)
		{
			// Switches the weather if one is already playing, otherwise starts a new one;
			// idleLegth is passed through unchanged.
			animacja.ChangeWeather(next_index, idleLegth);
		}else{
			animacja.PlayWeather(next_index, idleLegth);
		}
	}
	
	public void AnimationFinished()
	{
		ksiegaState = KsiegaState.None;
	}
}
