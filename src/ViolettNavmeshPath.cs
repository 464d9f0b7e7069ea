/*
 * A scripted walk for NPCController.SetPath. The child transforms of this object are the path
 * points, walked in their sibling order; children that hold a ViolettNavmeshTrigger are the path's
 * triggers instead. The triggers' colliders are switched on while the path is walked and off when
 * the walk ends or a trigger fires, so a trigger can only stop the character on its own walk.
 */
using UnityEngine;

public class ViolettNavmeshPath : MonoBehaviour
{
    /// <summary>
    /// When set, SetPath shows the footsteps marker at the last point.
    /// </summary>
    public bool showFootSteps = false;

    /// <summary>
    /// World positions of the points, read each call so moved points are followed; null when the
    /// object has no point children.
    /// </summary>
    public Vector3[] GetPath()
    {
        int count = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<ViolettNavmeshTrigger>() == null)
                count++;
        }

        if (count == 0)
            return null;

        Vector3[] points = new Vector3[count];
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.GetComponent<ViolettNavmeshTrigger>() == null)
                points[n++] = child.position;
        }
        return points;
    }

    /// <summary>
    /// Switches the colliders of every trigger under this object. Returns true when at least one
    /// collider changed, since a trigger switched on under a character reports only after the next
    /// physics step.
    /// </summary>
    public bool SetTriggersEnabled(bool state)
    {
        bool changed = false;
        ViolettNavmeshTrigger[] triggers = GetComponentsInChildren<ViolettNavmeshTrigger>(true);
        for (int i = 0; i < triggers.Length; i++)
        {
            Collider trigger = triggers[i].GetComponent<Collider>();
            if (trigger != null && trigger.enabled != state)
            {
                trigger.enabled = state;
                changed = true;
            }
        }
        return changed;
    }
}
