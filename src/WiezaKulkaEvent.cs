/*
 * Passes an integer render-queue offset through to the assigned MaterialRenderQueue component.
 */
using UnityEngine;

public class WiezaKulkaEvent : MonoBehaviour
{
  public MaterialRenderQueue renderQeueue;

  public void ChangeRenderQueue(int offset)
  {
    renderQeueue.ChangeRenderQueue(offset);
  }
}
