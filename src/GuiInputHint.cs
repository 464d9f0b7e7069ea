/*
 * Fades a hint's renderer materials in, holds them while its Animation plays, then fades them out,
 * all driven each frame by a small state machine in LateUpdate. Start collects the materials,
 * makes them transparent and deactivates the object, so nothing happens until Show reactivates it
 * and begins the fade-in. Hide can end the cycle early. When the fade-out reaches zero, the object
 * is deactivated and the stored callback runs once. Input-device changes toggle the gamepad child
 * through ChangeHint.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static Platform;

public class GuiInputHint : MonoBehaviour
{

    public enum InputHintState { Hidden, Showing, Visible, Hiding };
    public Renderer[] rens;
    public Animation hintAnn;
    public InputHintState state;
    public GameObject gamePadObj;

    /// <summary>
    /// Filled from r.materials, which gives per-renderer material instances, so changing alpha
    /// leaves shared materials untouched.
    /// </summary>
    private List<Material> mats;
    private bool hideRequest = false;
    private Action onFinished;
    private float alpha;
    private AnimationState animState;
    private Bounds bounds = new Bounds();
    private float speed = 3.0f;
    private float fadeTime = 0.2f;

    private void Start()
    {
        InputManagerScript.InputChanged += new OnInputChangedEventHandler(InputManagerScript_InputChanged);

        mats = new List<Material>();
        if (rens == null || rens.Length == 0) rens = gameObject.GetComponentsInChildren<Renderer>();
        foreach (var r in rens)
        {
            foreach (var m in r.materials)
            {
                // Overwrites each material's tint with white at zero alpha, so the hint starts
                // invisible.
                m.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                mats.Add(m);
            }
        }

        if (!hintAnn) hintAnn = gameObject.GetComponent<Animation>();

        if (rens.Length > 0)
        {
            bounds = rens[0].bounds;
            for (int i = 1; i < rens.Length; i++) bounds.Encapsulate(rens[i].bounds);
        }
        
        gameObject.SetActive(false);
        state = InputHintState.Hidden;
    }

    private void InputManagerScript_InputChanged(InputMode mode)
    {
        ChangeHint();
    }

    private void ChangeHint()
    {
        if (gamePadObj != null)
        {
            gamePadObj.SetActive(InputManagerScript.UseGamePad);
        }
    }

    private void LateUpdate()
    {
        float s = Time.deltaTime * speed;

        switch (state)
        {
            case InputHintState.Showing:

                alpha += s;
                if (alpha >= 1.0f)
                {
                    alpha = 1.0f;
                    state = InputHintState.Visible;
                }

                SetAlpha(alpha);

                break;

            case InputHintState.Hiding:

                alpha -= s;
                if (alpha <= 0)
                {
                    alpha = 0f;
                    state = InputHintState.Hidden;
                }

                SetAlpha(alpha);

                if (state == InputHintState.Hidden)
                {
                    // The object is deactivated before the callback runs, so a callback that calls
                    // Show again reactivates it cleanly.
                    gameObject.SetActive(false);
                    if (onFinished != null) onFinished();
                }
                
                break;

            case InputHintState.Visible:

                // A hideRequest set during Showing is only acted on here, so an early hide still
                // waits for the fade-in to complete.
                if (hintAnn.isPlaying == false || hideRequest == true)
                {
                    state = InputHintState.Hiding;
                    hideRequest = false;
                    return;
                }

                if (animState.time > animState.length - fadeTime)
                {
                    // Alpha becomes the remaining animation time as a fraction of fadeTime; e.g.
                    // with length 2, time 1.8 and speed 3, alpha becomes 0.6 and Hiding continues
                    // from there.
                    alpha = Mathf.Clamp01((animState.length - animState.time) / fadeTime);
                    state = InputHintState.Hiding;
                    SetAlpha(alpha);
                }

                break;

        }
    }
    
    private void SetAlpha(float alpha)
    {
        for (int i = 0; i < mats.Count; i++)
        {
            Color c = mats[i].color;
            c.a = alpha;
            mats[i].color = c;
        }
    }
    
    public void Show(Action finishedHandler)
    {
        ChangeHint();

        hideRequest = false;
        gameObject.SetActive(true);
        alpha = 0.0f;
        SetAlpha(alpha);
        state = InputHintState.Showing;
        onFinished = finishedHandler;

        hintAnn.Rewind();
        hintAnn.Play();
        animState = hintAnn[hintAnn.clip.name];
        // Duration of a full fade at this speed, e.g. speed 3 gives about 0.333 s, replacing the
        // 0.2 start value.
        fadeTime = 1f / speed;
    }

    public void Hide(Action finishedHandler)
    {
        // Hides once hiding or hidden are ignored, so the callback of the hide that began it is kept.
        if (state == InputHintState.Hiding || state == InputHintState.Hidden) return;
        if (state == InputHintState.Showing)
        {
            hideRequest = true;
            onFinished = finishedHandler;
            return;
        }

        // Coming from Visible, alpha restarts at full, so the fade-out takes 1/speed seconds.
        if (state != InputHintState.Showing) alpha = 1f;
        state = InputHintState.Hiding;
        SetAlpha(alpha);
        onFinished = finishedHandler;
    }

}
