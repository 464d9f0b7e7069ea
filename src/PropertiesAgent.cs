/*
 * Finds the per-position properties of a character. A ray cast straight down through the
 * character on the Property layer finds the NavigationMesh under it, and GetProperties copies that
 * mesh's values into the character's NPCProperty, reporting which of the asked channels changed.
 * Where no property mesh lies under the character, nothing changes and the last values stay.
 * defaultProperty holds the values a character starts with; its scale is also the base that
 * AdventureNPC multiplies the sampled scale by.
 */
using UnityEngine;

public class PropertiesAgent : MonoBehaviour
{
    public NPCProperty defaultProperty = new NPCProperty();

    private int propertyLayerMask = 0;

    public void Initialize()
    {
        propertyLayerMask = 1 << GlobalLayers.Property;
    }

    public void SetDefaults(ref NPCProperty property)
    {
        property.SetDefaults(defaultProperty);
    }

    /// <summary>
    /// Writes only the channels in mask, and returns those whose value changed, or None when none
    /// did. The ray starts twice the character's height above it and reaches as far below.
    /// </summary>
    public ChannelType GetProperties(ref NPCProperty property, ChannelType mask)
    {
        float detectionHeight = 2 * transform.localScale.y;
        RaycastHit hitInfo;
        if (!Physics.Raycast(transform.position + Vector3.up * detectionHeight, Vector3.down, out hitInfo, 2 * detectionHeight, propertyLayerMask))
            return ChannelType.None;

        NavigationMesh mesh = hitInfo.collider.GetComponent<NavigationMesh>();
        if (mesh == null)
            return ChannelType.None;

        NPCProperty sampled = mesh.property;
        ChannelType changed = 0;

        if ((mask & ChannelType.Scale) == ChannelType.Scale && property.scale != sampled.scale)
        {
            property.scale = sampled.scale;
            changed |= ChannelType.Scale;
        }
        if ((mask & ChannelType.Shade) == ChannelType.Shade && property.shade != sampled.shade)
        {
            property.shade = sampled.shade;
            changed |= ChannelType.Shade;
        }
        if ((mask & ChannelType.Normal) == ChannelType.Normal && property.normal != sampled.normal)
        {
            property.normal = sampled.normal;
            changed |= ChannelType.Normal;
        }
        if ((mask & ChannelType.Zoom) == ChannelType.Zoom && property.zoom != sampled.zoom)
        {
            property.zoom = sampled.zoom;
            changed |= ChannelType.Zoom;
        }

        return changed == 0 ? ChannelType.None : changed;
    }
}
