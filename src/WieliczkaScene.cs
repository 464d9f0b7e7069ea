/*
 * Scene entry and callback hub for the chamber. OnBeforeEnter copies each bug's saved spawned and
 * visible flags from paired game variables, then initialises the organ and the bug controller. The
 * public (string, int) methods forward to those controllers. The parting-note pickup is handled by
 * a one-shot ItemPicked subscription.
 */
using UnityEngine;

public class WieliczkaScene : AdventureScene
{
  public WieliczkaOrgany organy;
  public WieliczkaRobaki robaki;
  public NPCController npcController;
  public GameObject kartkaBest;

  public override int OnBeforeEnter(bool play = true)
  {
    base.OnBeforeEnter(play);

    for (int i = 0; i < robaki.robak.Length; i++)
    {
      // Bug i uses variables 30062+2i and 30063+2i, so bug 1 reads 30064 and 30065. These flags
      // must be set before robaki.Initialize prunes its free slots.
      robaki.robak[i].IsSpawned = AdventureManager.Instance.GetVariable(30062 + i * 2) == 1;
      robaki.robak[i].IsVisible = AdventureManager.Instance.GetVariable(30063 + i * 2) == 1;
    }

    organy.Initialize();
    robaki.Initialize();

    return -1;
  }

//organy
  public void OrganyPlayMusic(string s = "", int p = 0)
  {
    organy.PlayMusic();
  }

  //kurek

  public void KurekOn(string s = "", int p = 0)
  {
    // The int argument is passed through as the tank index.
    organy.ClearUpTank(p);
  }

  public void KroplaClick(string s = "", int p = 0)
  {
    organy.FillUpTank(p);
  }

  //robaki
  public void ViolettScary(string s = "", int p = 0)
  {
    robaki.SpawnStartBugs();
  }

  public void Violett_Bug(string s = "", int p = 0)
  {
    robaki.OnBugAction();
  }

  //kartka pożegnalna
  public void WaitForTake(string s, int p)
  {
    npcController.ItemPicked += KartkaPicked;
  }

  private void KartkaPicked()
  {
    // Unsubscribes first, so each WaitForTake call hides the note only once.
    npcController.ItemPicked -= KartkaPicked;
    kartkaBest.SetActive(false);

    SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "12/violett-podnosi-kartke");
  }

}
