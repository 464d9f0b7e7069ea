/*
 * GuiState with a countdown. RestartTimer starts it; while the timer is enabled and the piece is
 * shown it counts down in game time, and when it runs out OnTimer is called once (subclasses hide
 * the piece there). Enabling the timer restarts it, so a piece stays up for the whole time after an
 * animation that disabled it.
 */
using UnityEngine;

public class GuiStateTimer : GuiState
{
	/// <summary>
	/// Seconds from RestartTimer to OnTimer.
	/// </summary>
	private const float TimerTime = 5.0f;

	private bool timerEnabled = true;

	/// <summary>
	/// Seconds left; the countdown runs only while this is above 0.
	/// </summary>
	private float timeLeft;

	public bool TimerEnabled
	{
		get
		{
			return timerEnabled;
		}
	}

	/// <summary>
	/// Returns true so it can be queued as a task.
	/// </summary>
	public bool SetTimerEnabled(bool enabled)
	{
		timerEnabled = enabled;
		if(enabled)
		{
			RestartTimer();
		}
		return true;
	}

	public virtual void RestartTimer()
	{
		timeLeft = TimerTime;
	}

	protected virtual void OnTimer()
	{
	}

	protected override void Update()
	{
		base.Update();

		if(timerEnabled && visible && timeLeft > 0f)
		{
			timeLeft -= Time.deltaTime;
			if(timeLeft <= 0f)
			{
				OnTimer();
			}
		}
	}
}
