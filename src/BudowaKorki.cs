/*
 * Holds the state the two plugs share: the sockets, the socket each plug sits in (korekState,
 * saved in consecutive adventure variables starting at 2809) and the hole id of each socket used
 * to recompute water flow.
 */
using UnityEngine;

public class BudowaKorki : AdventureItem
{
	public BudowaScene scene;
	public GameObject[] korek;
	public Transform[] korekSocket;
	public int[] korekState = new int[2];
	public int[] dziuraId;
	public BudowaKorek[] korekScr;

	public void Init()
	{
		for(int i = 0; i < korekState.Length; i++){
			korekState[i] = AdventureManager.Instance.GetVariable(2809 + i);
			InitKorek(i, korekState[i]);
		}
	}

	void InitKorek(int id, int state)
	{
		// The saved value indexes korekSocket directly, so it must be a valid socket index.
		korek[id].transform.position = korekSocket[state].position;
		korek[id].transform.rotation = korekSocket[state].rotation;
		korek[id].transform.localScale = korekSocket[state].localScale;
	}

	public bool IsMoving
	{
		get
		{
			// Returns true only when neither plug reports IsMoving.
			for(int i = 0; i < 2; i++){
				if(korekScr[i].IsMoving == true)
				{
					return false;
				}
			}
			return true;
		}
	}

	public void KorekOnPlace(int id, int targetId, int idDziury)
	{
		korekState[id] = targetId;
		AdventureManager.Instance.SetVariable(2809 + id, targetId);
		if(scene.CanViolettDragg == false)
		{
			CutsceneManager.Instance.StopCutscene(14);
		}else{
			CutsceneManager.Instance.QueueCutscene(15);
		}
		SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "14/korek");
		scene.CalculateWaterFlow(string.Empty, idDziury);
	}
}
