/*
 * Routes collider input into button events and gamepad navigation. A BroadcastCollider reports
 * phases to OnMouseClick, which updates mouseFocus, calls the virtual hooks subclasses override,
 * raises OnClick and OnTouchBegin, and can play a click sound. The pad fields link buttons into a
 * grid that GetButtonInDirection walks for gamepad moves.
 */
using System;
using UnityEngine;
public class ButtonBase : MonoBehaviour
{
	public BroadcastCollider broadCollider;
	public bool playClick;
	public bool radioButton;
	[NonSerialized]
	public bool mouseFocus;
	[NonSerialized]
	public bool hasFocus;
	public ButtonBase padLeft;
	public ButtonBase padRight;
	public ButtonBase padUp;
	public ButtonBase padDown;
	public bool blockLeft;
	public bool blockRight;
	public bool blockUp;
	public bool blockDown;
	private bool buttonEnabled = true;
	public event OnButtonClick OnClick;
	public event OnButtonClick FocusOn;
	public event OnButtonClick FocusOff;
	public event OnButtonDrag OnDrag;
	public event OnButtonBegin OnTouchBegin;
	protected virtual void Awake()
	{
	}
	public virtual void Start()
	{
		ConnectInput();
	}
	/// <summary>
	/// Each call adds another subscription, so calling it again without DisconnectInput makes every
	/// event arrive twice.
	/// </summary>
	public void ConnectInput()
	{
		broadCollider.Input += OnMouseClick;
		if (broadCollider.Drag)
		{
			broadCollider.DragInput += OnMouseMove;
		}
	}
	public void DisconnectInput()
	{
		broadCollider.Input -= OnMouseClick;
		broadCollider.DragInput -= OnMouseMove;
	}
	public virtual void Initialize()
	{
	}
	public virtual void SetEnable(bool state)
	{
		if (buttonEnabled != state)
		{
			buttonEnabled = state;
			// Switching the collider means a disabled button normally gets no input; the collider
			// is touched only when the state actually changes.
			broadCollider.GetComponent<Collider>().enabled = state;
		}
	}
	public bool IsButtonEnabled => buttonEnabled;
	public void SetActive(bool state)
	{
		SetEnable(state);
		base.gameObject.SetActive(state);
	}
	public bool IsButtonActive => base.gameObject.activeSelf;
	private void OnMouseClick(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		// Disabled buttons still process input while NewHints is set.
		if (!buttonEnabled && !ViolettPlayerPrefs.NewHints)
		{
			return;
		}
		bool flag = false;
		switch (inputPhase)
		{
		case InputPhase.InputBegan:
			// Radio buttons skip the begin hooks, OnClick and the click sound, but focus phases
			// still reach OnFocusOn and OnFocusOff.
			if (!radioButton)
			{
				flag = true;
				OnBegin();
				if (this.OnTouchBegin != null)
				{
					this.OnTouchBegin(this);
				}
			}
			break;
		case InputPhase.InputEnded:
			mouseFocus = false;
			OnEnded();
			break;
		case InputPhase.InputFocusOn:
		case InputPhase.FocusOn:
			mouseFocus = true;
			OnFocusOn();
			break;
		case InputPhase.InputFocusOff:
		case InputPhase.FocusOff:
			mouseFocus = false;
			OnFocusOff();
			break;
		}
		// Fires for every phase, so listeners must check inputPhase.
		if (!radioButton && this.OnClick != null)
		{
			this.OnClick(inputPhase, this);
		}
		if (!radioButton && flag && playClick)
		{
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "click");
		}
	}
	public virtual void OnFocusOn()
	{
		if (this.FocusOn != null)
		{
			this.FocusOn(InputPhase.FocusOn, this);
		}
	}
	public virtual void OnFocusOff()
	{
		if (this.FocusOff != null)
		{
			this.FocusOff(InputPhase.FocusOff, this);
		}
	}
	public virtual void OnBegin()
	{
	}
	public virtual void OnEnded()
	{
	}
	public void OnMouseMove(Vector3 position, BroadcastCollider broadcastCollider)
	{
		if (buttonEnabled && this.OnDrag != null)
		{
			this.OnDrag(position, this);
		}
	}
	public Collider GetCollider => broadCollider.GetComponent<Collider>();
	public virtual void SetSelectedState(bool state)
	{
	}
	public virtual bool GetSelectedState()
	{
		return false;
	}
	public virtual bool OnGamePadDirection(Vector2 dir)
	{
		return false;
	}
	/// <summary>
	/// Acts like a touch begin, but without the radio check or the click sound.
	/// </summary>
	public virtual void OnGamePadAccept()
	{
		Debug.Log("OnGamePadAccept ==================================");
		OnBegin();
		if (this.OnTouchBegin != null)
		{
			this.OnTouchBegin(this);
		}
		if (this.OnClick != null)
		{
			this.OnClick(InputPhase.InputBegan, this);
		}
	}
	public virtual void OnGamePadCancelled()
	{
	}
	public virtual ButtonBase GetButtonInDirection(Vector3 dir)
	{
		// Picks the dominant axis: for (0.3, 0.9) y is positive and larger, so up. With equal
		// components, such as (1, 1), no branch matches and the default lookup decides.
		if (dir.y > 0f && Mathf.Abs(dir.y) > Mathf.Abs(dir.x))
		{
			if (padUp != null)
			{
				if (!padUp.IsButtonEnabled)
				{
					// A disabled neighbour is passed over by asking it for its own neighbour in
					// the same direction.
					return padUp.GetButtonInDirection(dir);
				}
				return padUp;
			}
			if (blockUp)
			{
				return null;
			}
		}
		else if (dir.y < 0f && Mathf.Abs(dir.y) > Mathf.Abs(dir.x))
		{
			if (padDown != null)
			{
				if (!padDown.IsButtonEnabled)
				{
					return padDown.GetButtonInDirection(dir);
				}
				return padDown;
			}
			if (blockDown)
			{
				return null;
			}
		}
		else if (dir.x < 0f && Mathf.Abs(dir.x) > Mathf.Abs(dir.y))
		{
			if (padLeft != null)
			{
				if (!padLeft.IsButtonEnabled)
				{
					return padLeft.GetButtonInDirection(dir);
				}
				return padLeft;
			}
			if (blockLeft)
			{
				return null;
			}
		}
		else if (dir.x > 0f && Mathf.Abs(dir.x) > Mathf.Abs(dir.y))
		{
			if (padRight != null)
			{
				if (!padRight.IsButtonEnabled)
				{
					return padRight.GetButtonInDirection(dir);
				}
				return padRight;
			}
			if (blockRight)
			{
				return null;
			}
		}
		// Reached when the chosen direction has no linked neighbour and is not blocked.
		return GamePadManager.Instance.GetDefaultButtonInDirection(this, dir);
	}
}
