/*
 * GUI piece that is either shown or hidden. Each frame it glides toward Show while visible and
 * toward Hide while not, through GuiBase.MoveTo. Setting visible to a new value calls
 * OnVisibilityChange once; setting the value it already has does nothing.
 */
using UnityEngine;

public class GuiState : GuiBase
{
	public Transform Show;
	public Transform Hide;

	private bool _visible;

	public bool visible
	{
		get
		{
			return _visible;
		}
		set
		{
			if(_visible != value)
			{
				_visible = value;
				OnVisibilityChange();
			}
		}
	}

	protected virtual void OnVisibilityChange()
	{
	}

	/// <summary>
	/// Puts the piece straight on its current target, e.g. after the screen size has changed.
	/// </summary>
	public void Resposition()
	{
		JumpTo(visible ? Show : Hide);
	}

	protected override void Update()
	{
		base.Update();
		MoveTo(visible ? Show : Hide);
	}
}
