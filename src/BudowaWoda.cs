/*
 * Shows or hides the woda renderer through two parameterless calls.
 */
using UnityEngine;

public class BudowaWoda : MonoBehaviour
{
    public MeshRenderer woda;

    public void SetEnabled()
    {
        woda.enabled = true;
    }

    public void SetDisabled()
    {
        woda.enabled = false;
    }
}
