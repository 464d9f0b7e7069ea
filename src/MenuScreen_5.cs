/*
 * Shows the end card. After a short wait it fades the card in, holds it, then switches to the
 * credits screen while fading the card back out.
 */
using UnityEngine;
using System.Collections;

public class MenuScreen_5 : MenuScreen
{
    public GameObject theEnd;
    public GameObject black;

    private Material mat;

    public override void Initialize()
    {
        base.Initialize();
        mat = theEnd.GetComponent<Renderer>().material;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        ViolettMenuScene.IsTheEnd = false;
        StartCoroutine("ShowTheEnd");
        // The coroutine's first step only starts a wait, so the card is already transparent before
        // any fade runs.
        SetColor(0.0f);
    }

    private void SetColor(float alpha)
    {
        Color color = mat.color;
        color.a = alpha;
        mat.color = color;
    }

    IEnumerator ShowTheEnd()
    {
        yield return new WaitForSeconds(0.5f);

        float alpha = 0.0f;
        while (alpha < 1.0f)
        {
            // A rate of 0.33 per second takes about 3 s to reach full opacity.
            alpha += Time.deltaTime * 0.33f;

            SetColor(Mathf.Clamp01(alpha));

            yield return 0;
        }
        yield return new WaitForSeconds(2.0f);

        alpha = 1.0f;

        // The fade-out continues after the screen switch, because this coroutine keeps running.
        menuScene.SwitchScreen(ViolettMenuScene.MenuScreens.Credits);

        while (alpha > 0.0f)
        {
            alpha -= Time.deltaTime * 0.33f;

            SetColor(Mathf.Clamp01(alpha));

            yield return 0;
        }
    }

    private void fade_FadeFinished(FadeType fadeType)
    {
        menuScene.fade.FadeFinished -= fade_FadeFinished;
    }
}
