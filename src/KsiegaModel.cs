/*
 * Controls one page object of a book. Initialize hides the page and caches its render queue and
 * flip animation state. FlipRight plays the flip clip forwards from the start and FlipLeft plays
 * it backwards from the end, each drawing the page one render-queue slot higher. Update, called
 * each frame by the page's owner, eases the speed toward targetSpeed and reports the end of the
 * flip to ksiegaData, which restores the normal queue.
 */
using UnityEngine;

[System.Serializable]
public class KsiegaModel
{
    public GameObject kartka;
    public AnimationClip[] animationClips;
    public KsiegaData ksiegaData;
    
    private AnimationState flipState;
    private int renderQueue;
    private bool isPlaying;
    private float currSpeed;
    private float targetSpeed;
    
    public void Initialize()
    {
        SetVisible( false );
        renderQueue = kartka.GetComponent<Renderer>().material.renderQueue;
        flipState = kartka.GetComponent<Animation>()[animationClips[(int)State.Flip].name];
    }
    
    public void Update()
    {
        if (isPlaying)
        {
            // Speed moves a fraction of the gap each frame (twice deltaTime), so after Reverse a
            // page at 1.25 glides toward -1.25 instead of snapping; gaps under 0.01 are left as
            // they are.
            if( Mathf.Abs( targetSpeed - flipState.speed ) > 0.01f )
            {
                flipState.speed = Mathf.Lerp( flipState.speed, targetSpeed, Time.deltaTime * 2.0f );
            }

            // The flip state turns disabled once the clip stops at either end. FlipFinished gets 0
            // if the speed was positive at that moment and 1 otherwise.
            if (!flipState.enabled)
            {
                
                if (flipState.speed > 0f)
                {
                    FlipEnded(0);
                }

                else
                {
                    FlipEnded(1);
                }
                
            }
        }
    }
    
    private void FlipEnded(int state)
    {
        isPlaying = false;
        kartka.GetComponent<Renderer>().material.renderQueue = renderQueue;
        ksiegaData.FlipFinished(state);
    }

    public void SetVisible(bool state)
    {        
        kartka.SetActive(state);
    }
    
    public bool IsVisible { get { return kartka.activeSelf; }}

    public void SetStart()
    {
        kartka.GetComponent<Animation>().Play(animationClips[(int)State.Start].name);
        kartka.GetComponent<Animation>().Sample();
    }

    public void SetEnd()
    {   
        kartka.GetComponent<Animation>().Play(animationClips[(int)State.End].name);
        kartka.GetComponent<Animation>().Sample();
    }

    public void FlipRight()
    {
        kartka.GetComponent<Animation>().Play(animationClips[(int)State.Flip].name);
        flipState.speed = 1.25f;
        currSpeed = 1.25f;
        targetSpeed = 1.25f;
        flipState.time = 0.0f;
        kartka.GetComponent<Animation>().Sample();
        kartka.GetComponent<Renderer>().material.renderQueue = renderQueue + 1;
        isPlaying = true;
    }



    public void FlipLeft()
    {
        kartka.GetComponent<Animation>().Play(animationClips[(int)State.Flip].name);
        flipState.speed = -1.25f;
        currSpeed = -1.25f;
        targetSpeed = -1.25f;
        kartka.GetComponent<Renderer>().material.renderQueue = renderQueue + 1;
        flipState.normalizedTime = 1f;
        kartka.GetComponent<Animation>().Sample();

        isPlaying = true;
    }

    public void Reverse()
    {
        // Only targetSpeed changes here, and Update's easing carries the actual speed over.
        // currSpeed follows the new sign, so repeated calls alternate direction.
        targetSpeed = currSpeed * -1f;
        currSpeed = targetSpeed;
    }

    private enum State
    {
        Start,
        Flip,
        End
    }
}
