/*
 * Every frame, in edit mode as well as play mode, copies a chosen light's world forward direction
 * into the `_WorldLightDir` vector of the water's `sharedMaterial`.
 */
using UnityEngine;

[RequireComponent(typeof(WaterBase))]
[ExecuteInEditMode]
public class SpecularLighting : MonoBehaviour
{
    public Transform specularLight;
    private WaterBase waterBase;

    public SpecularLighting()
    {
    }

    public void Start()
    {
        waterBase = (WaterBase) gameObject.GetComponent(typeof(WaterBase));
    }

    public void Update()
    {
        // Fetches `WaterBase` again whenever the cached reference is null, so a lost reference is
        // restored before it is used below.
        if (!waterBase)
        {
            waterBase = (WaterBase) gameObject.GetComponent(typeof(WaterBase));
        }

        if (specularLight && waterBase.sharedMaterial)
        {
            waterBase.sharedMaterial.SetVector("_WorldLightDir", specularLight.transform.forward);
        }
    }
}
