/*
 * A trigger collider under a ViolettNavmeshPath. When a character's collider enters it, the
 * character's NPCController is told through OnNavmeshTrigger: with stopNpc the character brakes and
 * the walk ends there, without it the walk is reported finished while the character walks on. The
 * path switches the collider on only while it is being walked.
 */
using UnityEngine;

public class ViolettNavmeshTrigger : MonoBehaviour
{
    public bool stopNpc;

    void OnTriggerEnter(Collider other)
    {
        NPCController npcController = other.GetComponentInParent<NPCController>();
        if (npcController != null)
        {
            npcController.OnNavmeshTrigger(this, stopNpc);
        }
    }
}
