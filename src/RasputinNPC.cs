/*
 * Controls an NPC's tea idle and refusals. InvokeIdle starts the "Herbata" idle after 15.8 s, and
 * PlayNoNo cancels that wait and plays a refusal that matches the current pose.
 */
using UnityEngine;
using System.Collections;

public class RasputinNPC : AdventureNPC
{
    public SoundPlayer siorbanie;

    public void InvokeIdle(string s, int p)
    {
        StartCoroutine("StartIdle");
    }

    IEnumerator StartIdle()
    {
        yield return new WaitForSeconds(15.8f);

        idleBehaviour.StartIdle("Herbata");
    }
    
    void PlayOdkladanie()
    {
        GetComponent<Animation>().Play("NopeZHerbataOdkladanie");
    }

    public void PlayNoNo(string s, int p)
    {
        StopCoroutine("StartIdle");

        if (GetComponent<Animation>().IsPlaying("Idle3"))
        {
            // Past the first second of Idle3, the refusal includes the cup. It stops the siorbanie
            // sound and schedules NopeZHerbataOdkladanie to play after NopeZHerbata's clip length.
            if (GetComponent<Animation>()["Idle3"].time < 1)
            {
                GetComponent<Animation>().CrossFade("Nope", 0.3f);
            }
            else
            {
                siorbanie.Stop(true);

                GetComponent<Animation>().CrossFade("NopeZHerbata", 0.5f);
                Invoke("PlayOdkladanie", GetComponent<Animation>()["NopeZHerbata"].clip.length);
            }
        }
        else
        {
            GetComponent<Animation>().CrossFade("Nope", 0.3f);
        }
    }
}
