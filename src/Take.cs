/*
 * One take of a CutsceneController film: the root object shown while it plays, the Animation and
 * the clip name that drive it, the camera that renders it and the materials faded out at its end.
 * The field name animtionObject is spelled as CutsceneController reads it.
 */
using System;
using UnityEngine;

[Serializable]
public class Take
{
    public GameObject root;
    public Animation animtionObject;
    public string animationName;
    public Camera cam;
    public Material[] materials;
}
