/*
 * Forwards an integer to the linked MaterialRenderQueue as its new queue offset.
 */
using UnityEngine;

public class OnAnimationChangeRenderQueue : MonoBehaviour
{
    public MaterialRenderQueue materialRenderer;

    public void ChangeRenderQueue(int renderQueue)
    {
        materialRenderer.ChangeRenderQueue(renderQueue);
    }
}
