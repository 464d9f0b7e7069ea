/*
 * Amulet panel that holds the Flora, Water and Air gems and the task queue their animations run
 * through. Its timer hides it, except in the final location. It swaps with the pause button, which
 * stays hidden while the amulet is shown. A power update reaches a gem only when that gem's story
 * variable equals 2, and it arrives as a fraction of the maximum.
 */
using UnityEngine;

public class GuiAmulet : GuiStateTimer
{
	public GuiAElement Green;
	public GuiAElement Blue;
	public GuiAElement Sky;

	public GuiTaskQueue tasks;
	public float lerpSpeed = 1.0f;

	protected override void Start ()
	{
		base.Start();
	}

	protected override void Update ()
	{
		base.Update();
	}

	public bool NotMoving()
	{
		return !isMoving;
	}

	public bool ShowMe()
	{
		gui.amulet.visible = true;
		RestartTimer();
		return true;
	}

	protected override void OnVisibilityChange()
	{
		base.OnVisibilityChange();

		if(visible == true)
		{
			RestartTimer();
			ShowPauseButton(false);
		}
		else
		{
			ShowPauseButton(true);
			float tim = 1.0f;

			// The closure holds its own copy of tim and passes it by ref, so whatever WaitTime
			// does to it carries over between calls.
			System.Func<bool> action = delegate()
			{
				return tasks.WaitTime(ref tim);
			};

			tasks.Add(action);
		}


	}

	protected override void OnTimer()
	{
		if(AdventureScene.Instance.location != Location.Final)
		{
			visible = false;
		}
	}

	public bool ShowPauseButton(bool state)
	{
		gui.pauseShow.visible = state;
		return true;
	}

	public void SetAmuletPower(AdventureManager.PowerType powerType, float power, float max, bool now)
	{
		switch(powerType)
		{
		case AdventureManager.PowerType.Flora:
		{
			if(AdventureManager.Instance.GetVariable(30011) == 2)
			{
				// For example, power 3 with max 4 sets the gem to 0.75.
				Green.SetLevel(power / max, now);
			}
		}
			break;

		case AdventureManager.PowerType.Water:
		{
			if(AdventureManager.Instance.GetVariable(30012) == 2)
			{
				Blue.SetLevel(power / max, now);
			}
		}
			break;

		case AdventureManager.PowerType.Air:
		{
		
			if(AdventureManager.Instance.GetVariable(30013) == 2)
			{
				Sky.SetLevel(power / max, now);
			}
		}
			break;
		}
	}

		public void SetAmuletState(AdventureManager.PowerType powerType, int state, bool now)
	{
		switch(powerType)
		{
		case AdventureManager.PowerType.Flora:
			SetPartState(Green, state, now);
			break;

		case AdventureManager.PowerType.Water:
			SetPartState(Blue, state, now);
			break;

		case AdventureManager.PowerType.Air:
			SetPartState(Sky, state, now);
			break;
		}
	}

	private void SetPartState(GuiAElement e, int state, bool now)
	{
		// State 0 hides the gem, 1 shows it grey and 2 shows it coloured.
		e.SetColors(state == 2, now);
		e.gameObject.SetActive(state > 0);
		e.parts[0].SetActive(state > 0);
		e.parts[1].SetActive(state > 0);
	}
}
