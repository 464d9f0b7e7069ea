/*
 * Scene controller that ends the valve minigame when the player clicks elsewhere, and runs small
 * scripted actions. While zawory.IsPlaying, clicks on items not in noItems and Begin presses on
 * surfaces call EndMinigame instead of the normal handling. WaitForTake waits for the NPC's next
 * picked item to hide kartkaBest and play a sound. WaitForPlace attaches odwaznik to a bone, plays
 * its Place animation, and drops drabina2 1.5 seconds later. In developer mode, number keys play
 * cutscenes or set a variable.
 */
using System.Collections.Generic;
using UnityEngine;

public class TermityScene : AdventureScene
{
	public TermityMinigraZawory zawory;
	
	public List<BaseAdventureItem> noItems;	
	
	public NPCController npcController;
	public GameObject kartkaBest;
	
	public GameObject odwaznik;
	public Transform odwaznikSocket;
	public Transform odwaznikBone;
	public GameObject drabina2;
	
	public override void Start()
	{
		base.Start();
		
		ItemClicked += ItemInput;
	}
	
	public void ItemInput(BaseAdventureItem noItem)
	{		
		// Items listed in noItems can be clicked without ending the minigame.
		if(zawory.IsPlaying && !noItems.Contains(noItem))
		{	
			zawory.EndMinigame();
		}
	}
	
	public override void Update()
    {	
        // The developer keys are checked before base.Update runs.
        if (AdventureManager.IsDeveloper)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1)) CutsceneManager.Instance.PlayCutscene(26);
            if (Input.GetKeyDown(KeyCode.Alpha2)) CutsceneManager.Instance.PlayCutscene(27);
            if (Input.GetKeyDown(KeyCode.Alpha3)) CutsceneManager.Instance.PlayCutscene(28);
            if (Input.GetKeyDown(KeyCode.Alpha4)) CutsceneManager.Instance.PlayCutscene(29);
         	if (Input.GetKeyDown(KeyCode.Alpha5)) AdventureManager.Instance.SetVariable(30380, 1);
      	} 
		
		base.Update();
    }
		
	protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		// During the minigame every surface phase is swallowed, and only InputBegan ends the game; the
		// base handler never runs.
		if(zawory.IsPlaying)
		{
			if (inputPhase == InputPhase.InputBegan)			
				zawory.EndMinigame();
		}
		else
		{
			base.OnSurfaceInput(inputPhase, broadcastCollider);		
		}
	}
	
	protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if(zawory.IsPlaying)
		{
			if (inputPhase == InputPhase.InputBegan)			
				zawory.EndMinigame();
		}
		else
		{
			base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
		}
	}
	
	public void WaitForTake(string s, int p)
	{
		// The handler removes itself on the first pick, so it acts only once per call.
		npcController.ItemPicked += KartkaPicked;
	}
	
	void KartkaPicked()
	{
		npcController.ItemPicked -= KartkaPicked;
		kartkaBest.SetActive(false);
		
		SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "12/violett-podnosi-kartke");
	}
	
	public void WaitForPlace(string s, int p)
	{
		OdwaznikPlaced();
	}
	
	void OdwaznikPlaced()
	{
		odwaznik.SetActive(true);
		// Idle is sampled at time 0 so the object shows its first pose before it is moved and
		// played.
		odwaznik.GetComponent<Animation>()["Idle"].clip.SampleAnimation(odwaznik, 0);
		
		// The position is set before parenting. Because assigning transform.parent keeps the world
		// position, the object stays at the socket while it follows the bone.
		odwaznik.transform.position = odwaznikSocket.position;
		odwaznik.transform.parent = odwaznikBone;
		
		odwaznik.GetComponent<Animation>().Play("Place");
		
		Invoke("Drabina2Down", 1.5f);
	}
	
	void Drabina2Down()
	{
		// After 1.5 seconds the weight goes back to Idle while the ladder plays DropDown.
		odwaznik.GetComponent<Animation>().CrossFade("Idle");
		drabina2.GetComponent<Animation>().Play("DropDown");
	}
}
