/*
 * Configuration of one outfit: the renderers it shows, the material paths put on them, and an
 * optional material for violettHandle.
 */
using UnityEngine;

[System.Serializable]
public class ViolettLook {

    public ViolettNPCConfigurableLook look;
    public Renderer[] handle;
    public string[] visibleMaterialPaths ;
    public string violettMaterial;

    private bool _enabled = false;
    public bool Enabled
    {
        get { return _enabled; }
        set { _enabled = value; }
    }
}
