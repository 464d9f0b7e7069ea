/*
 * `Vector3` form of the easing signature, with the same time, start, end and duration order.
 */
using UnityEngine;

public delegate Vector3 EaseVector3(float time, Vector3 valueStart, Vector3 valueEnd, float duration);
