/*
 * Moves the szczotka transform into the heroine's hand or back into the tap slot and eases it into
 * place.
 */
using UnityEngine;
using System.Collections;

public class LazienkaKurek : AdventureItem 
{

    public Transform szczotka;
    public Transform ViolettHand;
    public Transform KurekSlot;
    
    public void ChangeParent(string parent, int dumyI)
    {
        // 1 attaches it to the hand and 0 to the slot. Other values keep the parent but still
        // start the easing.
        if (dumyI == 1)
        {
            szczotka.parent = ViolettHand;
        }
            
        if (dumyI == 0)
        {

            szczotka.parent = KurekSlot;

        }

        StartCoroutine("Mover");
       
            
    }

    IEnumerator Mover()
    {
        // Covers 10 % of the remaining gap each frame regardless of frame time. From 1 unit away,
        // 44 frames bring it within 0.01.
        while (Vector3.Distance(szczotka.localPosition, Vector3.zero) > 0.01f)
        {
            szczotka.localPosition = Vector3.Lerp(szczotka.localPosition, Vector3.zero,0.1f);
            szczotka.localRotation = Quaternion.Lerp(szczotka.localRotation, Quaternion.identity, 0.1f);
            yield return 0;
        }
        yield return 0;
    }
}
