/*
 * Switches a BawialniaPalnik from adventure callbacks and records its ItemId in variable 30242.
 * SetPalnik switches a burner on only when that variable still names it, so only the last chosen
 * burner comes back on.
 */
using UnityEngine;

public class AdventurePalnik : AdventureItem
{
    public BawialniaPalnik palnik;

    public void WlaczPalnik(string palinkm, int nr)
    {
        palnik.Switch();

        AdventureManager.Instance.SetVariable(30242, ItemId);
        Debug.LogWarning(ItemId);
    }

    public void SetPalnik(string palinkm, int nr)
    {
        if(AdventureManager.Instance.GetVariable(30242) == ItemId)
        {
            palnik.Switch();
        }
    }
}
