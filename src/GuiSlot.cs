/*
 * One widget of the inventory strip: counters[0] shows the item's picture, counters[1] and [2] its
 * count (the number and its shadow, a frame counted from the inventory's "c0" frame), and a
 * counters[3], where present, is the glow outline that GuiItem runs. The bool steps return true so
 * that they can be queued as tasks; the node of a slot is the mover node at its index.
 */
using UnityEngine;

public class GuiSlot : GuiBase
{
	public Sprite[] counters;
	public int index = -1;
	public int id = -1;
	public int count = -1;

	protected float _alpha = 1f;
	protected bool _hasOutline;

	/// <summary>
	/// The speed from before SetSpeed, which RestoreSpeed puts back.
	/// </summary>
	private float normalSpeed;

	protected override void Start()
	{
		base.Start();
		_hasOutline = counters.Length > 3;
	}

	/// <summary>
	/// Fades the picture and the count; the outline is faded by GuiItem.
	/// </summary>
	public virtual bool SetAlpha(float alpha)
	{
		_alpha = alpha;
		for(int i = 0; i < counters.Length && i < 3; i++)
		{
			Material mat = counters[i].GetComponent<Renderer>().material;
			Color color = mat.color;
			color.a = alpha;
			mat.color = color;
		}
		return true;
	}

	/// <summary>
	/// Shows or hides the picture and the count; GuiItem's outline follows the picture.
	/// </summary>
	public virtual bool SetVisible(bool enabled)
	{
		for(int i = 0; i < counters.Length && i < 3; i++)
		{
			counters[i].GetComponent<Renderer>().enabled = enabled;
		}
		return true;
	}

	/// <summary>
	/// 0 shows no number (a single item), n shows n.
	/// </summary>
	public bool ChangeCounterFrame(int n)
	{
		for(int i = 1; i < counters.Length && i < 3; i++)
		{
			counters[i].ChangeFrame(gui.inventory.startNumber + n, true, false);
		}
		return true;
	}

	public bool SetApperance(int frameIdx)
	{
		counters[0].ChangeFrame(frameIdx, true, false);
		return true;
	}

	public bool ChangeParent(Transform parent)
	{
		transform.parent = parent;
		return true;
	}

	public bool ChangeId(int id)
	{
		this.id = id;
		return true;
	}

	public bool ChangeIndex(int index)
	{
		this.index = index;
		return true;
	}

	/// <summary>
	/// The index after the last item of the strip, where NewItemTask appends this slot.
	/// </summary>
	public bool ChangeIndexLast()
	{
		index = gui.inventory.items.Count;
		return true;
	}

	public bool ChangeCount(int count)
	{
		this.count = count;
		return true;
	}

	public bool SetSpeed(float speed)
	{
		normalSpeed = this.speed;
		this.speed = speed;
		return true;
	}

	public bool RestoreSpeed()
	{
		speed = normalSpeed;
		return true;
	}

	public bool MoveToDestinationNode()
	{
		return MoveTo(gui.inventory.mover.nodes[index]);
	}

	public bool JumpToDestinationNode()
	{
		return JumpTo(gui.inventory.mover.nodes[index]);
	}

	public bool MoveToBackPack()
	{
		return MoveTo(gui.backPack.transform);
	}

	public bool JumpToBackPack()
	{
		return JumpTo(gui.backPack.transform);
	}
}
