/*
 * Runs the valve minigame. It switches between game mode and normal control, handles clicks on the
 * pipes and on the scene around them, and moves the camera and the NPC's head between fixed follow
 * targets. A valve change calls ValveChanged, which refreshes every spout, and the spouts call
 * back LookAtWater or PlayWaterCut. The zoomIn flag is shared by the LookAt and Look_Szuflada
 * coroutines and by StopZoom, and it decides whether a pipe click zooms in or goes back to the
 * overview target. followTarget needs at least seven entries: index 5 is the overview target and
 * index 6 is moved to each click point.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TermityMinigraZawory : AdventureItem 
{		
	public TermityZawor[] valve;
	public TermitySpluwaczka[] psikawka;
	
	public BroadcastCollider ruryCollider;
	public BroadcastCollider sceneCollider;
	
	public Transform[] followTarget;
	
	public AdventureCamera advCamera;
	
	public GameObject violett;
	
	public NPCController controller;

	public bool IsPlaying { get { return inGameMode; } }
	bool inGameMode;
	
	public NPCHeadController violettLookAt;
	public float lookSpeed = 0.6f;
	bool zoomIn;
	
	public NPCController violettController;
		
	public override int OnBeforeEnter(bool play)
	{
		// When variable 3014 is 1, game mode is restored on entry. The camera follows the overview
		// target, the scene collider is enabled to catch exit clicks, and gamepad control is off.
		if(AdventureManager.Instance.GetVariable(3014) == 1)
		{
			inGameMode = true;
			
			advCamera.SetFollowTarget(followTarget[5], true);
	
			sceneCollider.GetComponent<Collider>().enabled = true;
			
			violettController.allowGamePadCtrl = false;
		}
		else
		{
			violettController.allowGamePadCtrl = true;
		}

		
		return -1;
	}
	
	public override void OnInitialize()
	{
		base.OnInitialize();	
				
		ruryCollider.Input += RuryInput;
    	sceneCollider.Input += SceneInput;

		ruryCollider.GetComponent<Collider>().enabled = true;
		// The scene collider starts disabled, so exit clicks are caught only after game mode turns
		// it on.
		sceneCollider.GetComponent<Collider>().enabled = false;
		
		allowUseHint = true;
		hint = AdventureItemHintIcon.Exit;
	}
	
	public override void Read(GameBinaryReader reader)
    {
        base.Read(reader);
        
        // The Exit hint settings from OnInitialize are applied again after saved state is read.
        allowUseHint = true;
		hint = AdventureItemHintIcon.Exit;
    }
	
	public void ValveChanged()
	{
		for(int i = 0; i < psikawka.Length; i++)
			psikawka[i].Refresh();
	}
	
	public void LookAtWater(int id)
	{		
		// Started by name so that StopCoroutine("LookAt") in the other methods can stop it.
		StartCoroutine("LookAt", id);	
	}
	
	public void LookAtSzuflada(string s, int p)
	{
		// p 0 stops a running LookAt and p 1 starts the drawer look. Any other value does nothing.
		if(p == 0)
			StopCoroutine("LookAt");
		
		if(p == 1)
			StartCoroutine("Look_Szuflada");	
	}
	
	IEnumerator Look_Szuflada()
	{
		zoomIn = true;
		
		// After three seconds the head target is cleared and the camera goes back to the overview
		// target.
		yield return new WaitForSeconds(3);
		
		violettLookAt.SetTarget(null);
		
		advCamera.LookAt(followTarget[5], 0, lookSpeed);
		
		zoomIn = false;
	}

	IEnumerator LookAt(int id)
	{	
		zoomIn = true;		

		advCamera.LookAt(followTarget[id],0, lookSpeed);
		
		violettLookAt.SetTarget(followTarget[id]);
		
		// The close view is held for five seconds before the camera goes back to the overview
		// target.
		yield return new WaitForSeconds(5);
		
		violettLookAt.SetTarget(null);

		advCamera.LookAt(followTarget[5],0, lookSpeed);
		
		zoomIn = false;
	}
	
	public void PlayWaterCut(int id)
	{
		// The cutscene id is 80 plus the spout id, so spout 2 plays cutscene 82.
		CutsceneManager.Instance.PlayCutscene(80 + id);
	}	
	
	void RuryInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.InputBegan && (AdventureScene.Instance.CanPlayCutscene))
		{
			// The checks run in order: variable 30025 must be 16 or 64, or cutscene 1 plays.
			// Variable 3017 must be 13, or cutscene 31 plays. Outside game mode, cutscene 21
			// plays.
			if((AdventureManager.Instance.GetVariable(30025) != 16 && AdventureManager.Instance.GetVariable(30025) != 64))
			{
	        	CutsceneManager.Instance.PlayCutscene(1);	
	        	return;
	        }
	        
	        if(AdventureManager.Instance.GetVariable(3017) != 13)
	        {
	        	CutsceneManager.Instance.PlayCutscene(31);	
	        	return;
	        }

	        if(!inGameMode)
	        	CutsceneManager.Instance.PlayCutscene(21);
	        else
	        {	        	
	        	if(!zoomIn && AdventureScene.Instance.CanPlayCutscene)
	        	{
	        		// The view point is the current hit point of the click trace, with depth fixed
	        		// at -3.6.
	        		Vector3 lookPos = TraceCollider.Instance.Hit.point;
	        		
	        		lookPos.z = -3.6f;
	        		
	        		// For 4:3 and 3:2 cameras, the point's x distance from the overview target is
	        		// pushed outward by 30% and 5%. For example, a hit at x 2 with the target at x
	        		// 0 becomes 2.6 on 4:3.
	        		if(advCamera.perspAspect == CameraAspect.ASPECT_4_3)        		
	        			lookPos.x += (lookPos.x - followTarget[5].transform.position.x) * 0.3f;
	        			
	        		if(advCamera.perspAspect == CameraAspect.ASPECT_3_2)        		
	        			lookPos.x += (lookPos.x - followTarget[5].transform.position.x) * 0.05f;
	        			
	        		
					followTarget[6].transform.position = lookPos;					
					StartCoroutine("LookAt", 6);
	        	}
	        	else if(zoomIn)
	        	{
	        		// A click while zoomed in only goes back to the overview; it does not start a
	        		// new zoom.
	        		StopZoom();
	        	}
	        }
		}
	}
	
	void StopZoom()
	{
		zoomIn = false;
		StopCoroutine("LookAt");

		advCamera.LookAt(followTarget[5],0, lookSpeed);
		violettLookAt.SetTarget(null);
	}
	
	public void LookAtViolett()
	{
		zoomIn = false;		
		// Unlike StopZoom, this leaves the NPC's head target as it is.
		StopCoroutine("LookAt");

		advCamera.LookAt(followTarget[5],0, lookSpeed);
	}
	
	public void StopLookAt(string s, int p)
	{
		zoomIn = false;		
		// Unlike StopZoom, this leaves the camera where it is and only clears the head target.
		StopCoroutine("LookAt");
		
		violettLookAt.SetTarget(null);
	}	
	
	void SceneInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		// Clicks on the scene collider end the minigame only in game mode and when a cutscene may
		// play.
		if (inputPhase == InputPhase.InputBegan && inGameMode && AdventureScene.Instance.CanPlayCutscene)
        {
            EndMinigame();
        }
	}
	
	public void EndMiniGame(string s, int p)
	{
		EndMinigame();
	}

	public void EndMinigame()
	{
		// The zoom is stopped before cutscene 34 is requested, so the camera is back on the
		// overview first.
		StopZoom();

		CutsceneManager.Instance.PlayCutsceneChecked(34, true);
	}
	
	public void InGameMode(string s, int state)
	{
		// State 1 enters game mode and state 0 leaves it, sending the camera back to violett.
		// Other values change nothing.
		if(state == 1)
		{
			inGameMode = true;
			
			advCamera.LookAt(followTarget[5],0, lookSpeed);
	
			sceneCollider.GetComponent<Collider>().enabled = true;
			
			violettController.allowGamePadCtrl = false;
		}
		
		if(state == 0)
		{
			sceneCollider.GetComponent<Collider>().enabled = false;

			inGameMode = false;

			advCamera.LookAt(violett.transform, 0, lookSpeed);

			
			violettController.allowGamePadCtrl = true;
		}
	}
}
