/*
 * Keeps one shared list of keyframe animations and advances each of them once per frame in Update,
 * dropping those that report they are done. A keyframe enters the list through StartKeyFrame and
 * leaves through StopKeyFrame, Stop, StopAll or by finishing; only finishing raises Finished. The
 * instance is found or created on demand, and Initialize must have built the list before any other
 * call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public delegate float EaseFloat(float t, float b, float c, float d);

/// <summary>
/// Receives the id of the keyframe that just finished.
/// </summary>
public delegate void AnimateEventHandler(int id);


public class Animate : MonoBehaviour {
    // The undelaying ease equation's functions. It is called so often, thus it's faster than using methodinfos from hashmaps
    public static readonly string LocalPositionX = "localPosition.x";
    public static readonly string LocalPositionY = "localPosition.y";
    public static readonly string LocalPositionZ = "localPosition.z";
    public static readonly string LocalScaleX = "localScale.x";
    public static readonly string LocalScaleY = "localScale.y";
    public static readonly string LocalScaleZ = "localScale.z";
    public static readonly string ColorA = "color.a";

    /// <summary>
    /// The position in the array is the only key to each equation, so inserting or reordering
    /// entries shifts every index after it.
    /// </summary>
    public static readonly EaseFloat[] FloatDelegates = new EaseFloat[] {
            Equations.EaseNone,
			Equations.EaseInQuad,
			Equations.EaseOutQuad,
			Equations.EaseInOutQuad,
			Equations.EaseOutInQuad,
			Equations.EaseInCubic,
			Equations.EaseOutCubic,
			Equations.EaseInOutCubic,
			Equations.EaseOutInCubic,
			Equations.EaseInQuart,
			Equations.EaseOutQuart,
			Equations.EaseInOutQuart,
			Equations.EaseOutInQuart,
			Equations.EaseInQuint,
			Equations.EaseOutQuint,
			Equations.EaseInOutQuint,
			Equations.EaseOutInQuint,
			Equations.EaseInSine,
			Equations.EaseOutSine,
			Equations.EaseInOutSine,
			Equations.EaseOutInSine,
			Equations.EaseInExpo,
			Equations.EaseOutExpo,
			Equations.EaseInOutExpo,
			Equations.EaseOutInExpo,
			Equations.EaseInCirc,
			Equations.EaseOutCirc,
			Equations.EaseInOutCirc,
			Equations.EaseOutInCirc,
			Equations.EaseInElastic,
			Equations.EaseOutElastic,
			Equations.EaseInOutElastic,
			Equations.EaseOutInElastic,
			Equations.EaseInBack,
			Equations.EaseOutBack,
			Equations.EaseInOutBack,
			Equations.EaseOutInBack,
			Equations.EaseInBounce,
			Equations.EaseOutBounce,
			Equations.EaseInOutBounce,
			Equations.EaseOutInBounce };

    private static Animate instance = null;
    private List<IAnimateKeyFrame> animations;

    private bool isInitialized = false;

    //This is a sort of hack to prevent all animations from being processed for the duration of this frame.
    private bool signalStopAll = false;

    /// <summary>
    /// Lazily finds an existing Animate or creates a GameObject for one; AddComponent runs Awake,
    /// which initializes first, so the later Initialize call does nothing.
    /// </summary>
    public static Animate Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType(typeof(Animate)) as Animate;

                if (instance == null) {
                    GameObject obj = new GameObject("ANIMATE");
                    instance = obj.AddComponent<Animate>();
                }

                instance.Initialize();

                if (instance == null) {
                    Debug.Log("Could not locate an Animate object. You have to have exactly one Animate in the scene.");
                }
            }

            return instance;
        }
    }
    public List<IAnimateKeyFrame> Animations
    {
        get
        {
            return animations;
        }
    }

    void Awake()
    {
        Initialize();
    }

    public event AnimateEventHandler Finished;

    /// <summary>
    /// Called from Update after the keyframe is stopped but before it is removed, so IsPlaying
    /// still reports it inside a handler.
    /// </summary>
    public void OnFinished(int id)
    {
        if (Finished != null)
        {
            Finished(id);
        }
    }

    /// <summary>
    /// Guarded so that Awake and Instance can both call it without replacing a list that already
    /// holds animations.
    /// </summary>
    internal void Initialize()
    {
        if ( !isInitialized )
        {
            animations = new List<IAnimateKeyFrame>();
            isInitialized = true;
        }
    }

    /// <summary>
    /// There is no duplicate check, so adding the same keyframe twice makes it update twice per
    /// frame.
    /// </summary>
    public void StartKeyFrame( IAnimateKeyFrame keyFrame )
    {
        animations.Add( keyFrame );
        keyFrame.Start();
    }

    /// <summary>
    /// List.Remove takes only the first occurrence, and Finished is not raised.
    /// </summary>
    public void StopKeyFrame( IAnimateKeyFrame keyFrame )
    {
        keyFrame.Stop();
        animations.Remove( keyFrame );
    }

    /// <summary>
    /// Every keyframe with the id is stopped, so helpers' default -1 ids are all stopped by
    /// Stop(-1).
    /// </summary>
    public void Stop( int eventName )
    {
        for ( int i = 0; i < animations.Count; ++i )
        {
            if ( animations[ i ].GetId().Equals( eventName ) )
            {
                animations[ i ].Stop();
                animations.RemoveAt( i );
                // Steps back so the element shifted into slot i is checked; for ids [3,3,5] and
                // Stop(3), both 3s go and 5 stays.
                --i;
            }
        }
    }

    public void StopAll()
    {
        Debug.Log("REQUEST STOP ALL");
        signalStopAll = true;
        for ( int i = 0; i < animations.Count; ++i )
        {
            animations[ i ].Stop();
        }
        animations.Clear();
    }

    /// <summary>
    /// Returns true if any keyframe has the id; true for -1 whenever an id-less keyframe runs.
    /// </summary>
    public bool IsPlaying( int eventName )
    {
        for ( int i = 0; i < animations.Count; ++i )
        {
            if ( animations[ i ].GetId() == eventName )
            {
                return true;
            }
        }
        return false;
    }

    public bool IsPlaying( IAnimateKeyFrame keyFrame )
    {
        return animations.Contains( keyFrame );
    }

    void Update()
    {
        // i advances only when a keyframe continues; after a removal the next one moves into slot
        // i, so a handler's newly started keyframe, appended at the end, still updates this frame.
        for ( int i = 0; i < animations.Count;  )
        {
            if ( !animations[i].Update() )
            {
                // StopAll has cleared the list while this keyframe was updating, so indexing
                // further would fail.
                if (signalStopAll)
                {
                    signalStopAll = false;
                    //One of the Animations called anim.StopAll, so we needs to skip processing the rest of the
                    //Animations this frame
                    return;
                }

                IAnimateKeyFrame finished = animations[i];
                finished.Stop();
                OnFinished(finished.GetId());
                if (signalStopAll)
                {
                    signalStopAll = false;
                    return;
                }
                animations.Remove(finished);
            }
            else
            {
                ++i;
            }
        }
    }

    public void DebugLog()
    {
    }

}
