/*
 * Keeps the chamber's trapdoors and bugs in step with saved game variables. Initialize reads one
 * variable per trapdoor, poses each trapdoor, enables the matching walk surfaces and NavMesh
 * areas, hands each bug its index, and removes occupied slots from freeSlots. When the heroine
 * clicks a bug, OnBugClick remembers it and starts a cutscene. The ViolettCutscene coroutine then
 * turns her toward the bug, plays a strike and lets the bug act. freeSlots is shared with the bugs
 * through GetFreeSlotBug.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WieliczkaRobaki : MonoBehaviour
{
  public WieliczkaScene wieliczka;
  public AdventureItem[] klapa;
  public WieliczkaBug[] robak;
  public List<WieliczkaBug> freeSlots;
  public WieliczkaBug[] spawnSlots;
  public WieliczkaBug[] areaSlots;
  public GameObject robalTrigger;
  public NPCController violett;
  public NPCHeadController violettHead;
  public AdventureItem crystal;

  private WieliczkaBug currBug;

  /// <summary>
  /// Call only after each bug's IsSpawned and IsVisible flags are set, because the slot pruning
  /// below reads them.
  /// </summary>
  public void Initialize()
  {
    //klapy
    for (int i = 0; i < klapa.Length; i++)
    {
      int klapaState = AdventureManager.Instance.GetVariable(2631 + i);
      SetKlapaState(i, klapaState);
    }

    SetCurrentSurface();

    //robaki
    for (int i = 0; i < robak.Length; i++)
    {
      robak[i].Initialize(this, i);
    }

    //wolne sloty
    for (int i = freeSlots.Count - 1; i >= 0; i--)
    {
      if (freeSlots[i].IsVisible || freeSlots[i].IsSpawned)
      {
        freeSlots.RemoveAt(i);
      }
    }

    // At 11 the start trigger is turned off and a bug is spawned straight away rather than waiting
    // for the trigger.
    if (AdventureManager.Instance.GetVariable(2638) == 11)
    {
      robalTrigger.SetActive(false);
      SpawnNewBug();
    }
    else
      robalTrigger.SetActive(true);
  }

  /// <summary>
  /// Poses a trapdoor without playing it by sampling clip "Klapa1" at one instant. State 10 (the
  /// value DropKlapa stores) samples the end at 1.0 and turns the collider off; any other state
  /// samples the start with the collider on.
  /// </summary>
  private void SetKlapaState(int id, int state)
  {
    float animTimer = 0.0f;

    //klapa
    if (state == 10)
    {
      animTimer = 1.0f;
      klapa[id].SetColliderEnabled(false, true);
    }
    else
    {
      animTimer = 0.0f;
      klapa[id].SetColliderEnabled(true, true);
    }

    klapa[id].GetComponent<Animation>()["Klapa1"].clip.SampleAnimation(klapa[id].gameObject, animTimer);
  }

  /// <summary>
  /// Surfaces unlock in order. Surface 0 is always on; trapdoor i adds surface i+1 and area
  /// "Layer{i+1}", and the first trapdoor at 11 stops the chain. Example: values 10, 10, 11 enable
  /// surfaces 0–2 and Layer1–Layer2 only.
  /// </summary>
  private void SetCurrentSurface()
  {
    wieliczka.EnableSurface(0);
    for (int i = 0; i < 4; i++)
    {
      int klapaState = AdventureManager.Instance.GetVariable(2631 + i);
      if (klapaState == 11)
        break;

      int layer = UnityEngine.AI.NavMesh.GetAreaFromName(string.Format("Layer{0}", i + 1));

      wieliczka.EnableSurface(i + 1);
      violett.EnableLayer(layer);
    }

    // 2641 reaches 3 when the male snake's courtship ends in WieliczkaWaz, which unlocks surface
    // 5.
    if (AdventureManager.Instance.GetVariable(2641) == 3)
    {
      wieliczka.EnableSurface(5);
      violett.EnableLayer(UnityEngine.AI.NavMesh.GetAreaFromName("Layer5"));
    }
  }

  public void DropKlapa(int id)
  {
    klapa[id].GetComponent<Animation>().Play("Klapa1");
    klapa[id].SetColliderEnabled(false, true);

    SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "13/klapa-opuszcz");

    // The variable is stored before SetCurrentSurface runs, because that method reads it back to
    // rebuild the surfaces.
    AdventureManager.Instance.SetVariable(2631 + id, 10);

    SetCurrentSurface();
  }

  public void DropCrystal()
  {
    violett.RotateTo(crystal.gameObject, true);
    crystal.GetComponent<Animation>().Play("klejnot_drop");
    AdventureManager.Instance.SetVariable(2639, 5);
  }

  public void OnBugClick(WieliczkaBug bug)
  {
    // OnBugAction, reached through WieliczkaScene.Violett_Bug, works on the bug remembered here.
    currBug = bug;
    CutsceneManager.Instance.PlayCutsceneChecked(25 + bug.walkPath, true);
  }

  public void OnBugAction()
  {
    StartCoroutine("ViolettCutscene");
  }

  IEnumerator ViolettCutscene()
  {
    // The short waits let the turn, the head tracking and the strike animation start one after
    // another.
    violett.RotateTo(currBug.bCollider.gameObject, true);
    yield return new WaitForSeconds(0.1f);

    violettHead.SetTarget(currBug.bCollider.gameObject.transform, false);
    yield return new WaitForSeconds(0.1f);

    violett.PlayAnimation(69);
    yield return new WaitForSeconds(0.5f);

    int actionType = currBug.DoAction();

    // Two bugs down the bottonBug chain is the one that drops the crystal, so her gaze moves to
    // the crystal instead of waiting out the action.
    if (currBug.bottonBug != null && currBug.bottonBug.bottonBug != null
      && currBug.bottonBug.bottonBug.action == WieliczkaBugAction.DropCrystal)
    {
      yield return new WaitForSeconds(0.4f);
      violettHead.SetTarget(null, false);
      yield return new WaitForSeconds(1.0f);

      violett.RotateTo(crystal.gameObject, true);
      violettHead.SetTarget(crystal.transform, false);
      yield return new WaitForSeconds(1.0f);
    }
    else
    {
      switch (actionType)
      {
        case 0:
        case 1:
          yield return new WaitForSeconds(1.0f);
          break;
        case 2:
        case 3:
          yield return new WaitForSeconds(1.0f);
          break;
        case 4:
          yield return new WaitForSeconds(3.8f);
          break;
        case 5:
          yield return new WaitForSeconds(1.0f);
          break;
      }
    }

    violettHead.SetTarget(null, false);
    yield return new WaitForSeconds(0.1f);

    // Variable 30344 is set to 0 only after the whole sequence, including the head reset, has
    // finished.
    AdventureManager.Instance.SetVariable(30344, 0);

  }

  public WieliczkaBug GetFreeSlotBug()
  {
    if (freeSlots.Count > 0)
    {
      // Picks a random free slot and removes it, so one slot is never handed out twice. Returns
      // null when none are left.
      int slotID = UnityEngine.Random.Range(0, freeSlots.Count);
      WieliczkaBug slot = freeSlots[slotID];
      freeSlots.RemoveAt(slotID);

      return slot;
    }

    return null;
  }

  public void SpawnNewBug()
  {
    // Returns early when no free slots remain and at least one spawn slot is hidden.
    if (freeSlots.Count == 0)
      if (!spawnSlots[0].IsVisible || !spawnSlots[1].IsVisible)
        return;

    // Tries a random spawn slot first and falls back to the other one. If both are already
    // visible, nothing is shown.
    int slotID = UnityEngine.Random.Range(0, 2);
    if (!spawnSlots[slotID].IsVisible)
    {
      spawnSlots[slotID].Show();
    }
    else if (slotID == 0)
    {
      if (!spawnSlots[1].IsVisible)
        spawnSlots[1].Show();
    }
    else
    {
      if (!spawnSlots[0].IsVisible)
        spawnSlots[0].Show();
    }
  }

  public void SpawnStartBugs()
  {
    StartCoroutine("SpawnStartBugsDelay");
  }

  IEnumerator SpawnStartBugsDelay()
  {
    // The second area bug appears 0.4 s after the first, so they do not attack together.
    areaSlots[0].ShowAndAttack();
    yield return new WaitForSeconds(0.4f);
    areaSlots[1].ShowAndAttack();
  }
}
