/*
 * Holds a scene name, texture and model folder strings, and a list of objects for export.
 */
using System;
using UnityEngine;

public class PSMExporterSettings : MonoBehaviour
{
    public string sceneName;
    public string sceneTextureDir;
    public string sceneModelDir;

    public UnityEngine.Object[] exportedObjects;

    private void Reset()
    {
    }
}
