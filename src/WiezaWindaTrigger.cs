/*
 * With a gamepad, starts the boarding cutscene when the player stands still inside the elevator's
 * trigger for 0.7 s while the navmesh agent is active. Moving less than 0.01 units since the
 * previous stay callback counts as still. Entering, leaving and the elevator stopping all restart
 * the count through ResetCheck.
 */
using UnityEngine;

public class WiezaWindaTrigger : MonoBehaviour
{
    public NPCController npcController;

    float stayTime;
    bool isStaying;
    Vector3 prevPosition;

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ResetCheck();
            prevPosition = npcController.transform.position;
        }
    }

    protected virtual void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ResetCheck();
        }
    }

    public void ResetCheck()
    {
        stayTime = 0;
        isStaying = false;
    }

    protected virtual void OnTriggerStay(Collider other)
    {
        if (!other.CompareTag("Player") || !npcController.Agent.enabled || !Platform.InputManagerScript.UseGamePad)
            return;

        if ((prevPosition - npcController.transform.position).magnitude < 0.01f)
        {
            // The first still callback clears the timer, so only an unbroken still stretch counts.
            if (!isStaying)
            {
                ResetCheck();
            }
            isStaying = true;
        }
        else
        {
            isStaying = false;
        }
        if (isStaying)
        {
            stayTime += Time.deltaTime;
            if (stayTime >= 0.7f)
            {
                PlayViolettEnter();
            }
        }
        prevPosition = npcController.transform.position;
    }

    void PlayViolettEnter()
    {
        ResetCheck();
        if(AdventureScene.Instance.CanPlayCutscene)
         CutsceneManager.Instance.PlayCutsceneChecked(17, true);
    }

}
