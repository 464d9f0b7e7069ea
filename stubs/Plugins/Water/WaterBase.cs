// Plugin stand-in: Standard Assets water's WaterBase; keeps its material, draws nothing.
using UnityEngine;

public class WaterBase : MonoBehaviour
{
    public Material sharedMaterial;

    public void WaterTileBeingRendered(Transform tr, Camera currentCam)
    {
        // Nothing is drawn.
    }
}
