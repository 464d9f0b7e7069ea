/*
 * Deactivates GameObjects from the objects array, either one chosen by index or all at once.
 */
using UnityEngine;

public class AnimationEventHide : MonoBehaviour
{
    public AnimationEventHide()
    {
    }

    public void Hide(int id)
    {
        // Ids outside the array are ignored instead of throwing.
        if (id >= this.objects.Length || id < 0)
        {
            return;
        }
        this.objects[id].SetActive(false);
    }

    /// <summary>
    /// The id argument is ignored; every entry is deactivated.
    /// </summary>
    public void HideAll(int id)
    {
        for (int i = 0; i < this.objects.Length; i++)
        {
            this.objects[i].SetActive(false);
        }
    }

    public GameObject[] objects;
}
