/*
 * One gem of the amulet: a fill bar drawn through a Sprite progress bar, plus two renderers whose
 * shader float _gray moves between 1 (grey) and 0 (coloured). Most changes are queued as
 * Func<bool> steps on the amulet's shared task list rather than applied at once. Each step returns
 * false while still working and true when done. This makes gem animations play one after another
 * and wait until the amulet is shown and has stopped moving.
 */
using UnityEngine;

public class GuiAElement : MonoBehaviour
{
	public SuperGui gui;
	public GameObject[] parts;
	public Material material;
	public GuiBarParticle particle;
	private Sprite sprite;
	private float level;

	void Start()
	{
		sprite = GetComponent<Sprite>();
		// sprite must be cached before this call, since SetLevelInstant draws through it.
		SetLevelInstant(0.0f);
		material = GetComponent<Renderer>().material;
	}


	public void OutOfPower()
	{
		parts[1].GetComponent<Animation>().Play();
		// Invoke finds OutOfPowerInvoke by its name, so renaming that method breaks the delayed
		// step.
		Invoke("OutOfPowerInvoke", 2.0f);
	}

	private void OutOfPowerInvoke()
	{
		System.Func<bool> f = delegate()
		{
			return SetColorsLerp(0.0f);
		};

		gui.amulet.tasks.Add(f);
	}

	public bool SetBallParticle(bool state)
	{
		ParticleSystem.EmissionModule em = parts[2].GetComponent<ParticleSystem>().emission;
		em.enabled = state;

		return true;
	}

	public bool SetColorsLerp(float dest)
	{
		if(Mathf.Abs( parts[0].GetComponent<Renderer>().material.GetFloat("_gray") - dest) > 0.01f)
		{
			// Using Time.deltaTime as t closes that fraction of the gap each frame, about 1.7% at
			// 60 fps. Once the gap is within 0.01, the value snaps to dest.
			parts[0].GetComponent<Renderer>().material.SetFloat("_gray", Mathf.Lerp(parts[0].GetComponent<Renderer>().material.GetFloat("_gray"), dest, Time.deltaTime));
			parts[1].GetComponent<Renderer>().material.SetFloat("_gray", Mathf.Lerp(parts[1].GetComponent<Renderer>().material.GetFloat("_gray"), dest, Time.deltaTime));
			return false;
		}
		else
		{
			SetColorsInstant(dest);
		}
		return true;
	}
	
	public bool SetColorsInstant(float dest)
	{
		parts[0].GetComponent<Renderer>().material.SetFloat("_gray", dest);
		parts[1].GetComponent<Renderer>().material.SetFloat("_gray", dest);
		return true;
	}

	public void SetColors(bool acticve, bool instant)
	{
		float dest = 1.0f;

		if(acticve == true)
		{
			dest = 0.0f;
		}

		System.Func<bool> action;

		if(instant == true)
		{
			action = delegate()
			{
				return SetColorsInstant(dest);
			};
			gui.amulet.tasks.Add(action);
		}
		else
		{
			// Animated sequence: stop the amulet timer, show the amulet, wait until it stops
			// moving, start the ball particles if activating, lerp the colours, stop the
			// particles, then restart the timer.
			action = delegate(){
				return gui.amulet.SetTimerEnabled(false);
			};
			gui.amulet.tasks.Add(action);

			action = delegate(){
				return gui.amulet.ShowMe();
			};
			gui.amulet.tasks.Add(action);

			action = delegate(){
				return gui.amulet.NotMoving();
			};
			gui.amulet.tasks.Add(action);

			if(acticve == true)
			{
				action = delegate(){
					return SetBallParticle(true);
				};
				gui.amulet.tasks.Add(action);
			}

			action = delegate(){
				return SetColorsLerp(dest);
			};
			gui.amulet.tasks.Add(action);

			if(acticve == true)
			{
				action = delegate(){
					return SetBallParticle(false);
				};
				gui.amulet.tasks.Add(action);
			}

			action = delegate(){
				return gui.amulet.SetTimerEnabled(true);
			};
			gui.amulet.tasks.Add(action);
		}
	}

	public void SetLevel(float val, bool instant)
	{
		// Requests on an inactive gem are dropped rather than queued.
		if(gameObject.activeSelf == true)
		{
			System.Func<bool> action;	

			if(instant == true)
			{
				action = delegate()
				{
					return SetLevelInstant(val);
				};
				gui.amulet.tasks.Add(action);
			}
			else
			{
				action = delegate()
				{
					return gui.amulet.ShowMe();
				};
				gui.amulet.tasks.Add(action);

				action = delegate()
				{
					return gui.amulet.NotMoving();
				};
				gui.amulet.tasks.Add(action);

				action = delegate()
				{
					return SetLevelLerp(val);
				};
				gui.amulet.tasks.Add(action);
			}
		}
	}

	public bool SetLevelInstant(float val)
	{
		level = val;
		sprite.ProgressBar(Sprite.ProgressDirection.Right, level);
		return true;
	}

	public bool SetLevelLerp(float val)
	{
		// With lerpSpeed 1 at 60 fps, each frame covers about 1.7% of the remaining distance, and
		// the bar particle follows the fill edge.
		level = Mathf.Lerp(level, val, gui.amulet.lerpSpeed * Time.deltaTime);

		sprite.ProgressBar(Sprite.ProgressDirection.Right, level);
		particle.SetEmition(true);
		particle.SetPositionProc(level);

		if(Mathf.Abs(level - val) < 0.01f)
		{
			level = val;
			particle.SetEmition(false);
			return true;
		}
		else
		{
			return false;
		}
	}

}
