/*
 * A one-shot countdown on scaled frame time. A new timer is stopped: Restart, or setting Enabled
 * to true, starts a fresh count. Tick, called once a frame, adds Time.deltaTime and returns true
 * on the frame the period has elapsed; a ONCE timer then stops until it is started again.
 * SetPeriod and SetRandomPeriod change the period without restarting the count.
 */
using UnityEngine;

public class SimpleTimer
{
	public enum TimerType
	{
		ONCE
	}

	private float period;
	private float elapsed;
	private bool enabled;
	private TimerType type;

	public SimpleTimer() : this(0f, TimerType.ONCE)
	{
	}

	public SimpleTimer(float period, TimerType type)
	{
		this.period = period;
		this.type = type;
	}

	public bool Enabled
	{
		get
		{
			return enabled;
		}
		set
		{
			// Switching a stopped timer on starts a fresh count.
			if (value && !enabled)
			{
				elapsed = 0f;
			}
			enabled = value;
		}
	}

	public bool Tick()
	{
		if (!enabled)
		{
			return false;
		}
		elapsed += Time.deltaTime;
		if (elapsed < period)
		{
			return false;
		}
		if (type == TimerType.ONCE)
		{
			enabled = false;
		}
		return true;
	}

	public void Restart()
	{
		elapsed = 0f;
		enabled = true;
	}

	public void Disable()
	{
		enabled = false;
	}

	public void SetPeriod(float period)
	{
		this.period = period;
	}

	public void SetRandomPeriod(float min, float max)
	{
		// Range with float bounds includes both ends.
		period = Random.Range(min, max);
	}
}
