/*
 * One parallax plane of AdventureCamera: on each axis whose flag is set, the camera lerps the
 * plane's local position between that axis's min and max as the camera crosses its own bounds.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveableItem
{
    public Transform obj;
    public bool XAxisMovePossible;
    public bool YAxisMovePossible;
    public float xMin;
    public float xMax;
    public float yMin;
    public float yMax;
}
