/*
 * Animates water through three channel stages in order after a switch change, then destroys its
 * own GameObject. Show and Hide each copy the per-stage target indices (waterPoz) and currently
 * shown indices (activeWater) from the shared BudowaScene, remember the changed switch position,
 * and start one coroutine. WaterShow walks stages 0 to 2, waits a delay that grows with distance
 * from the changed position, waits for that water object's running animation to end, then plays
 * "water_fall" and reports the stage through ActivateWater. WaterHide plays "water_hide" on stages
 * whose shown index no longer matches the scene. Both coroutines end in CheckFinish, so the object
 * survives until both flags are clear.
 */
using UnityEngine;
using System.Collections;

public class BudowaWaterCoroutine : MonoBehaviour {

    public BudowaScene budowa;
    public GameObject[] waterRynna;
    public GameObject[] water; //Z0, Z1.1, Z1.2, Z2.1, Z2.2
    /// <summary>
    /// Switch position passed to Show or Hide; stage delays are measured from it, and a stage whose
    /// index equals it starts with no delay.
    /// </summary>
    private int changePoz;
    public GameObject waterWyplyw;
    private bool wyplywActive;
    private bool isShowing;
    private bool isHiding;
    /// <summary>
    /// Snapshots of budowa's arrays taken when Show or Hide is called; -1 marks a stage with no
    /// water.
    /// </summary>
    private int[] waterPoz = new int[3];
    private int[] activeWater = new int[3];

    public void Show(int position)
    {
        // Copying first lets WaterShow later compare its snapshot with budowa.waterPoz and skip
        // targets that changed while it was waiting.
        for (int j=0; j<waterPoz.Length; j++)
        {
            waterPoz[j] = budowa.waterPoz[j];
            activeWater[j] = budowa.activeWater[j];
        }
        wyplywActive = budowa.wyplywActive;
        changePoz = position;

        StartCoroutine("WaterShow");
    }

    /// <summary>
    /// Show and Hide may both run on one instance, so the object is destroyed only after neither
    /// coroutine is active.
    /// </summary>
    void CheckFinish()
    {
        if (!isHiding && !isShowing)
        {
            Destroy(gameObject);
        }
    }

    IEnumerator WaterShow()
    {
        isShowing = true;

        for (int i = 0; i < 3; i++)
        {
            
            if (waterPoz[i] != -1)
            {
                
                // WAIT
                int length = 2;

                if (i == 0)
                {
                    if (changePoz < waterPoz[0])
                    {
                        length = (waterPoz[0] - changePoz);
                    }
                    else
                    {
                        // Zero here is raised to 1 below unless this stage sits exactly at the
                        // changed position.
                        length = 0;
                    }
                }

                if(i == 1)
                {
                    // Stage 1 delay is stage 0's index minus (12 - stage 1 index); with 5 and 8,
                    // endPoz is 4 and the wait is 0.25 s.
                    int startPoz = waterPoz[0];
                    int endPoz = 12 - (waterPoz[1]);
                    length = startPoz - endPoz;
                }

                if (i == 2)
                {
                    int startPoz = waterPoz[1];
                    // Stage 2 delay follows the same pattern; with stage 1 at 12 and stage 2 at
                    // 13, endPoz is 9 and length 3.
                    int endPoz = 11 - (waterPoz[2]-11);
                    length = startPoz - endPoz;
                }

                if (length == 0)
                {
                    length = 1;
                }
                if (waterPoz[i] == changePoz)
                {
                    length = 0;
                }
                yield return new WaitForSeconds(0.25f*length);

                // Wait until water stop running
                while (water[waterPoz[i]].GetComponent<Animation>().isPlaying)
                {
                    yield return null;
                }

                // The scene's target moved during the wait, so this snapshot is stale and the
                // stage is skipped.
                if (budowa.waterPoz[i] != waterPoz[i])
                {
                    
                    continue;
                }
                 
                // Already shown, so it is not replayed.
                if (waterPoz[i] == budowa.activeWater[i])
                {
                    continue;
                }

                // PLAY ANIM
                budowa.ActivateWater(i, waterPoz[i]);

                
                water[waterPoz[i]].SetActive(true);
                water[waterPoz[i]].GetComponent<Animation>().Play("water_fall");
                // Sample applies the first frame at once so no frame shows the old pose.
                water[waterPoz[i]].GetComponent<Animation>().Sample();

                // Stage 1 receiving water hides the waterWyplyw stream if the snapshot said it was
                // visible.
                if (i == 1 && wyplywActive)
                {
                    waterWyplyw.GetComponent<Animation>().Play("water_hide");
                    waterWyplyw.GetComponent<Animation>().Sample();
                    budowa.wyplywActive = false;
                }

                yield return new WaitForSeconds(0.25f);
                // Index 15 on stage 2 also fills a waterRynna object; variable 2816 equal to 21
                // picks the first one at triple speed and starts SetKolowrotek(true) on the scene.
                if (i == 2 && waterPoz[2] == 15)
                {

                    if (AdventureManager.Instance.GetVariable(2816) == 21)
                    {
                        waterRynna[0].SetActive(true);
                        waterRynna[0].GetComponent<Animation>().Play("water_fall");
                        waterRynna[0].GetComponent<Animation>()["water_fall"].speed = 3;
                        waterRynna[0].GetComponent<Animation>().Sample();
                        budowa.StartCoroutine("SetKolowrotek",true);
                    }
                    else
                    {
                        waterRynna[1].SetActive(true);
                        waterRynna[1].GetComponent<Animation>().Play("water_fall");
                        waterRynna[1].GetComponent<Animation>()["water_fall"].speed = 1;
                        waterRynna[1].GetComponent<Animation>().Sample();
                    }
                }
            }
            else
            {
                // WYPLYW HANDLE
                if (i == 2 && waterPoz[1] == -1)
                {
                     // With stage 1 empty, waterWyplyw appears only when stage 0 is at 1, 3 or 5.
                     if( waterPoz[0] == 1 || waterPoz[0] == 3 || waterPoz[0] == 5)
                    {
                        if(!wyplywActive)
                        {
                            yield return new WaitForSeconds(0.25f);
                            waterWyplyw.SetActive(true);
                            waterWyplyw.GetComponent<Animation>().Play("water_fall");
                            waterWyplyw.GetComponent<Animation>().Sample();
                            budowa.wyplywActive = true;
                        }
                    }
                    
                }

                // With stage 1 empty and stage 0 elsewhere, a visible waterWyplyw is hidden.
                if (waterPoz[1] == -1 && waterPoz[0] != 1 && waterPoz[0] != 3 && waterPoz[0] != 5 )
                {
                      if(wyplywActive)
                    {
                       waterWyplyw.GetComponent<Animation>().Play("water_hide");
                       waterWyplyw.GetComponent<Animation>().Sample();
                        budowa.wyplywActive = false;
                    }
                }

                // The empty stage is still reported so the scene records -1 for it.
                budowa.ActivateWater(i, waterPoz[i]);
            }
        }

        isShowing = false;
        CheckFinish();
    }

    public void Hide(int position)
    {
        for (int j = 0; j < waterPoz.Length; j++)
        {
            waterPoz[j] = budowa.waterPoz[j];
            activeWater[j] = budowa.activeWater[j];
        }
        changePoz = position;

        StartCoroutine("WaterHide");
    }

    IEnumerator WaterHide()
    {
        isHiding = true;
        for(int i = 0; i< 3; i++)
        {
            // Only stages that had water and whose scene target now differs are hidden.
            if (activeWater[i] != -1 && budowa.waterPoz[i] != activeWater[i])
            {
                int length = 2;
                
                if (i == 0)
                {
                    if (changePoz < activeWater[0])
                    {
                        length = (activeWater[0] - changePoz);
                    }
                    else
                    {
                        // Unlike WaterShow, when the change is at or past this index the delay is
                        // the index itself; index 4 waits 1 s.
                        length = activeWater[0];
                    }
                }

                if (i == 1)
                {
                    int startPoz = activeWater[0];
                    int endPoz = 12 - (activeWater[1]);
                    length = startPoz - endPoz;
                }

                if (i == 2)
                {
                    int startPoz = activeWater[1];
                    int endPoz = 11 - (activeWater[2] - 11);
                    length = startPoz - endPoz;
                }

                if (length == 0)
                {
                    length = 1;
                }

                if (changePoz == activeWater[i])
                {
                    length = 0;
                }
                yield return new WaitForSeconds(0.25f * length);
                while (water[activeWater[i]].GetComponent<Animation>().isPlaying)
                {
                    yield return null;
                }

                if (activeWater[i] == budowa.waterPoz[i])
                {
                    isHiding = false;
                    CheckFinish();
                    yield break;
                }

                water[activeWater[i]].GetComponent<Animation>().Play("water_hide");
                water[activeWater[i]].GetComponent<Animation>().Sample();
                // Mirrors the show branch for index 15: 0.2 s later the matching waterRynna hides,
                // and variable 2816 equal to 21 also calls SetKolowrotek(false).
                if (i == 2 && activeWater[2] == 15)
                {
                    yield return new WaitForSeconds(0.2f);
                    if (AdventureManager.Instance.GetVariable(2816) == 21)
                    {
                        waterRynna[0].GetComponent<Animation>().Play("water_hide");
                        waterRynna[0].GetComponent<Animation>()["water_hide"].speed = 3;
                        waterRynna[0].GetComponent<Animation>().Sample();
                        budowa.StartCoroutine("SetKolowrotek",false);
                    }
                    else
                    {
                        waterRynna[1].GetComponent<Animation>().Play("water_hide");
                        waterRynna[1].GetComponent<Animation>()["water_hide"].speed = 1;
                        waterRynna[1].GetComponent<Animation>().Sample();
                    }
                    
                }
            }
        }
        isHiding = false;
        CheckFinish();
    }
}
