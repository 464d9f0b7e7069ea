/*
 * The older GUI's timed panel, kept for GuiViolettAmulet: a GuiStateTimer driven through a `state`
 * field. Setting state to show or hide is carried out on the next frame (OnExecuteShow or
 * OnExecuteHide), the panel then glides, and OnMoveEnd is called when it has stopped. The timer
 * hides the panel.
 */
using UnityEngine;

public class GuiViolettBaseTimer : GuiStateTimer
{
	public enum State
	{
		show,
		hide
	}

	protected State state;

	protected override void Start()
	{
		base.Start();
		state = visible ? State.show : State.hide;
	}

	protected override void Update()
	{
		visible = state == State.show;
		base.Update();
	}

	protected override void OnVisibilityChange()
	{
		base.OnVisibilityChange();
		if(visible)
		{
			OnExecuteShow();
		}
		else
		{
			OnExecuteHide();
		}
	}

	protected virtual void OnExecuteShow()
	{
		RestartTimer();
	}

	protected virtual void OnExecuteHide()
	{
	}

	protected override void OnMoveStartStop()
	{
		base.OnMoveStartStop();
		if(!isMoving)
		{
			OnMoveEnd();
		}
	}

	protected virtual void OnMoveEnd()
	{
	}

	protected override void OnTimer()
	{
		state = State.hide;
	}
}
