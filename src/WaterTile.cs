/*
 * Forwards each render of a water tile to a `PlanarReflection` and a `WaterBase`, passing the
 * tile's transform and the camera drawing it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaterTile : MonoBehaviour
{
    public PlanarReflection reflection;
    public WaterBase waterBase;

    public WaterTile()
    {
    }

    public void Start()
    {
        AcquireComponents();
    }

    private void AcquireComponents()
    {
        // References set in the Inspector are kept; otherwise the parent is searched, and the
        // tile's own object only when it has no parent.
        if (!reflection)
        {
            if (transform.parent)
            {
                reflection = transform.parent.GetComponent<PlanarReflection>();
            }
            else
            {
                reflection = transform.GetComponent<PlanarReflection>();
            }
        }

        if (!waterBase)
        {
            if (transform.parent)
            {
                waterBase = transform.parent.GetComponent<WaterBase>();
            }
            else
            {
                waterBase = transform.GetComponent<WaterBase>();
            }
        }
    }

    public void OnWillRenderObject()
    {
        // Null targets are skipped, so a missing component simply gets no update for this render.
        if (reflection)
        {
            reflection.WaterTileBeingRendered(transform, Camera.current);
        }

        if (waterBase)
        {
            waterBase.WaterTileBeingRendered(transform, Camera.current);
        }
    }
}
