/*
 * Configures the default clip's state once in Awake: its speed, its wrap mode, and a starting
 * point that is either fixed or random. With the random start, copies of an object begin out of
 * step.
 */
using System;
using UnityEngine;

public class AnimationProps : MonoBehaviour
{
    public AnimationProps()
    {
    }

    private void Awake()
    {
        base.GetComponent<Animation>()[base.GetComponent<Animation>().clip.name].speed = this.speed;
        if (this.randomNormalizedTime)
        {
            base.GetComponent<Animation>()[base.GetComponent<Animation>().clip.name].normalizedTime = UnityEngine.Random.Range(0f, 1f);
        }
        else
        {
            // Values outside 0 to 1 are clamped, so 1.4 starts at the clip's end.
            base.GetComponent<Animation>()[base.GetComponent<Animation>().clip.name].normalizedTime = Mathf.Clamp01(this.normalizedTime);
        }
        base.GetComponent<Animation>()[base.GetComponent<Animation>().clip.name].wrapMode = this.wrapMode;
    }

    public float speed;
    public float normalizedTime;
    public bool randomNormalizedTime;
    public WrapMode wrapMode;
}
