/*
 * Drives one inventory item on screen. It can track the cursor, fades out as it nears the ends of
 * the inventory strip, and runs a glow outline through Hidden, Showing, Visible and Hiding states.
 * SetGlow and CheckOfUse only request a state. Each frame, Update moves a timer toward 0 or 1 and
 * writes the result into the outline material through UpdateOutline.
 */
using UnityEngine;

public class GuiItem : GuiSlot
{
	public enum OutlineState
	{
		Hidden,
		Showing,
		Visible,
		Hiding
	}

	public ButtonBase button;

	protected bool followCursor;

	protected float currentOutlineAlpha;

	/// <summary>
	/// Shader property IDs are looked up once, on the first Start, and shared by all instances; -1
	/// means they have not been resolved yet.
	/// </summary>
	static protected int matColorID = -1;

	static protected int matSpreadID = -1;

	public const float transitionSpeed = 5f;

	private float glowTimer;

	protected OutlineState _currentState;

	protected override void Start()
	{
		if (matColorID < 0)
		{
			matColorID = Shader.PropertyToID("_Color");
			matSpreadID = Shader.PropertyToID("_OutLineSpread");
		}

		base.Start();
		button.OnClick += gui.inventory.Click;
		button.OnDrag += gui.inventory.Drag;
	}

	protected void UpdateOutline(float time)
	{
		Color color = counters[3].GetComponent<Renderer>().sharedMaterial.GetColor(matColorID);
		float val = counters[3].GetComponent<Renderer>().sharedMaterial.GetFloat(matSpreadID);
		// The outline alpha scales with the item's own alpha, so a faded item also gets a faded
		// glow. Because sharedMaterial is written, every renderer using this material sees the
		// change.
		currentOutlineAlpha = Mathf.Lerp(0f, 1f, time) * _alpha;
		color.a = currentOutlineAlpha;
		val = Mathf.Lerp(0.01289256f, 0.001289256f, time);
		counters[3].GetComponent<Renderer>().sharedMaterial.SetColor(matColorID, color);
		counters[3].GetComponent<Renderer>().sharedMaterial.SetFloat(matSpreadID, val);
	}

	protected void SetOutlineAlfaDirect(float alpha)
	{
		Color color = counters[3].GetComponent<Renderer>().sharedMaterial.GetColor(matColorID);
		// This multiplies the alpha left by the last UpdateOutline: a glow at 0.8 with a strip
		// alpha of 0.5 shows the outline at 0.4.
		color.a = currentOutlineAlpha * alpha;
		counters[3].GetComponent<Renderer>().sharedMaterial.SetColor(matColorID, color);
	}

	protected override void Update()
	{
		if (followCursor)
		{
			Vector3 position = transform.position;
			position.x = CursorScript.Instance.transform.position.x;
			position.y = CursorScript.Instance.transform.position.y + 5f;
			transform.position = position;
		}
		if (_hasOutline)
		{
			switch (CurrentState)
			{
			case OutlineState.Hiding:
				// At 5 per second, a full fade in or out takes 0.2 seconds. Switching direction
				// part way continues from the current timer value rather than restarting.
				glowTimer -= Time.deltaTime * 5f;
				if (glowTimer < 0f)
				{
					glowTimer = 0f;
					CurrentState = OutlineState.Hidden;
					counters[3].GetComponent<Renderer>().enabled = false;
				}
				UpdateOutline(glowTimer);
				break;
			case OutlineState.Showing:
				counters[3].GetComponent<Renderer>().enabled = counters[0].GetComponent<Renderer>().enabled;
				glowTimer += Time.deltaTime * 5f;
				if (glowTimer > 1f)
				{
					glowTimer = 1f;
					CurrentState = OutlineState.Visible;
				}
				UpdateOutline(glowTimer);
				break;
			case OutlineState.Hidden:
			case OutlineState.Visible:
				counters[3].GetComponent<Renderer>().enabled = counters[0].GetComponent<Renderer>().enabled;
				break;
			}
		}
		// Strip fading applies to placed items but not to the one being held, and only while the
		// inventory is shown or moving.
		if (index > -1 && gui.inventory.itemHeld != this && (gui.inventory.visible || gui.inventory.isMoving))
		{
			SetInventoryAlpha(gui.inventory.gameObject.transform);
		}
        // While any gui task is running, the base update is skipped.
        if (gui.tasks.IsThereAnyTask)
        {
            return;
        }
        base.Update();
	}

	protected void SetInventoryAlpha(Transform destination)
	{
		float distanceX = Mathf.Abs(gui.inventory.transform.position.x - base.transform.position.x);
		float distanceY = Mathf.Abs(base.transform.localPosition.y);
		float alpha;
		// Example with ITEMS_VISIBLE_ON_SIDE of 3: the cutoff is 30, so an inner item 36 away gets
		// 1 - 6/12 = 0.5. The first or last item starts fading 6 later and stays at 1 there.
		// Vertical offset then adds 0.1 per unit, and the result is not clamped.
		if (distanceX < 12 * gui.inventory.mover.ITEMS_VISIBLE_ON_SIDE - 6f)
		{
			alpha = 1f;
		}
		else
		{
			alpha = ((index != 0 && index != gui.inventory.items.Count - 1)
				? (1f - (distanceX - (12 * gui.inventory.mover.ITEMS_VISIBLE_ON_SIDE - 6f)) / 12f)
				: (1f - (distanceX - 12 * gui.inventory.mover.ITEMS_VISIBLE_ON_SIDE) / 12f));
			alpha += distanceY * 0.1f;
		}
		// A fully faded item loses its collider, so it cannot be clicked.
		if (alpha <= 0f)
		{
			base.GetComponent<Collider>().enabled = false;
		}
		else
		{
			base.GetComponent<Collider>().enabled = true;
		}
		SetAlpha(alpha);
	}

    public override bool SetAlpha(float val)
    {
        SetOutlineAlfaDirect(val);
        return base.SetAlpha(val);
    }

    public override bool SetVisible(bool enabled)
    {
        if (!enabled)
        {
            SetGlow(false);
        }
        return base.SetVisible(enabled);
    }

	public void CheckOfUse()
	{
		// Raycasts at the last touch position, passing this item's collider. The item glows only
		// if the scene reports its id usable on what was hit.
		BroadcastCollider tc = TraceCollider.Instance.Raycast(TraceCollider.Instance.lastTouchPos, new Collider[1] { GetComponent<Collider>() });
		if (AdventureScene.Instance.CanUseItem(tc, id))
		{
			SetGlow(true);
		}
		else
		{
			SetGlow(false);
		}
	}

	public void SetGlow(bool state)
	{
		if (state)
		{
			if (_hasOutline)
			{
				counters[3].GetComponent<Renderer>().enabled = counters[0].GetComponent<Renderer>().enabled;
				CurrentState = OutlineState.Showing;
			}
		}
		else if (_hasOutline)
		{
			CurrentState = OutlineState.Hiding;
		}
	}

	public OutlineState CurrentState
	{
		get
		{
			return _currentState;
		}
		set
		{
			// A repeat request for the direction already under way is ignored, so SetGlow(true) on
			// a Visible outline keeps it Visible instead of sending it back to Showing.
			if ((_currentState == OutlineState.Hiding || _currentState == OutlineState.Hidden) && value == OutlineState.Hiding)
			{
				return;
			}
			if ((_currentState == OutlineState.Showing || _currentState == OutlineState.Visible) && value == OutlineState.Showing)
			{
				return;
			}
			_currentState = value;
		}
	}

	public void SetCursorFollow(bool follow)
	{
		followCursor = follow;
	}
}
