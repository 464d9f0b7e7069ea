/*
 * Manages the weights and the ten taps they hang on. Init rebuilds both from game variables.
 * Hanging a weight sets its tap to 7 and plays "down"; removing it sets 8 and plays "up". Each
 * change is saved to game variables before BudowaScene.CalculateWaterFlow recomputes the water,
 * since the flow reads kranState.
 */
using UnityEngine;
using System.Collections;

public class BudowaUchwyty : AdventureItem
{
	public BudowaScene scene;
	public GameObject[] odwaznik;
	public GameObject[] kran;
	public Transform[] kranSocket;
	public int[] ruryId;

	public void Init(){
		// Each weight's animation event hands its "down" clip over to "idle".
		odwaznik[0].GetComponent<OnAnimationEvent>().onAnimationEvent += PlayIdle_0;
		odwaznik[1].GetComponent<OnAnimationEvent>().onAnimationEvent += PlayIdle_1;
		odwaznik[2].GetComponent<OnAnimationEvent>().onAnimationEvent += PlayIdle_2;
		for (int i = 0; i < odwaznikState.Length; i++)
		{
			// Weight i's socket is stored in variable 2811+i; 99 or 66 hides the weight.
			odwaznikState[i] = AdventureManager.Instance.GetVariable(2811 + i);
			if(odwaznikState[i] == 99 || odwaznikState[i] == 66)
			{
				odwaznik[i].SetActive(false);
			} else {
				InitOdwaznik(i, odwaznikState[i]);
			}
		}
		for (int i = 0; i < 10; i++)
		{
			// Tap i's state is stored in variable 2818+i.
			kranState[i] = AdventureManager.Instance.GetVariable(2818 + i);
			InitKran(i, kranState[i]);
		}
	}
	private void InitKran(int id, int state){
		// State 7 poses the tap at the end of "down"; every other state poses it at the end of
		// "up".
		if(state == 7){
			kran[id].GetComponent<Animation>()["down"].clip.SampleAnimation(kran[id], kran[id].GetComponent<Animation>()["down"].length);
		} else {
			kran[id].GetComponent<Animation>()["up"].clip.SampleAnimation(kran[id], kran[id].GetComponent<Animation>()["up"].length);
		}
	}
	private void InitOdwaznik(int id, int socketId){
		// Parenting the weight to the tap makes it follow the tap's animation.
		odwaznik[id].transform.parent = kran[socketId].transform;
		odwaznik[id].transform.position = kranSocket[socketId].transform.position;
		odwaznik[id].transform.rotation = kranSocket[socketId].transform.rotation;
		odwaznik[id].GetComponent<Animation>().Play("idle");
	}
	public void OdwaznikOnPlace(int id, int socketId, int idRury){
		odwaznik[id].transform.parent = kran[socketId].transform;
		odwaznik[id].transform.position = kranSocket[socketId].transform.position;
		odwaznik[id].SetActive(true);
		odwaznikState[id] = socketId;

		kranState[socketId] = 7;
		kran[socketId].GetComponent<Animation>().Play("down");
		if(!scene.CanViolettDragg){
			CutsceneManager.Instance.StopCutscene(14);
		} else {
			CutsceneManager.Instance.QueueCutscene(15);
		}
		SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "14/zawiesz odwaznik");

		AdventureManager.Instance.SetVariable(2811 + id, socketId);
		AdventureManager.Instance.SetVariable(2818 + socketId, 7);
		// Updates kranState before CalculateWaterFlow, because the flow reads it.
		StartCoroutine("OpenKran", id);
		scene.CalculateWaterFlow(string.Empty, idRury);
	}
	public void OdwaznikTakeOff(int id, int socketId, int idRury){
		kranState[socketId] = 8;
		kran[socketId].GetComponent<Animation>().Play("up");

		AdventureManager.Instance.SetVariable(2818 + socketId, 8);
		scene.CalculateWaterFlow(string.Empty, idRury);
	}
	IEnumerator OpenKran(int id){
		// Waits the length of tap 0's "down" clip, whichever tap is used.
		yield return new WaitForSeconds(kran[0].GetComponent<Animation>()["down"].length);
		odwaznik[id].GetComponent<Animation>().Play("down");
	}

	public BudowaOdwaznik[] odwaznikScr;
	public bool IsMoving{
		get{ 
			for (int i = 0; i < 3; i++)
			{
				if(odwaznikScr[i].IsMoving){
					return false;
				}
			}
			return true;
		}
	}
	public Transform violettHead;
	public int[] odwaznikState = new int[3];
	public int[] kranState = new int[10];

	public void Odwaznik_0_OnPlace(string s, int socketId){
		Odwaznik_Start(0, socketId);
	}
	public void Odwaznik_1_OnPlace(string s, int socketId){
		Odwaznik_Start(1, socketId);
	}
	
	/// <summary>
	/// Places the weight 0.65 units along x from violettHead, at the socket's depth. After 1 s it
	/// calls Odwaznik_OnPath_ plus the id by name, so only ids 0 and 1 have a target method.
	/// </summary>
	private void Odwaznik_Start(int id, int socketId){
		odwaznik[id].SetActive(true);
		odwaznikScr[id].renderQeue.ChangeRenderQueue(600);
		Vector3 pos = violettHead.position;
		pos.x = pos.x + 0.65f;
		pos.y = pos.y;
		pos.z = kranSocket[socketId].position.z;
		odwaznik[id].transform.position = pos;
		odwaznik[id].transform.rotation = odwaznikScr[id].defaultPos.rotation;
		odwaznik[id].GetComponent<Animation>().Play("show");
		odwaznik[id].GetComponent<Animation>().Sample();
		odwaznikState[id] = socketId;

		Invoke("Odwaznik_OnPath_"+id.ToString(), 1.0f);
	}
	private void Odwaznik_OnPath_0(){
		odwaznik[0].GetComponent<BudowaOdwaznik>().SetOnPath(true);
	}
	private void Odwaznik_OnPath_1(){
		odwaznik[1].GetComponent<BudowaOdwaznik>().SetOnPath(true);
	}

	private void PlayIdle(int id){
		// Carries the overshoot into idle: a "down" time of 2.3 with length 2.0 starts idle at
		// 0.3.
		float curentTime = odwaznik[id].GetComponent<Animation>()["down"].time - odwaznik[id].GetComponent<Animation>()["down"].length;
		odwaznik[id].GetComponent<Animation>().Play("idle");
		odwaznik[id].GetComponent<Animation>()["idle"].time = curentTime;
	}
	private void PlayIdle_0(int i){
		PlayIdle(0);
	}
	private void PlayIdle_1(int i){
		PlayIdle(1);
	}
	private void PlayIdle_2(int i){
		PlayIdle(2);
	}
}
