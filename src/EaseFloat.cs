/*
 * Easing function signature taking time, start value, end value and duration, and returning a
 * float.
 */
using UnityEngine;

[AddComponentMenu("Animation2D/Animate")]
public delegate float EaseFloat(float time, float valueStart, float valueEnd, float duration);
