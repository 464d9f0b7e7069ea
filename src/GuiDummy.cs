/*
 * Slot that fades with distance while moving: alpha is the 2D distance to the target divided by
 * 10, so a slot 5 units away gets 0.5.
 */
using UnityEngine;

public class GuiDummy : GuiSlot
{

	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update();
	}

	public override bool MoveTo(Transform destination)
	{
		float dist = Vector2.Distance(destination.transform.position, transform.position);
		SetAlpha(dist/10.0f);

		return base.MoveTo(destination);
	}

	public bool ChangeIndex(GuiItem item)
	{
		index = item.index;

		return true;
	}

}
