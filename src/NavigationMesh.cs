/*
 * A property mesh of an AdventureScene walk surface: a collider on the Property layer whose
 * property holds the scale, shade, normal and zoom that a character standing over it takes. The
 * scene hides its renderer and switches its collider together with the rest of its surface, so
 * only the meshes of the active surface are found by PropertiesAgent.
 */
using UnityEngine;

public class NavigationMesh : MonoBehaviour
{
    public NPCProperty property = new NPCProperty();
}
