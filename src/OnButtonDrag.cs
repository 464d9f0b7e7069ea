/*
 * Drag callback type passing a UnityEngine Vector3 position and the ButtonBase.
 */
using UnityEngine;

public delegate void OnButtonDrag(Vector3 position, ButtonBase button);
