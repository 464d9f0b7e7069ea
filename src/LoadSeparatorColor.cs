/*
 * Fades the separator between slot groups of a save-slot list the way SlotData fades the slots
 * around it: by its distance from the vertical centre. Init must run first, because it stores the
 * starting color that UpdateSlot rewrites.
 */
using UnityEngine;

public class LoadSeparatorColor : MonoBehaviour
{
    /// <summary>
    /// Copy of the renderer's starting color. UpdateSlot rewrites only its alpha.
    /// </summary>
    Color color;

    /// <summary>
    /// The separator needs nothing from the owning list, which is why MenuScreen_3 passes null.
    /// </summary>
    public void Init(ISlotMenu menu)
    {
        color = GetComponent<Renderer>().material.color;
    }

    /// <summary>
    /// Alpha is 1 at world y 0, 0.5 at y 5.5 and 0 at y 11, as for the slots.
    /// </summary>
    public void UpdateSlot()
    {
        color.a = 1.0f - (Mathf.Abs(transform.position.y) / 11.0f);
        GetComponent<Renderer>().material.color = color;
    }
}
