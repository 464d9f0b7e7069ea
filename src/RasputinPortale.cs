/*
 * Keeps one of several portals usable at a time and stores its index in variable 30273. Each
 * PortalInfo enables or disables its colliders as a group. Entering a portal plays a leave
 * cutscene for the old portal and an arrive cutscene for the new one, plus extra cutscenes
 * depending on other variables.
 */
using UnityEngine;

public class RasputinPortale : AdventureItem
{

    [System.Serializable]
    public class PortalInfo
    {
        public Collider[] avaiable;

        public void SetActive()
        {
            for (int i = 0; i < avaiable.Length; ++i)
                avaiable[i].enabled = true;
        }

        public void SetDeactive()
        {
            for (int i = 0; i < avaiable.Length; ++i)
                avaiable[i].enabled = false;
        }
    }

    public PortalInfo[] portal;

    public AdventureItem[] kladka;

    [HideInInspector]
    int activePortal;

    public override int OnBeforeEnter(bool play)
    {
        activePortal = AdventureManager.Instance.GetVariable(30273);

        for (int i = 0; i < portal.Length; ++i)
            portal[i].SetDeactive();

        // The stored index must be a valid index into portal.
        portal[activePortal].SetActive();

            return -1;
    }
    
    public void OnPortalEnter(string s, int id)
    {
        // The new id is saved before activePortal changes, so activePortal still names the old
        // portal when the leave cutscenes play. For example, going from portal 1 to portal 2 plays
        // 77, then 65.
        AdventureManager.Instance.SetVariable(30273, id);

        portal[activePortal].SetDeactive();

        CutsceneManager.Instance.PlayCutscene(76 + activePortal);

        if (activePortal == 0)
            CutsceneManager.Instance.PlayCutscene(86);

        activePortal = id;

        portal[activePortal].SetActive();

        CutsceneManager.Instance.PlayCutscene(63+activePortal);

        if (activePortal == 0 && AdventureManager.Instance.GetVariable(1849) == 7)
            CutsceneManager.Instance.PlayCutscene(73);

        if (activePortal == 2)
        {
            if (AdventureManager.Instance.GetVariable(30274) == 3)
            {
                CutsceneManager.Instance.PlayCutscene(68);
                CutsceneManager.Instance.PlayCutscene(69);
                CutsceneManager.Instance.PlayCutscene(70);
            }
            else
            {
                CutsceneManager.Instance.PlayCutscene(81);
                CutsceneManager.Instance.PlayCutscene(82);
                CutsceneManager.Instance.PlayCutscene(83);

                if (AdventureManager.Instance.GetVariable(1841) == 7)
                    CutsceneManager.Instance.PlayCutscene(68);

                if (AdventureManager.Instance.GetVariable(1842) == 7)
                    CutsceneManager.Instance.PlayCutscene(69);
            }
        }
        else
        {
            // For any portal other than 2, the three kladka items have their colliders disabled,
            // so kladka needs at least three entries.
            kladka[0].SetColliderEnabled(false, true);
            kladka[1].SetColliderEnabled(false, true);
            kladka[2].SetColliderEnabled(false, true);
        }
    }
}
