/*
 * Groups the drawers and marker objects of the drawer minigame and keeps the count of opened
 * drawers, saved in variable 30176, which decides which drawers may move. Drawers report each move
 * through Open or Close and ask CanOpen or CanClose before choosing a scene.
 */
using UnityEngine;

public class SzufladyMinigra : MonoBehaviour
{
    public SzufladaItem[] szuflada;
    public GameObject[] znaczek;
    public int ileWysunietych;

    public void Initialize()
    {
        // The count is loaded as saved, not rebuilt from the drawers' states, and Open and Close
        // never clamp it.
        ileWysunietych = AdventureManager.Instance.GetVariable(30176);
        for (int i = 0; i < szuflada.Length; i++)
        {
            szuflada[i].Initialize();
        }
    }

    public void Open()
    {
        ileWysunietych++;
        AdventureManager.Instance.SetVariable(30176,ileWysunietych);
    }
    public void Close()
    {
        ileWysunietych--;
        AdventureManager.Instance.SetVariable(30176,ileWysunietych);
    }
    public bool CanOpen(int id)
    {
        Debug.Log("id: "+id);
        if (id == 4 && AdventureManager.Instance.GetVariable(838) == 10)
        {
            return false;
        }
        if (id == 3 && AdventureManager.Instance.GetVariable(837) == 10)
        {
            return false;
        }
        if (id == 9 && AdventureManager.Instance.GetVariable(844) == 10)
        {
            return false;
        }
        
        // Drawer 2 opens only with at least 6 drawers out, and drawer 6 only with at most 2 out
        // (10 − 2 = 8). Both otherwise return false, since neither id is in the list below.
        if (id == 2 && ileWysunietych >= 6)
        {
            return true;
        }
        if (id == 6 && (10-ileWysunietych) >= 8)
        {
            return true;       
        }
        if (id == 0 || id == 1 || id == 3 || id == 4 || id == 5 || id == 7 || id == 8 || id == 9)
        {
            return true;
        }
        return false;
    }
    public bool CanClose(int id)
    {
        Debug.Log("CLOSE id: "+id);
        if (id == 2 && AdventureManager.Instance.GetVariable(838) == 10)
        {
            return false;
        }
        if (id == 1 && AdventureManager.Instance.GetVariable(837) == 10)
        {
            return false;
        }
        if (id == 7 && AdventureManager.Instance.GetVariable(844) == 10)
        {
            return false;
        }
        
        // Closing drawer 3 needs at least 7 out, drawer 9 at least 8, and drawer 7 at most 1;
        // otherwise they return false, since they are not in the list below.
        if (id == 3 && ileWysunietych >= 7)
        {
            return true;
        }
        if (id == 7 && (10 - ileWysunietych) >= 9)
        {
            return true;
        }
        if (id == 9 && ileWysunietych >= 8 )
        {
            return true;
        }
        if (id == 0 || id == 1 || id == 2 || id == 4 || id == 5 || id == 6 || id == 8)
        {
            return true;
        }
        return false;
    }
}
