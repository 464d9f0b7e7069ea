/*
 * Base class for machine parts. Start finds the BawialniaGoldbergMachine, Activate does nothing by
 * default, and ResetAnim plays the reset clip when one is set. Overrides of Start must call
 * base.Start, or machine stays null.
 */
using UnityEngine;

public class BawialniaBasic : MonoBehaviour
{
    protected BawialniaGoldbergMachine machine;
    public AnimationClip reset;

    public virtual void Start()
    {
        machine = (BawialniaGoldbergMachine)FindObjectOfType(typeof(BawialniaGoldbergMachine));
    }

    public virtual void Activate()
    { }

    public virtual void ResetAnim()
    {
        if (reset != null)
        {
            GetComponent<Animation>().Play(reset.name);
        }
    }

}
