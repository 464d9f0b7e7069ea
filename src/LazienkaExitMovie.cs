/*
 * Switches between the bathroom and a mirror view. FadeIn runs a screen fade out. When it
 * finishes, Show activates the lustro objects, hides world, swaps the main camera and starts
 * FadeInCurt, which clears mat's alpha while raising master volume and easing the ripple effect.
 * FadeOut runs the reverse in FadeOutCurt, then restores world, the scene camera and a sink sound
 * chosen by adventure variable 1006.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LazienkaExitMovie : AdventureItem
{

    public Material mat;
    public Camera sceCam;
    public Camera movCam;

    public Fade fade;

    public List<UnityEngine.GameObject> lustro;
    public List<UnityEngine.GameObject> world;

    public Material effect;
    public LazienkaUmywalka umywalka;

    public override void OnInitialize()
    {
        base.OnInitialize();
        // mat starts fully opaque, and the lustro objects are hidden just after initialization.
        Color c = mat.color;
        c.a = 1;
        mat.color = c;
        Invoke("HideInv", 0.01f);
    }

    void HideInv()
    {
        foreach (GameObject o in lustro)
        {
            SetState(o, false);
        }
    }

    public void FadeIn(string s, int i)
    {
        // Show stays subscribed until a finish of any type other than FadeOut removes it.
        fade.FadeFinished += Show;
        fade.FadeOut(1f);
    }

    void Show(FadeType fadeType)
    {
        if (fadeType == FadeType.FadeOut)
        {
            foreach (GameObject o in lustro)
            {
                SetState(o,true);
            }
            foreach (GameObject o in world)
            {
                SetState(o, false);
            }
            umywalka.player.GetComponent<AudioSource>().Stop();
            StopCoroutine("FadeOutCurt");
            StartCoroutine("FadeInCurt");
            // The tag swap decides which camera Camera.main reports.
            movCam.tag = "MainCamera";
            movCam.enabled = true;
            sceCam.tag = "Untagged";
            sceCam.enabled = false;
        }
        else
        {
            fade.FadeFinished -= Show;
        }
    }

    IEnumerator FadeInCurt()
    {
        // Alpha falls by 3*deltaTime of itself each frame. At 60 fps that is 5 % per frame, so
        // going from 1 to 0.01 takes about 90 frames, 1.5 s. Volume follows 1 minus alpha.
        while (mat.color.a > 0.01f)
        {
            Color c = mat.color;
            c.a = Mathf.Lerp(c.a, 0, 3 * Time.deltaTime);
            mat.color = c;

            effect.SetFloat("_frameTime", c.a * 2);
            effect.SetFloat("_rippling", c.a * 0.02f);

            SoundSystem.Instance.MasterVolume = 1f - c.a;
            yield return 0;
        }
        Color b = mat.color;
        b.a = 0;
        effect.SetFloat("_rippling", 0);
        mat.color = b;
        
    }

    public void FadeOut(string s, int i)
    {
        // Stopping the opposite coroutine keeps the two from fighting over mat's alpha.
        StopCoroutine("FadeInCurt");
        StartCoroutine("FadeOutCurt");
    }

    IEnumerator FadeOutCurt()
    {
        while (mat.color.a < 0.99)
        {
            Color c = mat.color;
            c.a = Mathf.Lerp(c.a, 1, 3 * Time.deltaTime);
            mat.color = c;

            effect.SetFloat("_frameTime", c.a * 2);
            effect.SetFloat("_rippling", c.a * 0.02f);

            SoundSystem.Instance.MasterVolume = 1f - c.a;
            
            yield return 0;
        }
        Color b = mat.color;
        b.a = 1;
        effect.SetFloat("_rippling", 0.02f);
        mat.color = b;
        
        fade.FadeIn(1f);
        foreach (GameObject o in world)
        {
            SetState(o, true);
        }
        foreach (GameObject o in lustro)
        {
            SetState(o, false);
        }

        // Variable 1006 picks the loop: 0, 1, and 2 or more each play their own clip, passing 0, 1
        // or 2 as the second argument.
        if (AdventureManager.Instance.GetVariable(1006) == 0)
        {
            umywalka.PlayAudio("5/kapanie-wolne",0);
        }
        if (AdventureManager.Instance.GetVariable(1006) == 1)
        {
            umywalka.PlayAudio("5/kapanie-szybkie",1);
        }
        if (AdventureManager.Instance.GetVariable(1006) >= 2)
        {
            umywalka.PlayAudio("5/plynie-woda",2);
        }

        sceCam.tag = "MainCamera";
        sceCam.enabled = true;
        movCam.tag = "Untagged";
        movCam.enabled = false;

    }

    void SetState(GameObject obj, bool state)
    {
        obj.SetActive(state);
    }
}
