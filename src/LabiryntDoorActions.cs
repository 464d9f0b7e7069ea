/*
 * Toggles maze scene parts named in two pairs of string lists, instant and delayed, each pair
 * applied by its own method. Each method runs hides before shows, so a name in both lists of a
 * pair ends shown. Each name becomes a scene path looked up with GameObject.Find, and entries
 * whose object is not found are skipped. Power balls and Kartka switch through their AdventureItem
 * only while it is interactable, the Object125_collider entry gates a BoxCollider on game variable
 * 635, and every other name only has its Renderer toggled.
 */
using System;
using System.Linq;
using UnityEngine;

public class LabiryntDoorActions
{
    public string name;
    /// <summary>
    /// Lists default to empty arrays, so an unset list does nothing; a list set to null would make
    /// its loop throw.
    /// </summary>
    public string[] showInstantLayers = new string[0];
    public string[] hideInstantLayers = new string[0];

    /// <summary>
    /// Applied only by DoDelayedActions; the instant lists are applied only by DoInstantActions.
    /// </summary>
    public string[] showDelayedLayers = new string[0];
    public string[] hideDelayedLayers = new string[0];

    public LabiryntDoorActions(string name)
    {
        this.name = name;
    }

    /// <summary>
    /// The item is disabled before its visual is hidden. A visual without a Renderer leaves only
    /// the item changed. For power balls the visual is a child and the item is its parent.
    /// </summary>
    private void HideAndDisableAdventureItem(AdventureItem item, GameObject visual)
    {
        item.SetObjectEnabled(false);
        if (visual.GetComponent<Renderer>())
        {
            visual.GetComponent<Renderer>().enabled = false;
        }
    }

    /// <summary>
    /// Reverse order of the hide helper: the visual is made visible first, then the item is
    /// enabled.
    /// </summary>
    private void ShowAndEnableAdventureItem(AdventureItem item, GameObject visual)
    {
        if (visual.GetComponent<Renderer>())
        {
            visual.GetComponent<Renderer>().enabled = true;
        }
        item.SetObjectEnabled(true);
    }

    public void DoInstantActions()
    {
        foreach (string s in hideInstantLayers)
        {
            string path;
            bool isPowerball = false;
            bool isNote = false;
            bool isSkrytka3 = false;

            // Power-ball entries are already full scene paths and are used unchanged. "Kartka" is
            // looked up at the scene root, and every other name, Object125_collider included,
            // under /Labirynt_Calosc/, so "X" becomes "/Labirynt_Calosc/X".
            if (s.Contains("/POWER_BALLS/"))
            {
                isPowerball = true;
                path = s;
            }
            else if (s == "Kartka")
            {
                isNote = true;
                path = "/" + s;
            }
            else if (s == "Object125_collider")
            {
                isSkrytka3 = true;
                path = "/Labirynt_Calosc/" + s;
            }
            else
            {
                path = "/Labirynt_Calosc/" + s;
            }

            // GameObject.Find returns only active objects, so an inactive or absent object is
            // skipped rather than raising an error.
            GameObject go = GameObject.Find(path);
            if (go == null) continue;

            if (isPowerball)
            {
                // The matched object is the ball's visual, and the AdventureItem sits on its
                // parent; a parent without one would make the state check throw.
                GameObject target = go.transform.parent.gameObject;
                AdventureItem item = target.GetComponent<AdventureItem>();
                // Only interactable items are switched; items in any other state keep their
                // current visibility.
                if (item.State.value == AdventureItemState.ON)
                {
                    HideAndDisableAdventureItem(item, go);
                }
            }
            else if (isNote)
            {
                AdventureItem item = go.GetComponent<AdventureItem>();
                if (item.State.value == AdventureItemState.ON)
                {
                    HideAndDisableAdventureItem(item, go);
                }
            }
            else if (isSkrytka3)
            {
                // Hiding always turns the Object125_collider BoxCollider off, whatever variable
                // 635 holds.
                TryDisableSkrytka3Collider(go);
            }
            else
            {
                // Plain layers only toggle their Renderer; objects without one are left alone.
                Renderer renderer = go.GetComponent<Renderer>();
                if (renderer)
                {
                    renderer.enabled = false;
                }
            }
        }

        // Shows run after hides, so a name in both instant lists ends visible.
        foreach (string s in showInstantLayers)
        {
            string path;
            bool isPowerball = false;
            bool isNote = false;
            bool isSkrytka3 = false;
            if (s.Contains("/POWER_BALLS/"))
            {
                isPowerball = true;
                path = s;
            }
            else if (s == "Kartka")
            {
                isNote = true;
                path = "/" + s;
            }
            else if (s == "Object125_collider")
            {
                isSkrytka3 = true;
                path = "/Labirynt_Calosc/" + s;
            }
            else
            {
                path = "/Labirynt_Calosc/" + s;
            }

            GameObject go = GameObject.Find(path);
            if (go == null) continue;

            if (isPowerball)
            {
                GameObject target = go.transform.parent.gameObject;
                AdventureItem item = target.GetComponent<AdventureItem>();
                if (item.State.value == AdventureItemState.ON)
                {
                    ShowAndEnableAdventureItem(item, go);
                }
            }
            else if (isNote)
            {
                AdventureItem item = go.GetComponent<AdventureItem>();
                if (item.State.value == AdventureItemState.ON)
                {
                    ShowAndEnableAdventureItem(item, go);
                }
            }
            else if (isSkrytka3)
            {
                // Showing does not simply enable the collider; TryEnableSkrytka3Collider decides
                // from variable 635.
                TryEnableSkrytka3Collider(go);
            }
            else
            {
                Renderer renderer = go.GetComponent<Renderer>();
                if (renderer)
                {
                    renderer.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Enables the BoxCollider only when variable 635 is 8 and disables it for any other value, so
    /// a show entry can also turn it off. The object must carry a BoxCollider.
    /// </summary>
    void TryEnableSkrytka3Collider(GameObject Go)
    {
        int n = AdventureManager.Instance.GetVariable(635);

        if(n == 8)
        {
            Go.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            Go.GetComponent<BoxCollider>().enabled = false;
        }

    }

    /// <summary>
    /// Unconditional off, used by both hide passes.
    /// </summary>
    void TryDisableSkrytka3Collider(GameObject Go)
    {
        Go.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Applies the delayed lists with the same path rules and per-kind handling as
    /// DoInstantActions. The two methods share no state, so either can run alone or in any order.
    /// </summary>
    public void DoDelayedActions()
    {
        foreach (string s in hideDelayedLayers)
        {
            string path;
            bool isPowerball = false;
            bool isNote = false;
            bool isSkrytka3 = false;

            if (s.Contains("/POWER_BALLS/"))
            {
                isPowerball = true;
                path = s;
            }
            else if (s == "Kartka")
            {
                isNote = true;
                path = "/" + s;
            }
            else if (s == "Object125_collider")
            {
                isSkrytka3 = true;
                path = "/Labirynt_Calosc/" + s;
            }
            else
            {
                path = "/Labirynt_Calosc/" + s;
            }

            GameObject go = GameObject.Find(path);
            if (go == null) continue;

            // As in the instant pass, a power ball moves only while its parent item is
            // interactable, and the item is disabled before its visual goes dark.
            if (isPowerball)
            {
                GameObject target = go.transform.parent.gameObject;
                AdventureItem item = target.GetComponent<AdventureItem>();
                if (item.State.value == AdventureItemState.ON)
                {
                    HideAndDisableAdventureItem(item, go);
                }
            }
            else if (isNote)
            {
                AdventureItem item = go.GetComponent<AdventureItem>();
                if (item.State.value == AdventureItemState.ON)
                {
                    HideAndDisableAdventureItem(item, go);
                }
            }
            else if (isSkrytka3)
            {
                TryDisableSkrytka3Collider(go);
            }
            else
            {
                Renderer renderer = go.GetComponent<Renderer>();
                if (renderer)
                {
                    renderer.enabled = false;
                }
            }
        }

        // Delayed shows also follow delayed hides, so a name in both delayed lists ends visible.
        foreach (string s in showDelayedLayers)
        {
            string path;
            bool isPowerball = false;
            bool isNote = false;
            bool isSkrytka3 = false;
            if (s.Contains("/POWER_BALLS/"))
            {
                isPowerball = true;
                path = s;
            }
            else if (s == "Kartka")
            {
                isNote = true;
                path = "/" + s;
            }
            else if (s == "Object125_collider")
            {
                isSkrytka3 = true;
                path = "/Labirynt_Calosc/" + s;
            }
            else
            {
                path = "/Labirynt_Calosc/" + s;
            }

            GameObject go = GameObject.Find(path);
            if (go == null) continue;

            if (isPowerball)
            {
                GameObject target = go.transform.parent.gameObject;
                AdventureItem item = target.GetComponent<AdventureItem>();
                if (item.State.value == AdventureItemState.ON)
                {
                    ShowAndEnableAdventureItem(item, go);
                }
            }
            else if (isNote)
            {
                AdventureItem item = go.GetComponent<AdventureItem>();
                if (item.State.value == AdventureItemState.ON)
                {
                    ShowAndEnableAdventureItem(item, go);
                }
            }
            else if (isSkrytka3)
            {
                // Variable 635 is read when this delayed pass runs, so a change since the instant
                // pass affects the result.
                TryEnableSkrytka3Collider(go);
            }
            else
            {
                // A missing Renderer means nothing changes for that entry.
                Renderer renderer = go.GetComponent<Renderer>();
                if (renderer)
                {
                    renderer.enabled = true;
                }
            }
        }
    }
}
