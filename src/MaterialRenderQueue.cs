/*
 * Sets every material on this object's renderer to one render queue, made of a named base queue
 * plus an integer offset, either on Awake or whenever ChangeRenderQueue is called.
 */
using UnityEngine;

public class MaterialRenderQueue : MonoBehaviour
{
    /// <summary>
    /// Values match Unity's built-in render queue numbers.
    /// </summary>
    public enum RenderQueue
    {
        Background = 1000,

        Geometry = 2000,

        AlphaTest = 2450,

        Transparent = 3000,

        Overlay = 4000,
    }

    /// <summary>
    /// Added to renderQueue; OnAnimationChangeRenderQueue can replace it at runtime.
    /// </summary>
    public int renderQueueOffset;
    public bool changeOnAwake = true;
    public RenderQueue renderQueue = RenderQueue.Transparent;

    public void Awake()
    {
        // A disabled component, or changeOnAwake set to false, leaves the materials as they are
        // until ChangeRenderQueue is called.
        if (enabled && changeOnAwake)
        {
            SetRenderQueue();
        }
    }

    /// <date>5/12/2012</date>
    /// <summary>
    /// Unity callback for instantiation.
    /// </summary>
    private void Start()
    {

    }
    /// <date>5/12/2012</date>
    /// <summary>
    /// Sets the render queue.
    /// </summary>
    private void SetRenderQueue()
    {
	    // Example: Transparent with offset 10 gives 3010; a sum of 0 or below is ignored and the
	    // materials keep their current queues.
	    int rq = (int)renderQueue + renderQueueOffset;
	    
        if (rq > 0)
        { 
            // Reading materials gives this renderer its own material instances, so the change does
            // not reach shared material assets.
            Renderer renderComp = gameObject.GetComponent<Renderer>();

            if (renderComp != null)
            {
                for (int i = 0; i < renderComp.materials.Length; i++)
                {
                    renderComp.materials[i].renderQueue = rq;
                }
            }
            else
            {
                SkinnedMeshRenderer skinRenderComp = gameObject.GetComponent<SkinnedMeshRenderer>();
                if (skinRenderComp != null)
                {
                    for (int i = 0; i < skinRenderComp.materials.Length; i++)
                    {
                        skinRenderComp.materials[i].renderQueue = rq;
                    }
                }
            }
        }
    }

	/// <summary>
	/// Keeps the current base queue and replaces only the offset.
	/// </summary>
	public void ChangeRenderQueue(int offset)
	{
		renderQueueOffset = offset;
		SetRenderQueue();
	}

	public void ChangeRenderQueue(int offset, RenderQueue newRenderQueue)
	{
		renderQueueOffset = offset;
		renderQueue = newRenderQueue;
		SetRenderQueue();
	}
}
