/*
 * Burner in a group where only one is lit at a time. Switch does nothing if this burner is already
 * on. Otherwise it plays "Take 001", marks itself on and plays its sound. It turns off every
 * listed burner that is on, playing its "Off" clip and hiding its fire. Activate shows fire and
 * ResetAnim hides it.
 */
using UnityEngine;

public class BawialniaPalnik : BawialniaBasic
{
    public bool isOn;
    public BawialniaPalnik[] palniki;

    public GameObject fire;

    public void Switch()
    { 
        if(isOn)
        {
            return;
        }

        GetComponent<Animation>().Play("Take 001");
        isOn = true;
        GetComponent<SoundPlayer>().Play();

        foreach (BawialniaPalnik _palnik in palniki)
        {
            if (_palnik.isOn)
            {
                _palnik.GetComponent<Animation>().Play("Off");
                _palnik.isOn = false;
                _palnik.fire.SetActive(false);
            }
        }
    }

    public override void Activate()
    {
        base.Activate();
        fire.SetActive(true);
    }

    public override void ResetAnim()
    {
        base.ResetAnim();
        fire.SetActive(false);
    }
}
