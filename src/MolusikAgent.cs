/*
 * Plays a creature's animations and moves the box it carries. PlayAnimation maps numeric ids to
 * crossfades, sounds and eating cutscenes. WaitForAttach hangs the box on the creature's socket,
 * and PutBox releases it so Update eases it onto the slot MoleManager assigned. SetBoxVar must run
 * before the box is carried, because boxId chooses both the put animation and the target slot.
 */
using UnityEngine;
using System.Collections;

//=======================================================================================
//Adventure Script helper script
//=======================================================================================
//NOTES
//=======================================================================================
//class for simple molusik behaviur
public class MolusikAgent : MonoBehaviour {
	public Animation mol;
	public MolusikNPC npc;
	
	public GameObject boxShadow;
	public GameObject boxObject;
	public GameObject boxSocket;
	
	public int boxVarId;
	
	private int boxId;
	
	private bool boxLerp = false;
	
	//=======================================================================================
	//methods
	//=======================================================================================
	void Start()
	{
		// The peek and hide clips are sped up; id 8 queues them back to back.
		mol.GetComponent<Animation>()["Wychylanie"].speed = 1.6f;
		mol.GetComponent<Animation>()["Hide"].speed = 1.2f;
	}
	
	//=======================================================================================
	public void PlayAnimation( int id )
	{
		switch(id)
		{
		case 1: //enter fly
			mol.CrossFade("Lot", 0.3f);
			npc.PlaySound();
			break;
		case 2: //enter put
			mol.CrossFade("ZabieranieKlocka", 0.3f);
			break;
		case 3: //leave fly
			mol.CrossFade("LatanieZKlockiem", 0.3f);
			npc.PlaySound();
			break;
		case 4: //leave put
			mol.CrossFade("UkladanieKlockow", 0.3f);
			break;
		case 5: //leave run
			mol.CrossFade("Run", 0.3f);
			break;
		case 6:
			mol.CrossFade("Siedzenie", 0.3f);
			break;
		case 7: //eat
			
			mol.CrossFade("JedzenieWLocie", 0.3f);
			
			npc.MoleJedza();
			CutsceneManager.Instance.PlayCutsceneChecked(70,true);
			break;
		case 8: //hide
			
			mol.CrossFade("Wychylanie", 0.3f);
			// Peeks out, then hides again once the peek clip ends.
			mol.CrossFadeQueued("Hide", 0.3f);
			break;
		case 9: //hide
			
			mol.CrossFade("Hide", 0.3f);
			npc.StopCoroutine("ZabawaWchowanego");
			// Restarts the hide-and-seek loop on the NPC so only one copy runs.
			npc.StartCoroutine("ZabawaWchowanego");
			break;
		case 10: //eat
			
			mol.CrossFade("JedzenieWLocie", 0.3f);
			
			break;
		}
	}
	
	//=======================================================================================
	private void TakeBox()
	{
		StartCoroutine("WaitForAttach");
	}
	
	public void SetBoxVar()
	{
		// Claims the first free slot from MoleManager and saves it under 1239+boxVarId, which
		// MoleManager.Initialize reads to restore the box.
		boxId = npc.manager.GetBoxId(npc.moldId);
		AdventureManager.Instance.SetVariable(1239+boxVarId, boxId);
	}
	
	IEnumerator WaitForAttach()
	{	
		// After 0.8 s the box is parented to the socket; with boxId 2 the animation played is
		// "mol_box_put_2".
		yield return new WaitForSeconds(0.8f);
		boxShadow.SetActive(false);
		boxObject.transform.parent = boxSocket.transform;
		boxObject.GetComponent<BroadcastCollider>().cursor = AdventureItemHintIcon.Walk;
		
		gameObject.GetComponent<Animation>().Play("mol_box_put_"+boxId.ToString());
		
		PlayAnimation(3);
		yield return new WaitForSeconds(2.0f);
		// After another 2 s the box's render queue is switched to 0.
		boxObject.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(0);
		
	}
	
	public void MolJe()
	{
		npc.ChangeState(MolusikNPC.MolState.JeObiad);
	}
	
	void Update()
	{
		if(boxLerp)
		{
			// Moves a fraction of the remaining distance each frame. At 60 fps, Time.deltaTime*2
			// is about 0.033, so the box closes roughly 3% of the gap per frame and slows as it
			// nears the target.
			boxObject.transform.position = Vector3.Lerp(boxObject.transform.position,npc.manager.boxTarget[boxId].transform.position, Time.deltaTime * 2.0f);
			boxObject.transform.rotation = Quaternion.Lerp(boxObject.transform.rotation,npc.manager.boxTarget[boxId].transform.rotation, Time.deltaTime * 2.0f);
			boxObject.transform.localScale = Vector3.Lerp(boxObject.transform.localScale,npc.manager.boxTarget[boxId].transform.localScale, Time.deltaTime * 2.0f);
		}
	}
	
	private void PutBox()
	{
		// Detached so that the creature's motion does not override the world-space lerp.
		boxObject.transform.parent = null;
		boxLerp = true;
	}
	
	private void PlayAgain()
	{
		npc.PlayAgain(string.Empty, 0);
	}
}
