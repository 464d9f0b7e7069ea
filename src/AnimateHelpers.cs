/*
 * Builds move, scale and fade keyframes from a target, end value, duration and ease, without
 * adding them to Animate; the caller passes the result to StartKeyFrame. Each overload without an
 * id forwards -1, so those keyframes share one id for Stop and IsPlaying.
 */
using UnityEngine;


public class AnimateHelpers 
{
	/// <summary>
	/// Delegates to the id overload, keeping construction in one place per keyframe type.
	/// </summary>
	public static IAnimateKeyFrame CreateMoveToLocalY( Transform tr, float endValue, float dur, Ease easeFunc ) {
        return CreateMoveToLocalY(-1, tr, endValue, dur, easeFunc);
	}

    public static IAnimateKeyFrame CreateMoveToLocalY(int id, Transform tr, float endValue, float dur, Ease easeFunc)
    {
        return new MoveToLocalY(id, tr, endValue, dur, easeFunc);
    }

    public static IAnimateKeyFrame CreateMoveToLocalX(Transform tr, float endValue, float dur, Ease easeFunc)
    {
        return CreateMoveToLocalX(-1, tr, endValue, dur, easeFunc);
    }

    public static IAnimateKeyFrame CreateMoveToLocalX(int id, Transform tr, float endValue, float dur, Ease easeFunc)
    {
        return new MoveToLocalX(id, tr, endValue, dur, easeFunc);
    }

    public static IAnimateKeyFrame CreateScaleToLocalX(Transform tr, float endValue, float dur, Ease easeFunc)
    {
        return CreateScaleToLocalX(-1, tr, endValue, dur, easeFunc);
    }

    public static IAnimateKeyFrame CreateScaleToLocalX(int id, Transform tr, float endValue, float dur, Ease easeFunc)
    {
        return new ScaleToLocalX(id, tr, endValue, dur, easeFunc);
    }

    public static IAnimateKeyFrame CreateScaleToLocalY(Transform tr, float endValue, float dur, Ease easeFunc)
    {
        return CreateScaleToLocalY(-1, tr, endValue, dur, easeFunc);
    }

    public static IAnimateKeyFrame CreateScaleToLocalY( int id, Transform tr, float endValue, float dur, Ease easeFunc )
    {
        return new ScaleToLocalY(id, tr, endValue, dur, easeFunc);
    }

    /// <summary>
    /// Unlike the others, this targets a Material and has no overload without an id.
    /// </summary>
    public static IAnimateKeyFrame CreateFade(int id, Material mat, float endValue, float dur, Ease easeFunc)
    {
        return new FadeInKeyFrame(id, mat, endValue, dur, easeFunc);
    }

    /// <summary>
    /// Pairs with the overload below that forwards -1.
    /// </summary>
    public static IAnimateKeyFrame CreateNPScaleToLocalX(int id, Transform tr, float endValue, float dur, Ease easeFunc)
    {
        return new NPScaleToLocalX(id, tr, endValue, dur, easeFunc);
    }

    public static IAnimateKeyFrame CreateNPScaleToLocalX(Transform tr, float endValue, float dur, Ease easeFunc)
    {
        return CreateNPScaleToLocalX(-1, tr, endValue, dur, easeFunc);
    }

    public static IAnimateKeyFrame CreateNPScaleToLocalY(int id, Transform tr, float endValue, float dur, Ease easeFunc)
    {
        return new NPScaleToLocalY(id, tr, endValue, dur, easeFunc);
    }

    public static IAnimateKeyFrame CreateNPScaleToLocalY(Transform tr, float endValue, float dur, Ease easeFunc)
    {
        return CreateNPScaleToLocalY(-1, tr, endValue, dur, easeFunc);
    }

    
}
