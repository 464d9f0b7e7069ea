/*
 * The easing functions that Animate.FloatDelegates lists, one for each Ease value and in Ease's
 * order: Linear (EaseNone), then In, Out, InOut and OutIn for Quad, Cubic, Quart, Quint, Sine,
 * Expo, Circ, Elastic, Back and Bounce. Each takes the time t since the start, the start value b,
 * the change c from start to end and the duration d, and returns b at t = 0 and b + c at t = d.
 * OutIn runs the Out curve over the first half of the change and the In curve over the second.
 */
using UnityEngine;

/// <summary>
/// Shapes the progress of an animated value: EaseKeyFrame calls one of these each frame through
/// Animate.FloatDelegates, passing its elapsed time, start value, change to the end value and
/// duration, and applies the result. None keeps state between calls. In shapes put most of the
/// movement late and Out shapes put it early. Most InOut shapes rescale t so that 0..2 covers the
/// duration, then run the In shape below 1 and a mirrored Out shape above it. OutIn, EaseInBounce
/// and EaseInOutBounce reuse other members instead of a formula of their own. A d of zero divides
/// by zero, but EaseKeyFrame calls them only while its elapsed time is under its duration.
/// </summary>
public static class Equations
{
    /// <summary>
    /// How far the Back curves swing past their ends; 1.70158 makes a 10% overshoot.
    /// </summary>
    private const float BackOvershoot = 1.70158f;

    public static float EaseNone(float t, float b, float c, float d)
    {
        // Straight line; for example t = 1, b = 0, c = 10, d = 4 gives 2.5.
        return c * t / d + b;
    }

    public static float EaseInQuad(float t, float b, float c, float d)
    {
        t /= d;
        return c * t * t + b;
    }

    public static float EaseOutQuad(float t, float b, float c, float d)
    {
        t /= d;
        // With t normalised, -t(t - 2) rises from 0 to 1; at t = 0.5 it is 0.75, so three quarters
        // of the change is done at half the time.
        return -c * t * (t - 2) + b;
    }

    public static float EaseInOutQuad(float t, float b, float c, float d)
    {
        // Halving d maps the duration onto 0..2, so t < 1 is the first half.
        t /= d / 2;
        if (t < 1)
            return c / 2 * t * t + b;
        t -= 1;
        // Shifting t by 1 makes the second half a downward parabola from c/2 at the midpoint to c
        // at the end; for example t = 2 becomes 1, giving -c/2 * (-1 - 1) = c.
        return -c / 2 * (t * (t - 2) - 1) + b;
    }

    public static float EaseOutInQuad(float t, float b, float c, float d)
    {
        return OutIn(EaseOutQuad, EaseInQuad, t, b, c, d);
    }

    public static float EaseInCubic(float t, float b, float c, float d)
    {
        t /= d;
        return c * t * t * t + b;
    }

    public static float EaseOutCubic(float t, float b, float c, float d)
    {
        // t runs from -1 to 0, so t³ + 1 runs from 0 to 1 with its steepest part first.
        t = t / d - 1;
        return c * (t * t * t + 1) + b;
    }

    public static float EaseInOutCubic(float t, float b, float c, float d)
    {
        t /= d / 2;
        if (t < 1)
            return c / 2 * t * t * t + b;
        // Subtracting 2 maps the second half onto -1..0, the same shift that EaseOutCubic uses.
        t -= 2;
        return c / 2 * (t * t * t + 2) + b;
    }

    public static float EaseOutInCubic(float t, float b, float c, float d)
    {
        return OutIn(EaseOutCubic, EaseInCubic, t, b, c, d);
    }

    public static float EaseInQuart(float t, float b, float c, float d)
    {
        t /= d;
        return c * t * t * t * t + b;
    }

    public static float EaseOutQuart(float t, float b, float c, float d)
    {
        t = t / d - 1;
        return -c * (t * t * t * t - 1) + b;
    }

    public static float EaseInOutQuart(float t, float b, float c, float d)
    {
        t /= d / 2;
        if (t < 1)
            return c / 2 * t * t * t * t + b;
        t -= 2;
        return -c / 2 * (t * t * t * t - 2) + b;
    }

    public static float EaseOutInQuart(float t, float b, float c, float d)
    {
        return OutIn(EaseOutQuart, EaseInQuart, t, b, c, d);
    }

    public static float EaseInQuint(float t, float b, float c, float d)
    {
        t /= d;
        return c * t * t * t * t * t + b;
    }

    public static float EaseOutQuint(float t, float b, float c, float d)
    {
        t = t / d - 1;
        return c * (t * t * t * t * t + 1) + b;
    }

    public static float EaseInOutQuint(float t, float b, float c, float d)
    {
        t /= d / 2;
        if (t < 1)
            return c / 2 * t * t * t * t * t + b;
        t -= 2;
        return c / 2 * (t * t * t * t * t + 2) + b;
    }

    public static float EaseOutInQuint(float t, float b, float c, float d)
    {
        return OutIn(EaseOutQuint, EaseInQuint, t, b, c, d);
    }

    public static float EaseInSine(float t, float b, float c, float d)
    {
        return -c * Mathf.Cos(t / d * (Mathf.PI / 2)) + c + b;
    }

    public static float EaseOutSine(float t, float b, float c, float d)
    {
        return c * Mathf.Sin(t / d * (Mathf.PI / 2)) + b;
    }

    public static float EaseInOutSine(float t, float b, float c, float d)
    {
        return -c / 2 * (Mathf.Cos(Mathf.PI * t / d) - 1) + b;
    }

    public static float EaseOutInSine(float t, float b, float c, float d)
    {
        return OutIn(EaseOutSine, EaseInSine, t, b, c, d);
    }

    public static float EaseInExpo(float t, float b, float c, float d)
    {
        // 2^(10 * (0 - 1)) is 2^-10, about 0.001, not 0, so t = 0 returns b exactly instead.
        if (t == 0)
            return b;
        return c * Mathf.Pow(2, 10 * (t / d - 1)) + b;
    }

    public static float EaseOutExpo(float t, float b, float c, float d)
    {
        // Likewise 1 - 2^-10 falls short of 1 at t = d, so the end value is returned directly.
        if (t == d)
            return b + c;
        return c * (-Mathf.Pow(2, -10 * t / d) + 1) + b;
    }

    public static float EaseInOutExpo(float t, float b, float c, float d)
    {
        if (t == 0)
            return b;
        if (t == d)
            return b + c;
        t /= d / 2;
        if (t < 1)
            return c / 2 * Mathf.Pow(2, 10 * (t - 1)) + b;
        t -= 1;
        return c / 2 * (-Mathf.Pow(2, -10 * t) + 2) + b;
    }

    public static float EaseOutInExpo(float t, float b, float c, float d)
    {
        return OutIn(EaseOutExpo, EaseInExpo, t, b, c, d);
    }

    public static float EaseInCirc(float t, float b, float c, float d)
    {
        t /= d;
        // t must stay within 0..d, or 1 - t² turns negative and Sqrt returns NaN.
        return -c * (Mathf.Sqrt(1 - t * t) - 1) + b;
    }

    public static float EaseOutCirc(float t, float b, float c, float d)
    {
        t = t / d - 1;
        return c * Mathf.Sqrt(1 - t * t) + b;
    }

    public static float EaseInOutCirc(float t, float b, float c, float d)
    {
        t /= d / 2;
        if (t < 1)
            return -c / 2 * (Mathf.Sqrt(1 - t * t) - 1) + b;
        t -= 2;
        return c / 2 * (Mathf.Sqrt(1 - t * t) + 1) + b;
    }

    public static float EaseOutInCirc(float t, float b, float c, float d)
    {
        return OutIn(EaseOutCirc, EaseInCirc, t, b, c, d);
    }

    public static float EaseInElastic(float t, float b, float c, float d)
    {
        if (t == 0)
            return b;
        t /= d;
        if (t == 1)
            return b + c;
        // The wave's period is 0.3 of the duration. After t /= d, the term t * d turns t back into
        // time.
        float p = d * 0.3f;
        // The quarter-period shift sets the sine to -1 at t = 0, so in EaseOutElastic the first
        // term is -c there and the curve starts at b.
        float s = p / 4;
        t -= 1;
        return -(c * Mathf.Pow(2, 10 * t) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p)) + b;
    }

    public static float EaseOutElastic(float t, float b, float c, float d)
    {
        if (t == 0)
            return b;
        t /= d;
        if (t == 1)
            return b + c;
        float p = d * 0.3f;
        float s = p / 4;
        return c * Mathf.Pow(2, -10 * t) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p) + c + b;
    }

    public static float EaseInOutElastic(float t, float b, float c, float d)
    {
        if (t == 0)
            return b;
        t /= d / 2;
        if (t == 2)
            return b + c;
        // The InOut wave is longer, 0.45 of the duration, to spread its wobble over both halves.
        float p = d * (0.3f * 1.5f);
        float s = p / 4;
        t -= 1;
        if (t < 0)
            return -0.5f * (c * Mathf.Pow(2, 10 * t) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p)) + b;
        return c * Mathf.Pow(2, -10 * t) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p) * 0.5f + c + b;
    }

    public static float EaseOutInElastic(float t, float b, float c, float d)
    {
        return OutIn(EaseOutElastic, EaseInElastic, t, b, c, d);
    }

    public static float EaseInBack(float t, float b, float c, float d)
    {
        float s = BackOvershoot;
        t /= d;
        return c * t * t * ((s + 1) * t - s) + b;
    }

    public static float EaseOutBack(float t, float b, float c, float d)
    {
        float s = BackOvershoot;
        t = t / d - 1;
        return c * (t * t * ((s + 1) * t + s) + 1) + b;
    }

    public static float EaseInOutBack(float t, float b, float c, float d)
    {
        // Each half covers only half the change, so the larger s (about 2.595) still swings each
        // half about 10% of the whole change past its end.
        float s = BackOvershoot * 1.525f;
        t /= d / 2;
        if (t < 1)
            return c / 2 * (t * t * ((s + 1) * t - s)) + b;
        t -= 2;
        return c / 2 * (t * t * ((s + 1) * t + s) + 2) + b;
    }

    public static float EaseOutInBack(float t, float b, float c, float d)
    {
        return OutIn(EaseOutBack, EaseInBack, t, b, c, d);
    }

    public static float EaseInBounce(float t, float b, float c, float d)
    {
        // Runs the Out bounce backwards in time and flips it, so the bounces come at the start; at
        // t = 0 the Out curve is at c and this returns b.
        return c - EaseOutBounce(d - t, 0, c, d) + b;
    }

    public static float EaseOutBounce(float t, float b, float c, float d)
    {
        // 7.5625 is 2.75², so the first parabola reaches exactly c at t = 1/2.75; each later
        // segment is a smaller parabola whose low point is 0.75, 0.9375 or 0.984375 of the change.
        t /= d;
        if (t < 1 / 2.75f)
            return c * (7.5625f * t * t) + b;
        if (t < 2 / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return c * (7.5625f * t * t + 0.75f) + b;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return c * (7.5625f * t * t + 0.9375f) + b;
        }
        t -= 2.625f / 2.75f;
        return c * (7.5625f * t * t + 0.984375f) + b;
    }

    public static float EaseInOutBounce(float t, float b, float c, float d)
    {
        // Each half runs a full bounce over doubled time, scaled to half the change, and the
        // second half is lifted by c/2.
        if (t < d / 2)
            return EaseInBounce(t * 2, 0, c, d) * 0.5f + b;
        return EaseOutBounce(t * 2 - d, 0, c, d) * 0.5f + c * 0.5f + b;
    }

    public static float EaseOutInBounce(float t, float b, float c, float d)
    {
        return OutIn(EaseOutBounce, EaseInBounce, t, b, c, d);
    }

    /// <summary>
    /// The first half eases out to the midpoint, the second half eases in from it to the end.
    /// </summary>
    private static float OutIn(EaseFloat easeOut, EaseFloat easeIn, float t, float b, float c, float d)
    {
        // For example t = d/4 becomes easeOut(d/2, b, c/2, d), halfway along the Out curve towards
        // the midpoint b + c/2.
        if (t < d / 2)
            return easeOut(t * 2, b, c / 2, d);
        return easeIn(t * 2 - d, b + c / 2, c / 2, d);
    }
}
