/*
 * Runs the bathroom's clothespin contraption and camera handling. Each frame, Update gives kot and
 * mysz a new match when their clip index is back at addint. It drops the held match into the water
 * when the clip indices and the dog idle clip's time line up. Dropped matches go into zapalki,
 * which the beaver chases. Item clicks, item drops and surface taps decide whether the camera,
 * locked on a clothespin by LazienkaKlamerka.Pulling, returns to the hero.
 */
using System.Collections.Generic;
using UnityEngine;

public class LazienkaScene : AdventureScene
{
    public GameObject zapalkaPrefab;
    public List<GameObject> zapalki;
    public GameObject piesSystem;

    public LazienkaKlamerka kot;

    public LazienkaKlamerka mysz;

    public Transform scene;
    public GameObject water;
    public bool cameraLock;

    public LazienkaKlamerka kotItem;
    public LazienkaKlamerka myszItem;

    public override void Start()
    {
        base.Start();

        // Fresh list on each start; the beaver reads from it and removes from it.
        zapalki = new List<GameObject>();

        // Queues cutscene 40 when inventory item 1012 is missing.
        IfPrzendzaVanished();

        ItemClicked += ItemInput;
        ItemUsed += ItemDrop;
        Invoke("itemsy", 0.1f);
        
    }

    void itemsy()
    {
        gameUI.InstantProceed();
    }

    void IfPrzendzaVanished()
    {
        AdventureManager.InventoryItemData itemData;
        if (!AdventureManager.Instance.inventoryItems.TryGetValue(1012, out itemData))
        {
            CutsceneManager.Instance.QueueCutscene(40);
        }
    }

    public override void Update()
    {
        base.Update();

        ////////// KLAMERKI ///////////

        if (kot.intClip == kot.addint && !kot.klamerkaSystem.GetComponent<Animation>().isPlaying && kot.Item == null)
        {
            // When the cat is back at addint, idle and empty-handed, a match spawns under
            // ItemTransform with an identity local transform and unit scale.
            kot.klamerka.GetComponent<Animation>().Play("Klamerka_kot_idle");
            GameObject zapalka = Instantiate(zapalkaPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            zapalka.transform.parent = kot.ItemTransform;
            kot.Item = zapalka;
            zapalka.transform.localPosition = Vector3.zero;
            zapalka.transform.localRotation = Quaternion.identity;
            zapalka.transform.localScale = new Vector3(1, 1, 1);
        }

        // The dog idle clip time is wrapped here so the windows below repeat on each loop.
        if (piesSystem.GetComponent<Animation>()["Sznurek_pies_idle"].time > piesSystem.GetComponent<Animation>()["Sznurek_pies_idle"].length)
        {
            piesSystem.GetComponent<Animation>()["Sznurek_pies_idle"].time = 0;
        }

        if ((kot.intClip == 5 || kot.intClip == 7) && !kot.klamerkaSystem.GetComponent<Animation>().isPlaying &&
            (
            (piesSystem.GetComponent<Animation>()["Sznurek_pies_idle"].time > 10.9f && piesSystem.GetComponent<Animation>()["Sznurek_pies_idle"].time < 12.1f) 
            || (piesSystem.GetComponent<Animation>()["Sznurek_pies_idle"].time > 16.7f && piesSystem.GetComponent<Animation>()["Sznurek_pies_idle"].time < 18.2f)
            || (piesSystem.GetComponent<Animation>()["Sznurek_pies_idle"].time > 28.4f && piesSystem.GetComponent<Animation>()["Sznurek_pies_idle"].time < 30)
            || (piesSystem.GetComponent<Animation>()["Sznurek_pies_idle"].time > 0.4f && piesSystem.GetComponent<Animation>()["Sznurek_pies_idle"].time < 1.6f)
            )
            )
        {
            // The drop condition stays true for a whole time window, so the tail clip is requested
            // every frame. The sound starts only when the clip is not already playing, and the
            // match leaves once because Item is then cleared.
            if (!kot.klamerka.GetComponent<Animation>().isPlaying)
            {
                kot.GetComponent<SoundPlayer>().Play();
            }
            kot.klamerka.GetComponent<Animation>().Play("Klamerka_kot_prostuje_ogon");
            if (kot.Item != null)
            {
                // Reparented to scene so it no longer follows the clothespin, then given
                // LazienkaWaterScript with the match and water, its collider enabled and listed
                // for the beaver.
                kot.Item.transform.parent = scene;

                LazienkaWaterScript prze = kot.Item.AddComponent<LazienkaWaterScript>();

                kot.Item.GetComponent<Collider>().enabled = true;
                prze.cialo = kot.Item;
                prze.woda = water;
                zapalki.Add(kot.Item);
                kot.Item = null;
            }
        }

        if (mysz.intClip == mysz.addint && !mysz.klamerkaSystem.GetComponent<Animation>().isPlaying && mysz.Item == null)
        {
            mysz.klamerka.GetComponent<Animation>().Play("Klamerka_mysz_idle");
            GameObject zapalka = Instantiate(zapalkaPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            zapalka.transform.parent = mysz.ItemTransform;
            mysz.Item = zapalka;
            zapalka.transform.localPosition = Vector3.zero;
            zapalka.transform.localRotation = Quaternion.identity;
            zapalka.transform.localScale = new Vector3(1, 1, 1);
        }

        // The mouse drops when its index is 1 or 5 and the cat's is 4 or 8, with both systems
        // idle. scared makes this fire once until the mouse's next Pull clears it.
        if (!mysz.scared && (mysz.intClip == 1 || mysz.intClip == 5)
            && (kot.intClip == 4 || kot.intClip == 8) &&
            (!kot.klamerkaSystem.GetComponent<Animation>().isPlaying && !mysz.klamerkaSystem.GetComponent<Animation>().isPlaying)
            )
        {
            mysz.klamerka.GetComponent<Animation>().Play("Klamerka_mysz_prostuje_ogon");
            mysz.GetComponent<SoundPlayer>().Play();
            if (mysz.Item != null)
            {
                mysz.Item.transform.parent = scene;
                LazienkaWaterScript prze = mysz.Item.AddComponent<LazienkaWaterScript>();

                mysz.Item.GetComponent<Collider>().enabled = true;
                prze.cialo = mysz.Item;
                prze.woda = water;
                zapalki.Add(mysz.Item);
                mysz.Item = null;
            }
            mysz.scared = true;
        }
    }

    public void ItemInput(BaseAdventureItem item)
    {
        // The default is to refocus on the hero. A click on a clothespin just pulled keeps the
        // camera on it for that one click.
        bool set = true;

        if(item == kotItem)
        {
            set = !kotItem.cameraLock;
        }

        if(item == myszItem)
        {
            set = !myszItem.cameraLock;
        }

        // Both locks are cleared on every click. After Pulling on the cat, the first click on it
        // keeps the view and the next one returns it to the hero.
        kotItem.cameraLock = false;
        myszItem.cameraLock = false;

        if (set)
        {
            AdventureScene.Instance.adventureCamera.LookAt(AdventureScene.Instance.CurrentHero.transform, 6.4f, 0.6f, false);
            cameraLock = false;
        }
    }

    public void ItemDrop(BroadcastCollider item)
    {
        // Using an item always releases both locks and returns the camera to the hero.
        kotItem.cameraLock = false;
        myszItem.cameraLock = false;
        AdventureScene.Instance.adventureCamera.LookAt(AdventureScene.Instance.CurrentHero.transform, 6.4f, 0.6f, false);
        cameraLock = false;
    }



    protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (inputPhase == InputPhase.InputEnded)
        {
            // While the camera is locked, the first tap only makes it follow the hero again and is
            // not passed on; later taps reach the base handler. Only the release is handled, the
            // phase on which the base handler walks.
            if (cameraLock)
            {
                AdventureScene.Instance.adventureCamera.followTarget = AdventureScene.Instance.CurrentHero.transform;
                cameraLock = false;
            }
            else
            {
                base.OnSurfaceInput(inputPhase, broadcastCollider);
            }
        }
    }

    protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (inputPhase == InputPhase.InputEnded)
        {
            // Taps under the surface follow the same rule.
            if (cameraLock)
            {
                AdventureScene.Instance.adventureCamera.followTarget = AdventureScene.Instance.CurrentHero.transform;
                cameraLock = false;
            }
            else
            {
                base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
            }
        }
    }
}
