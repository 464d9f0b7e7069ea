/*
 * A clothespin item whose animation system steps through systemClips, one clip per pull.
 * LazienkaScene watches intClip, addint, scared and Item to spawn and drop matches. Pulling also
 * locks the camera on targetcamera until the scene's input handlers release it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LazienkaKlamerka : AdventureItem
{

    public bool scared;
    public LazienkaScene lazienka;
    public Transform targetcamera;

    public GameObject klamerka;
    public GameObject klamerkaSystem;
    public AnimationClip[] systemClips;
    public ButtonBase button;

    public Transform ItemTransform;
    public GameObject Item;

    public int intClip = 0;


    public Transform violett;
    public Transform placement;
    public float minRange = 121.5f;

    public int addint;
    public bool cameraLock;
    
    public override int OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider)
    {
        return base.OnSwipeSuccess(successVariable, broadcastCollider);
    }

    public void Pulling(string s, int i)
    {
        Pull();
        AdventureScene.Instance.adventureCamera.LookAt(targetcamera, 6.4f, 0.8f, false);
        lazienka.cameraLock = true;
        cameraLock = true;
    }

    private void Pull()
    {
        // Plays the current clip at triple speed, then advances the index and wraps it. With 9
        // clips, index 8 becomes 9, exceeds 8 and returns to 0.
        klamerkaSystem.GetComponent<Animation>().Play(systemClips[intClip].name);
        
        klamerkaSystem.GetComponent<Animation>()[systemClips[intClip].name].speed = 3;

        intClip++;

        if (intClip > systemClips.Length - 1)
        {
            intClip = 0;
        }
        // Re-arms the scene's one-shot drop for this clothespin.
        scared = false;
    }

    public override void Update()
    {
        base.Update();
        // Sets 16 inside minRange of placement and 17 outside, evaluated every frame.
        if ((violett.position - placement.position).magnitude < minRange)
        {
            State.value = 16;
        }
        else
        {
            State.value = 17;
        }
    }

    IEnumerator MoveFromSceneCourt()
    {
        // Chains clips until the index comes round to addint, which must lie within the clip range
        // for this to end.
        while (intClip != addint)
        {
            
            if (!klamerkaSystem.GetComponent<Animation>().isPlaying)
            {
                Pull();
            }

            yield return 0;
        }
    }

    public void MoveFromScene(string s, int i)
    {
        // Collider off so the item cannot be clicked mid-sequence.
        gameObject.GetComponent<Collider>().enabled = false;
        StartCoroutine("MoveFromSceneCourt");
    }
}
