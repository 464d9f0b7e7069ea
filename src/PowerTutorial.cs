/*
 * Tutorial pop-up placed in front of the UI camera. PowerShow sets variable 30032 to 1 and plays
 * the "tutorial_on" animation. That animation's event 0 starts the speech clip, a waitTime timer
 * and the click-to-close collider. Either the timer running out or a click on the collider runs
 * PowerHide, which stops the timer and the speech and plays "tutorial_off". That animation's event
 * 1 hides the panel, disables the collider and sets 30032 back to 0.
 */
using System.Collections;
using UnityEngine;

public class PowerTutorial : AdventureItem
{
    public GameObject powerParent;
    public string dialogName;
    public BroadcastCollider underCollider;

    private bool isVisible;
    private SoundPlayer soundPlayer;

    public float waitTime = 5.4f;

    public bool IsVisible
    {
        get
        {
            return isVisible;
        }
    }

    /// <summary>
    /// Moves to the UI camera's x and y at z 100, resets the panel to hidden at zero scale, and
    /// wires the animation and collider handlers that PowerShow's sequence depends on.
    /// </summary>
    public override int OnBeforeEnter(bool play)
    {
        Vector3 position = AdventureScene.Instance.gameUI.cam.transform.position;
        position.z = 100f;
        transform.position = position;

        powerParent.SetActive(false);
        powerParent.transform.localScale = Vector3.zero;
        isVisible = false;

        powerParent.GetComponent<OnAnimationEvent>().onAnimationEvent += PowerAnimationEnded;

        underCollider.GetComponent<Collider>().enabled = false;
        underCollider.Input += OnUnderClicked;

        return -1;
    }

    protected virtual void OnUnderClicked(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        // Clicks made before the show animation finishes are ignored, because isVisible is set
        // only on event 0.
        if (inputPhase == InputPhase.InputBegan && isVisible)
        {
            PowerHide();
        }
    }

    public virtual void PowerShow(string s, int p)
    {
        AdventureManager.Instance.SetVariable(30032, 1);
        powerParent.SetActive(true);
        powerParent.GetComponent<Animation>().Play("tutorial_on");
    }

    public virtual void PowerDialog()
    {
        soundPlayer = SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, string.Format("speech/{0}", dialogName));
    }

    public virtual void PowerDialogStop()
    {
        if (soundPlayer.IsPlaying)
        {
            soundPlayer.Stop(true);
        }
    }

    public virtual void PowerHide()
    {
        // Stopping by name works because WaitForHide is started by name, so a click cancels the
        // pending timed hide.
        StopCoroutine("WaitForHide");
        PowerDialogStop();
        isVisible = false;
        powerParent.GetComponent<Animation>().Play("tutorial_off");
    }

    IEnumerator WaitForHide()
    {
        yield return new WaitForSeconds(waitTime);
        PowerHide();
    }

    void PowerAnimationEnded(int id)
    {
        if (id == 0)
        {
            PowerDialog();
            StartCoroutine("WaitForHide");
            underCollider.GetComponent<Collider>().enabled = true;
            isVisible = true;
        }

        if (id == 1)
        {
            underCollider.GetComponent<Collider>().enabled = false;
            powerParent.SetActive(false);
            AdventureManager.Instance.SetVariable(30032, 0);
        }
    }
}
