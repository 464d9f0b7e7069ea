/*
 * Each bug sits in a stack with bottonBug below it; a tap goes to robaki, DoAction chooses attack
 * or hide, and hiding hands control down the stack by revealing a lower bug. Spawned and visible
 * flags persist per id in game variables, and every animation sequence is a coroutine that starts
 * by cancelling all others.
 */
using UnityEngine;
using System.Collections;

public class WieliczkaBug : MonoBehaviour 
{	 	
	public WieliczkaBug bottonBug;
	public BroadcastCollider bCollider;
	public Animation bugAnimation;
	public bool spawnOnStart;
	
	public WieliczkaBugAction action;
	
	public int walkPath;
	
	private WieliczkaRobaki robaki;
	private AnimationState[] idleStates;
	private AnimationState currIdleState;
	private AnimationState showState;
	private AnimationState hideState;
	private float showLength = 0.83f;
	private float hideLength = 0.83f;
	
	private bool _isSpawned;
	private bool isEnabled;
	private bool _isVisible;
	private int myId;
	
	/// <summary>
	/// Each id owns two adjacent variables: id 3 writes 30068 here and 30069 for visibility.
	/// </summary>
	public bool IsSpawned
	{
		get { return _isSpawned; }
		set
		{
			_isSpawned = value;
			AdventureManager.Instance.SetVariable(30062 + (myId * 2), value ? 1 : 0);
		}
	}
	
	public bool IsVisible
	{
		get { return _isVisible; }
		set
		{
			_isVisible = value;
			AdventureManager.Instance.SetVariable(30063 + (myId * 2), value ? 1 : 0);
		}
	}

	public void Initialize(WieliczkaRobaki robaki, int id)
	{
		myId = id;
		// The flags set before the id was known went to bug 0's variables; store them under this id.
		IsSpawned = _isSpawned;
		IsVisible = _isVisible;
		this.robaki = robaki;

		idleStates = new AnimationState[3];
		for (int i = 0; i < 3; i++) 
		{
			idleStates[i] = bugAnimation["Idle" + (i + 1).ToString()];
		}
		currIdleState = null;
		
		showState = bugAnimation["Show"];
		hideState = bugAnimation["Hide"];

		// Show and Hide run at 1.5 speed, so their waits are clip length divided by 1.5: a 1.25 s
		// clip gives 0.83 s.
		float animSpeed = 1.5f;		
		
		showState.speed = animSpeed;
		hideState.speed = animSpeed;
		
		showLength = (showState.length) * (1f / animSpeed);
		hideLength = (hideState.length) * (1f / animSpeed);

		bCollider.Input += OnClick;
		
		// An unspawned spawnOnStart bug appears idle; once PlayIdle marks it spawned, later
		// entries restore it from its saved visibility instead.
		if(spawnOnStart)
		{
			if(!IsSpawned)
			{
				SetActiveState(true);		
				PlayIdle(true);				
			}
			else
			{
				CheckVisibility();
			}
		}
		else
		{
			CheckVisibility();
		}
	}
	
	private void CheckVisibility()
	{
		if(IsVisible)
		{
			SetActiveState(true);		
			PlayIdle(true);
		}
		else
		{
			SetActiveState(false);
			SetEnabled(false);
		}
	}
	
	/// <summary>
	/// Taps are ignored during an unbreakable cutscene and while the bug is disabled, which the
	/// hide and attack sequences set before animating.
	/// </summary>
	public void OnClick(InputPhase inputPhase, BroadcastCollider b)
    {
		if(CutsceneManager.Instance.IsPlaying && !CutsceneManager.Instance.CanBreak)
		{
			return;
		}
				
        if(isEnabled && inputPhase == InputPhase.InputBegan)
        {
			robaki.OnBugClick(this);	
        }
    }
	
	/// <summary>
	/// Returns 0 on attack, else the code from Hide. With a bug below, or as a FillRandomFreeSlot
	/// bug, it attacks only if the lower bug is hidden and has a real drop action, or if the lower
	/// bug drops the crystal; otherwise it hides. With neither it always attacks.
	/// </summary>
	public int DoAction()
	{
		if(bottonBug != null || action == WieliczkaBugAction.FillRandomFreeSlot)
		{
			if((bottonBug != null && !bottonBug.IsVisible &&  (bottonBug.action != WieliczkaBugAction.None && 
				bottonBug.action != WieliczkaBugAction.FillRandomFreeSlot)) || (bottonBug != null && bottonBug.action == WieliczkaBugAction.DropCrystal))
			{
				return Attack();
			}			
			else
			{
				return Hide();
			}
		}
		else
		{
			return Attack();
		}
	}
	
	private void SetEnabled(bool state)
	{
		isEnabled = state;
		bCollider.GetComponent<Collider>().enabled = state;
	}
	
	private void SetActiveState(bool state)
	{
		bugAnimation.gameObject.SetActive(state);
	}
	
	
	public void Show()
	{	
		StopIdle();	
		StartCoroutine("PlayShowAnimation");
	}

	/// <summary>
	/// The code steers PlayHideAnimation: 1 attacks instead, 2 reveals a free-slot bug and spawns
	/// another, 3 shows the filler below, 4 has the lower bug pop up, attack, hide and reveal this
	/// one again, 5 reveals the bug two levels down, and 0 only hides.
	/// </summary>
	public int Hide()
	{
		StopIdle();	
		
		int tmp = 0;
		
		if(action == WieliczkaBugAction.None && bottonBug != null && bottonBug.IsVisible && bottonBug.bottonBug == null )
		{
			tmp = 1;
		}
		else if(action == WieliczkaBugAction.FillRandomFreeSlot)
		{
			tmp = 2;
		}
		else if(bottonBug.action == WieliczkaBugAction.FillRandomFreeSlot)
		{
			tmp = 3;
		}
		else if(!bottonBug.IsVisible)
		{
			tmp = 4;
		}
		else if(bottonBug.bottonBug != null)
		{
			tmp = 5;
		}
		
		StartCoroutine("PlayHideAnimation", tmp);
		return tmp;
	}
	
	public void ShowAndAttack()
	{
		StopIdle();		
		StartCoroutine("PlayShowAndAttackAnimation");
	}
	
	public void ShowAndHide(WieliczkaBug bug) 
	{
		StopIdle();	
		StartCoroutine("PlayShowHideAnimation", bug);
	}
	
	public int Attack()
	{
		StopIdle();	
		StartCoroutine("PlayAttackAnimation");
		return 0;
	}
	
	private void PlayIdle(bool playNow)
	{
		IsSpawned = true;
		
		// This also ends the calling sequence, which is why every sequence calls PlayIdle as its
		// last step.
		StopAllCoroutines();
		StartCoroutine("IdleCoroutine", playNow);			
		IsVisible = true;		
		SetEnabled(true);
		
	}
	
	private void StopIdle()
	{
		// A new show, hide or attack therefore always cancels the running sequence.
		StopAllCoroutines();
		currIdleState = null;
	}
	
	
	private IEnumerator IdleCoroutine(bool playNow)
	{
		if(playNow)
		{
			currIdleState = idleStates[Random.Range(0, 3)];
			bugAnimation.Play(currIdleState.name);
			
			// A random start keeps bugs out of step; Sample applies the pose now, and the wait
			// ends 0.4 s early to overlap the crossfade.
			currIdleState.time = Random.Range(0, currIdleState.length - 1);
			
			bugAnimation.Sample();
			yield return new WaitForSeconds(currIdleState.length - currIdleState.time - 0.4f);
		}
		
		while(true)
		{
			int idleIndex = Random.Range(0, 3);
			
			// Avoids repeating an idle: picking index 2 again wraps to 0.
			if(currIdleState == idleStates[idleIndex])
			{
				idleIndex++;
				if(idleIndex > 2)
				{
					idleIndex = 0;
				}
			}
			
			currIdleState = idleStates[idleIndex];
			
			bugAnimation.CrossFade(currIdleState.name, 0.4f);
			
			yield return new WaitForSeconds(currIdleState.length - 0.4f);
		}
		
	}
	
	private IEnumerator PlayShowAnimation()
	{
		SetActiveState(true);
		bugAnimation.Play("Show");
		yield return new WaitForSeconds(0.2f);
		
		// 0.2 s into Show the drop action fires; DropKlapa_1 to DropKlapa_4 map to indexes 0 to 3.
		switch(action)
		{
			case WieliczkaBugAction.DropCrystal:
				robaki.DropCrystal();
			break;
			
			case WieliczkaBugAction.DropKlapa_1:
				robaki.DropKlapa(0);
			break;
			
			case WieliczkaBugAction.DropKlapa_2:
				robaki.DropKlapa(1);
			break;
			
			case WieliczkaBugAction.DropKlapa_3:
				robaki.DropKlapa(2);
			break;
			
			case WieliczkaBugAction.DropKlapa_4:
				robaki.DropKlapa(3);	
			break;			
		}		
		
		yield return new WaitForSeconds(showLength - 0.5f);
		
		PlayIdle(false);
	}
	
	private IEnumerator PlayShowAndAttackAnimation()
	{
		SetActiveState(true);
		bugAnimation.Play(showState.name);
		yield return new WaitForSeconds(showLength - 0.5f);
		
		bugAnimation.CrossFade("Attack", 0.3f);
		yield return new WaitForSeconds(0.1f);
        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "13/pisk szczypaw");
		yield return new WaitForSeconds(bugAnimation["Attack"].length - 0.4f);
		
		PlayIdle(false);
	}
	
	/// <summary>
	/// Case 4 path: this lower bug shows, attacks and hides, then reveals the bug that hid above it
	/// and deactivates itself.
	/// </summary>
	private IEnumerator PlayShowHideAnimation(WieliczkaBug bug)
	{
		SetActiveState(true);
		bugAnimation.Play(showState.name);
		yield return new WaitForSeconds(showLength - 0.3f);
		
		bugAnimation.CrossFade("Attack", 0.3f);
		yield return new WaitForSeconds(0.1f);
        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "13/pisk szczypaw");
		yield return new WaitForSeconds(bugAnimation["Attack"].length - 0.4f);
		
		
		bugAnimation.CrossFade(hideState.name, 0.3f);
        yield return new WaitForSeconds(hideLength + 0.5f);
		
		bug.Show();
		SetActiveState(false);
	}


	private IEnumerator PlayHideAnimation(int actionType)
	{
		// The bug is marked hidden and disabled before animating; case 1 restores both through
		// PlayIdle.
		SetEnabled(false);	
		IsVisible = false;	
		
		
		if(actionType == 1)
		{
			bugAnimation.CrossFade("Attack", 0.3f);
			yield return new WaitForSeconds(0.1f);
            SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "13/pisk szczypaw");
			yield return new WaitForSeconds(bugAnimation["Attack"].length - 0.4f);
			PlayIdle(false);
		}
		else
		{			
			bugAnimation.CrossFade(hideState.name, 0.3f);
			yield return new WaitForSeconds(hideLength + 0.5f);
		
			switch(actionType)
			{
				case 2:
				{
					SetActiveState(false);
					WieliczkaBug bug = robaki.GetFreeSlotBug();
					if(bug != null)
					{
						bug.Show();
						// Waits 2 to 4 s after revealing the free-slot bug before calling
						// robaki.SpawnNewBug.
						yield return new WaitForSeconds(Random.Range(2f, 4f));
						robaki.SpawnNewBug();
					}
				}				
				break;
				
				case 3:
					bottonBug.Show();
					SetActiveState(false);
				break;
				
				case 4:
					bottonBug.ShowAndHide(this);
					SetActiveState(false);
				break;
				
				case 5:
				{
					bottonBug.bottonBug.Show();
					SetActiveState(false);
				}
				break;
			}
		}
	}
	
	private IEnumerator PlayAttackAnimation()
	{		
		SetEnabled(false);
		bugAnimation.CrossFade("Attack", 0.3f);
		yield return new WaitForSeconds(0.1f);
        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "13/pisk szczypaw");
		yield return new WaitForSeconds(bugAnimation["Attack"].length - 0.4f);
		
		PlayIdle(false);
	}
}
