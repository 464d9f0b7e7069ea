/*
 * Keyframe that changes nothing and only reports finished once its delay has passed.
 */
using UnityEngine;

public class DelayKeyframe : IAnimateKeyFrame
{
    public int Id;
    public float Delay;

    private float elapsed;

    public DelayKeyframe(int id, float delay)
    {
        Id = id;
        Delay = delay;
    }

    /// <summary>
    /// Delay 0.5 at about 0.0167 seconds per frame ends near the 30th Update; zero or negative ends
    /// on the first.
    /// </summary>
    public bool Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < Delay)
        {
            return true;
        }
        else
        {
            return false;
        }

    }
    public void Start()
    {
        elapsed = 0;
    }

    public void Stop()
    {

    }

    public int GetId()
    {
        return Id;
    }
}
