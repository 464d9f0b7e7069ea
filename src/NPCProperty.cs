/*
 * Per-NPC scale, shade colour, normal and zoom vectors; SetDefaults copies all four from the
 * defaults held in another NPCProperty.
 */
using UnityEngine;
using System;

[Serializable]
public class NPCProperty
{
    public float scale;
    public Color shade;
    public Vector3 normal;
    public Vector3 zoom;

    public void SetDefaults(NPCProperty defaultProperty)
    {
        scale = defaultProperty.scale;
        shade = defaultProperty.shade;
        normal = defaultProperty.normal;
        zoom = defaultProperty.zoom;
    }
}
