/*
 * Tracks BroadcastCollider entries in broadcastColliders alongside a parallel displacements list
 * in the same order, starting each entry at the zero vector. When no RequirementsEvaluator is
 * assigned, it takes the one on the same object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AutoFocusColliderCollection : MonoBehaviour
{
    public AutoFocusColliderCollection()
    {
    }

    private void Awake()
    {
        if (this.evaluator == null)
        {
            this.evaluator = base.GetComponent<RequirementsEvaluator>();
        }
    }

    public void AddBroadcastCollider(BroadcastCollider bCollider)
    {
        this.broadcastColliders.Add(bCollider);
        this.displacements.Add(Vector3.zero);
    }

    public void RemoveBroadcastCollider(BroadcastCollider bCollider)
    {
        if (this.broadcastColliders.Contains(bCollider))
        {
            // The index is read before removal so the displacement at the same position goes too,
            // keeping both lists aligned.
            int index = this.broadcastColliders.IndexOf(bCollider);
            this.broadcastColliders.Remove(bCollider);
            if (this.displacements.Count > index)
            {
                this.displacements.RemoveAt(index);
            }
        }
    }

    public RequirementsEvaluator evaluator;
    public List<BroadcastCollider> broadcastColliders;
    public List<Vector3> displacements;
}
